/*
 * Army-group screen wired to ArmyGroupManager. Opening subscribes ShowList and OpenAGMemberInfo,
 * requests the group list and refreshes the player's group, and each event rewrites the labels.
 * Join, invite and leave clicks forward IDs to the manager; join maps a list position to the
 * group's ID.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.CharacterModule;
using UnityEngine;

/// <summary>The army group's screen: the list of groups (rank, name, leader, members), the player's group, its members, invite and leave.</summary>
public class ArmyGroupUIView : MonoBehaviour
{
    public static ArmyGroupUIView Instance;
    public UILabel NameLabel;
    public UILabel MemberLabel;
    public UILabel ListLabel;
    public AGManagerList MemberList;
    /// <summary>
    /// Must be set before HLMember is called, because HLMember turns on its highlight background.
    /// </summary>
    public AGManagerItem CurrentMemItem { get; set; }

    public Player Master
    {
        get { return CharacterManager.Instance.MasterPlayer(); }
    }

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
        ArmyGroupManager mgr = Module<ArmyGroupManager>.Instance;
        // Removing before adding keeps one subscription per handler, however often the panel
        // toggles.
        mgr.RefreshAGListEvent -= ShowList;
        mgr.RefreshAGInfoEvent -= OpenAGMemberInfo;
        if (ui.Opened)
        {
            mgr.RefreshAGListEvent += ShowList;
            mgr.RefreshAGInfoEvent += OpenAGMemberInfo;
            mgr.SendListRequest();
            mgr.RefreshInfo();
        }
    }

    void ShowList()
    {
        ListLabel.text = string.Empty;
        foreach (ArmyGroupInfo info in Module<ArmyGroupManager>.Instance.AGInfos)
        {
            // Each group is one line: rank, name, leader and member count, separated by spaces.
            ListLabel.text += info.AGRank + " " + info.AGName + " " + info.LeaderName + " " + info.MemberCount + "\n";
        }
    }

    public void OpenAGMemberInfo()
    {
        ArmyGroupInfo info = Module<ArmyGroupManager>.Instance.GetMasterAGInfo();
        // With no group, the name and count are blanked and the member list is left as it was.
        NameLabel.text = info != null ? info.AGName : string.Empty;
        MemberLabel.text = info != null ? info.memberList.Count.ToString() : string.Empty;
        if (info != null)
        {
            MemberList.InitialList(info.memberList);
        }
    }

    public void HLMember()
    {
        CurrentMemItem.HLBg.enabled = true;
    }

    void OnInvite(string roleID)
    {
        // The argument is already a role ID, not a list position.
        Module<ArmyGroupManager>.Instance.InviteRole(int.Parse(roleID));
    }

    /// <summary>Asks to join the group of that place in the list (from 0).</summary>
    void OnJoin(string index)
    {
        ArmyGroupManager mgr = Module<ArmyGroupManager>.Instance;
        mgr.SendJoinRequest((uint)mgr.AGInfos[int.Parse(index)].ID);
    }

    void OnLeave()
    {
        Module<ArmyGroupManager>.Instance.SendLeaveRequest(Master.GetRoleDBID());
    }
}
