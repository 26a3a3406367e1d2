/*
 * Shows the world map's auto battle panel: map name, head sprite, bag text, time left, monsters
 * met and gains. It follows WorldmapModule's auto-battle flag through autoBattleChangeHandle,
 * subscribing in Awake and unsubscribing in OnDestroy if the module still exists. Start, stop and
 * finish calls move WorldMapView's currentState to OnRun, OnFinish and OnStart. Stopping also asks
 * the view to query gains, which come back through AutoBattleGain.
 */
using System.Collections;
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>The auto battle (sweep) panel of the world map: the map, time left, monsters met and gains.</summary>
public class AutoBattle : MonoBehaviour
{
    /// <summary>
    /// The three phases of a run, held in WorldMapView.currentState rather than in this panel.
    /// </summary>
    public enum AutoBattleState
    {
        OnStart,
        OnRun,
        OnFinish
    }

    public UILabel MapLabel;
    public UILabel BagLabel;
    public UISprite HeadSprite;
    public UILabel TimeLabel;
    public UILabel MonsterLabel;
    public UILabel GainLabel;

    public bool IsRuning;
    public int leftSeconds;

    void Awake()
    {
        Module<WorldmapModule>.Instance.autoBattleChangeHandle += OnStateChange;
    }

    void OnDestroy()
    {
        // Guarded because the module may already be gone when this panel is destroyed.
        if (Module<WorldmapModule>.Instance != null)
        {
            Module<WorldmapModule>.Instance.autoBattleChangeHandle -= OnStateChange;
        }
    }

    void OnStateChange(bool isAuto)
    {
        IsRuning = isAuto;
    }

    public void RefreshBaseInfo(SceneMap map, string head, string bag)
    {
        MapLabel.text = map.Name;
        HeadSprite.spriteName = head;
        BagLabel.text = bag;
    }

    public void ResetBaseInfo()
    {
        // Only the map and time are cleared; the head sprite, bag text, monsters and gains keep
        // their values.
        MapLabel.text = string.Empty;
        TimeLabel.text = string.Empty;
    }

    public void OnClickEliteTitle(short chapterId)
    {
        EliteChapter chapter = Module<WorldmapModule>.Instance.EliteCopyInst.GetEliteChapterByKey(chapterId);
        // An unknown chapter id clears the label instead of keeping the old name.
        MapLabel.text = chapter != null ? chapter.name : string.Empty;
    }

    public void InitialCellObjects()
    {
        MonsterLabel.text = string.Empty;
        GainLabel.text = string.Empty;
    }

    void ShowTime(int seconds)
    {
        leftSeconds = seconds;
        // Stores the seconds in leftSeconds and passes minutes and remaining seconds to the
        // localized format; 125 seconds gives 2 and 5.
        TimeLabel.text = string.Format(Localization.GetString("autobattle_lefttime"), seconds / 60, seconds % 60);
    }

    public void AutoBattleStart(int mapId, int costTime, int updateTime, bool bIsElite)
    {
        WorldMapView.Instance.currentState = AutoBattleState.OnRun;
        ShowTime(costTime);
    }

    public void AutoBattleOpen(int mapID, int costTime)
    {
        ShowTime(costTime);
    }

    public void AutoBattleMonster(Hashtable data)
    {
        string text = string.Empty;
        foreach (DictionaryEntry e in data)
        {
            // Each entry adds a "key xvalue" line, so a value of 3 shows as "x3" after its key.
            // Lines follow Hashtable order, which is not sorted.
            text += e.Key + " x" + e.Value + "\n";
        }
        MonsterLabel.text = text;
    }

    public void AutoBattleAccelerate(int costTime)
    {
        ShowTime(costTime);
    }

    public void AutoBattleStop()
    {
        WorldMapView.Instance.currentState = AutoBattleState.OnFinish;
        ShowTime(0);
        // The gain query comes after the time is zeroed; its answer arrives later through
        // AutoBattleGain.
        WorldMapView.Instance.AutoBattleQueryGain();
    }

    public void AutoBattleGain(int Coin, int Clover, int Exp, int Contribution, int Popularity)
    {
        // Six format arguments: the five gains, then the module's item count.
        GainLabel.text = string.Format(Localization.GetString("autobattle_gain"), Coin, Clover, Exp, Contribution, Popularity,
                                       Module<WorldmapModule>.Instance.GetItemsCount());
    }

    public void AutoBattleFinish()
    {
        WorldMapView.Instance.currentState = AutoBattleState.OnStart;
        ShowTime(0);
    }
}
