/*
 * Shows an army group invitation and answers it, using the inviter data held by SystemMessageView.
 * Opening the block formats the invite text. Joining reports result 0 and sends a join request for
 * the invited group, while closing reports result 1. Both close the AGInviteUI block, even when
 * SystemMessageView.Instance is null.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;

/// <summary>
/// 军团邀请
/// </summary>
public class AGInviteUIView : MonoBehaviour
{
	
	void Start ()
    {
	
	}

    public UILabel label;
    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened == true)
        {
            InitialBox();
        }
    }

    private void InitialBox()
    {
        if (SystemMessageView.Instance != null)
        {
            // The localized template is filled with the inviter's name and the group name, in that
            // order.
            label.text = string.Format(Localization.GetString("armygroup_invite"), SystemMessageView.Instance.Name, SystemMessageView.Instance.AGName);
        }
    }

    private void EnJoin()
    {
        if (SystemMessageView.Instance != null)
        {
            // The invite result is reported before the join request, passing 0 where CloseUI
            // passes 1.
            ArmyGroupManager.Instance.InviteResult(0, SystemMessageView.Instance.InviteID, SystemMessageView.Instance.TargetID);
            ArmyGroupManager.Instance.SendJoinRequest((uint)SystemMessageView.Instance.AGID);
            
        }

        MainUI.Instance.ShowUIBlock("AGInviteUI", false);        //退出当前UI
    }

    private void CloseUI()
    {
        if (SystemMessageView.Instance != null)
        {
            ArmyGroupManager.Instance.InviteResult(1, SystemMessageView.Instance.InviteID, SystemMessageView.Instance.TargetID);
        }
        MainUI.Instance.ShowUIBlock("AGInviteUI", false);        //退出当前UI
    }
}
