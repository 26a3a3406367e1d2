using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using UnityEngine;

/// <summary>The army group's applicants.</summary>
public class ApplyForView : MonoBehaviour
{
    public static ApplyForView Instance;
    public UILabel ListLabel;

    void Awake()
    {
        Instance = this;
    }

    public bool Opened()
    {
        return GetComponent<UIBlock>().Opened;
    }

    public void RefreshList()
    {
        ArmyGroupManager mgr = Module<ArmyGroupManager>.Instance;
        ArmyGroupInfo info = mgr.GetMasterAGInfo();
        ListLabel.text = string.Empty;
        if (info != null)
        {
            foreach (CProto.GangRole role in info.JoinList)
            {
                ListLabel.text += mgr.ConvertToString(role.m_szRoleName) + "\n";
            }
        }
    }
}
