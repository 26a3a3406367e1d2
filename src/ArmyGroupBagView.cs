using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using UnityEngine;

/// <summary>The army group's land sharing: the members that lands can be given to.</summary>
public class ArmyGroupBagView : MonoBehaviour
{
    public static ArmyGroupBagView Instance;
    public UILabel NameListLabel;

    void Awake()
    {
        Instance = this;
    }

    public bool Opened()
    {
        return GetComponent<UIBlock>().Opened;
    }

    public void RefreshNameList()
    {
        ArmyGroupManager mgr = Module<ArmyGroupManager>.Instance;
        ArmyGroupInfo info = mgr.GetMasterAGInfo();
        NameListLabel.text = string.Empty;
        if (info != null)
        {
            foreach (CProto.GangRole role in info.memberList)
            {
                NameListLabel.text += mgr.ConvertToString(role.m_szRoleName) + "\n";
            }
        }
    }
}
