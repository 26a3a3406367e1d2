/*
 * Holds the battle screen's single instance and fills the two sides' name and level labels from
 * BattleModule's current BattlePartInfo when RefreshBattleInfo is called.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.BattleModule;
using UnityEngine;

/// <summary>The battle screen's information: both sides' names and levels.</summary>
public class FightView : MonoBehaviour
{
    public static FightView Instance;

    public UILabel LeftNameLabel;
    public UILabel LeftLevelLabel;
    public UILabel RightNameLabel;
    public UILabel RightLevelLabel;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        // Clearing the static instance keeps callers from reaching a destroyed view.
        Instance = null;
    }

    public void RefreshBattleInfo()
    {
        // The left labels take the left part's info and the right labels take the right part's,
        // with levels turned into text.
        BattlePlayerManager.BattlePartInfo info = Module<BattleModule>.Instance.PlayerMgr.GetBattlePartInfo();
        LeftNameLabel.text = info.LeftPartName;
        LeftLevelLabel.text = info.LeftPartLevel.ToString();
        RightNameLabel.text = info.RightPartName;
        RightLevelLabel.text = info.RightPartLevel.ToString();
    }
}
