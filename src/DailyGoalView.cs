/*
 * Shows the daily goal screen from DailyGoalManager's data. Opening the block subscribes to the
 * manager's two refresh events and draws the screen at once. Closing it leaves both events
 * unsubscribed. Every redraw rebuilds all three labels from scratch.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.DailyGoalModule;
using CProto;

/// <summary>The daily-goal screen: the liveness gained, the day's quests and their progress, the awards and whether each is taken.</summary>
public class DailyGoalView : MonoBehaviour
{
    public UILabel ValueLabel;
    public UILabel QuestLabel;
    public UILabel AwardLabel;

    public void OnUIToggle(UIBlock ui)
    {
        DailyGoalManager goals = Module<DailyGoalManager>.Instance;
        // Unsubscribing first keeps a second open from adding the handlers twice, and it leaves
        // them removed when the screen closes.
        goals.RefreshViewEventHandler -= Show;
        goals.RefreshGetAwardCellEventHandler -= OnAwardTaken;
        if (ui.Opened)
        {
            goals.RefreshViewEventHandler += Show;
            goals.RefreshGetAwardCellEventHandler += OnAwardTaken;
            Show();
        }
    }

    /// <summary>
    /// The item id is not used; any award taken triggers a full redraw.
    /// </summary>
    void OnAwardTaken(uint itemID)
    {
        Show();
    }

    void Show()
    {
        DailyGoalManager goals = Module<DailyGoalManager>.Instance;
        ValueLabel.text = goals.EnlivenValue.ToString();
        QuestLabel.text = string.Empty;
        foreach (SDailyQuest quest in goals.Quests)
        {
            // The quest id is cast to short for the data lookup; each line reads like "name 2/5".
            DailyEnlivenQuestData data = goals.GetQuestData((short)quest.m_uiID);
            QuestLabel.text += data.name + " " + quest.m_uiHasCompNums + "/" + quest.m_uiCompNums + "\n";
        }
        AwardLabel.text = string.Empty;
        foreach (SDailyAward award in goals.Awards)
        {
            // The state key is chosen as follows: taken (flag 1) gives signin_state2; otherwise
            // liveness at or above the award value gives signin_state1, and anything else gives
            // signin_state0. For example, an award value of 60 with liveness 80 and not taken
            // gives signin_state1.
            AwardLabel.text += award.m_uiAwardValue + ": " + Localization.GetString("signin_state" + (award.m_uiAcceptFlag == 1 ? 2 : goals.EnlivenValue >= award.m_uiAwardValue ? 1 : 0)) + "\n";
        }
    }

    /// <summary>The take button of the award at this index.</summary>
    void OnGetAward(string index)
    {
        // The button's string is a position in Awards, but the request sends that award's m_uiID.
        Module<DailyGoalManager>.Instance.EnlivenGetAward(Module<DailyGoalManager>.Instance.Awards[int.Parse(index)].m_uiID);
    }
}
