using UnityEngine;

/// <summary>System messages to the player; an army-group invitation is kept here and opens the invitation screen (AGInviteUI).</summary>
public class SystemMessageView : MonoBehaviour
{
    public static SystemMessageView Instance;

    public string Name;
    public string AGName;
    public int InviteID;
    public int AGID;
    public int TargetID;

    void Awake()
    {
        Instance = this;
    }

    public void HintInvite(string inviteName, string agName, int inviteID, int agID, int invitedID)
    {
        Name = inviteName;
        AGName = agName;
        InviteID = inviteID;
        AGID = agID;
        TargetID = invitedID;
        MainUI.Instance.ShowUIBlock("AGInviteUI", true);
    }
}
