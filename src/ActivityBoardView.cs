/*
 * Activity-board panel driven by ActivityBoardManager events. Opening subscribes the three
 * handlers, passes the take button to the manager, and requests the list and the text; each
 * handler rebuilds its label when an answer arrives. Choosing an activity stores its ID and
 * requests its blocks, and taking a reward uses that stored ID with a block from the detail.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.ActivityBoardModule;
using CProto;

/// <summary>The activity board: the list of activities, the bulletin text, the chosen activity's blocks and the button that takes a block's reward.</summary>
public class ActivityBoardView : MonoBehaviour
{
    public UILabel ListLabel;
    public UILabel TextLabel;
    public UILabel DetailLabel;
    public UIDisableButton BtnGet;

    uint _activityID;

    public void OnUIToggle(UIBlock ui)
    {
        ActivityBoardManager board = Module<ActivityBoardManager>.Instance;
        // Unsubscribing first on every toggle keeps each handler attached at most once, and
        // closing leaves them all detached.
        board.RefreshABListEvent -= ShowList;
        board.RefreshTextEvent -= ShowText;
        board.RefreshABDetailEvent -= ShowDetail;
        if (ui.Opened)
        {
            board.RefreshABListEvent += ShowList;
            board.RefreshTextEvent += ShowText;
            board.RefreshABDetailEvent += ShowDetail;
            board.BtnDis = BtnGet;
            board.RequestList();
            board.RequestText();
        }
    }

    void ShowList()
    {
        ListLabel.text = string.Empty;
        foreach (ActivityBoardInfo info in Module<ActivityBoardManager>.Instance.ABList)
        {
            ListLabel.text += string.Format(Localization.GetString("ab_activity"), info.m_dwActivityID) + "\n";
        }
    }

    void ShowText(CMD_ACTIVITYBOARD_TEXTSC info)
    {
        TextLabel.text = info.m_strText;
    }

    void ShowDetail()
    {
        DetailLabel.text = string.Empty;
        foreach (ActivityBoardBlock block in Module<ActivityBoardManager>.Instance.ABDetail)
        {
            DetailLabel.text += string.Format(Localization.GetString("ab_block"), block.m_dwBlockId) + "\n";
        }
        // The take button is enabled only after a detail has arrived.
        BtnGet.EnableButton(true);
    }

    /// <summary>An activity of the list is clicked: its detail is asked.</summary>
    void OnChoose(string index)
    {
        // index is a place in ABList, counted from 0; the ID is kept for OnGetReward.
        _activityID = Module<ActivityBoardManager>.Instance.ABList[int.Parse(index)].m_dwActivityID;
        Module<ActivityBoardManager>.Instance.RequestInfoDetail(_activityID);
    }

    /// <summary>The take button of the detail's block at this index.</summary>
    void OnGetReward(string index)
    {
        // Requests go out only while the take button is enabled.
        if (BtnGet.Enabled)
        {
            Module<ActivityBoardManager>.Instance.RequestReward(_activityID, Module<ActivityBoardManager>.Instance.ABDetail[int.Parse(index)].m_dwBlockId, 0);
        }
    }
}
