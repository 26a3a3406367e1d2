using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.CharacterModule;
using UnityEngine;

/// <summary>The army group's land sharing: the members that lands can be given to, and the box giving lands to one of them.</summary>
public class ArmyGroupBagView : MonoBehaviour
{
    public static ArmyGroupBagView Instance;
    public AGNameList NameList;
    public GameObject Box;
    public UILabel NameLabel;
    public CProto.GangRole CurrentRole;

    void Awake()
    {
        Instance = this;
    }

    public bool Opened()
    {
        return GetComponent<UIBlock>().Opened;
    }

    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            SwitchState(false);
            RefreshNameList();
        }
    }

    public void RefreshNameList()
    {
        ArmyGroupManager mgr = Module<ArmyGroupManager>.Instance;
        ArmyGroupInfo info = mgr.GetMasterAGInfo();
        if (info != null)
        {
            CProto.GangRole me = mgr.GetAGRoleData((int)CharacterManager.Instance.MasterPlayer().GetRoleDBID());
            NameList.InitialList(info.memberList, me != null && me.m_dwRoleType == 2);
        }
    }

    /// <summary>Shows (true) the box giving lands to CurrentRole, or the list.</summary>
    public void SwitchState(bool box)
    {
        Box.SetActive(box);
    }

    /// <summary>Gives that many lands to CurrentRole.</summary>
    void OnDistribute(string count)
    {
        Module<ArmyGroupManager>.Instance.DistributeBag(CharacterManager.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID), CurrentRole.m_dwRoleId, int.Parse(count));
        SwitchState(false);
    }
}
