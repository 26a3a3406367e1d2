using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using UnityEngine;

/// <summary>System messages to the player; an army-group invitation asks to join.</summary>
public class SystemMessageView : MonoBehaviour
{
    public static SystemMessageView Instance;

    private int _inviteID;
    private int _invitedID;

    void Awake()
    {
        Instance = this;
    }

    public void HintInvite(string inviteName, string agName, int inviteID, int agID, int invitedID)
    {
        _inviteID = inviteID;
        _invitedID = invitedID;
        UIMsgCenter.MsgBox(string.Format(Localization.GetString("armygroup_invite"), inviteName, agName), UIMsgBox.ButtonType.YESNO, OnInviteAnswer);
    }

    void OnInviteAnswer(UIMsgBox.Result result)
    {
        Module<ArmyGroupManager>.Instance.InviteResult(result.ResultID == UIMsgBox.ResultID.YES ? 0 : 1, _inviteID, _invitedID);
    }
}
