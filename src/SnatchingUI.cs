/*
 * Shows the snatching screen from SnatchingManager. Opening the block subscribes Refresh to
 * RefreshEvent and requests both the competitors for the current gem type and the records; each
 * refresh reason then fills one label. Update redraws the last fight's result every frame while
 * the manager's flag is set. The button handlers choose a gem type, start a fight with a listed
 * competitor, or ask InlayManager to combine pieces of the current type.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.InlayModule;
using Assets.GameLogic.GameModules.SnatchingModule;

/// <summary>The snatching screen: competitors holding pieces of the chosen gem, snatches left, who snatched from the role, the last fight's result; snatch and combine pieces.</summary>
public class SnatchingUI : MonoBehaviour
{
    public UILabel CompetitorLabel;
    public UILabel InfoLabel;
    public UILabel RecordLabel;
    public UILabel ResultLabel;

    public void OnUIToggle(UIBlock ui)
    {
        SnatchingManager snatch = Module<SnatchingManager>.Instance;
        // Refresh is removed on every toggle, so reopening the block never adds it twice.
        snatch.RefreshEvent -= Refresh;
        if (ui.Opened)
        {
            snatch.RefreshEvent += Refresh;
            snatch.RequestCompetitorList(snatch.CurDiamType);
            snatch.RequestRecordList();
        }
    }

    void Update()
    {
        if (Module<SnatchingManager>.Instance.ShowFightResult)
        {
            CProto.CMD_ROB_FIGHT_RESULTSC result = Module<SnatchingManager>.Instance.FightResult;
            // The result code picks the localized text. The gem type is shifted by one before the
            // cast, so an m_dwGemType of 0 is formatted as DiamondType value 1.
            ResultLabel.text = string.Format(Localization.GetString("snatch_result" + result.m_dwResult), (DiamondType)(result.m_dwGemType + 1));
        }
    }

    void Refresh(SnatchingRefreshReason reason)
    {
        SnatchingManager snatch = Module<SnatchingManager>.Instance;
        // Any reason other than the two named here falls through and redraws the record list.
        if (reason == SnatchingRefreshReason.CompetitorList)
        {
            CompetitorLabel.text = string.Empty;
            foreach (SnatchingCompetitorInfo info in snatch.CompetitorInfoList)
            {
                CompetitorLabel.text += info.Name + " " + info.Level + " " + info.CombatAbility + " " + info.SuRate + "%\n";
            }
        }
        else if (reason == SnatchingRefreshReason.SnatchingInfo)
        {
            // Snatches left come first: with a maximum of 5 and 2 already used, the text gets 3, 5
            // and then the recovery time.
            InfoLabel.text = string.Format(Localization.GetString("snatch_info"), snatch.MaxSnatchingTimes - snatch.SnatchedTimes, snatch.MaxSnatchingTimes, snatch.RecoverTime);
        }
        else
        {
            RecordLabel.text = string.Empty;
            foreach (SnatchingRecordInfo info in snatch.RecordInfoList)
            {
                RecordLabel.text += info.Name + " " + info.PieceType + "\n";
            }
        }
    }

    /// <summary>A gem type (1 green … 6 red) is chosen: its competitors are asked.</summary>
    void OnChooseGem(string type)
    {
        // The chosen type is stored in the manager, so later snatches and combining use it as
        // well.
        Module<SnatchingManager>.Instance.CurDiamType = (DiamondType)int.Parse(type);
        Module<SnatchingManager>.Instance.RequestCompetitorList(Module<SnatchingManager>.Instance.CurDiamType);
    }

    /// <summary>The snatch button of the competitor at this index: the fight starts and enters the battle.</summary>
    void OnSnatch(string index)
    {
        SnatchingManager snatch = Module<SnatchingManager>.Instance;
        SnatchingCompetitorInfo info = snatch.CompetitorInfoList[int.Parse(index)];
        // When CanSnatch returns false, the click does nothing.
        if (snatch.CanSnatch())
        {
            // The enemy's name is stored in the manager before the fight request is sent.
            snatch.TmpEnemyName = info.Name;
            snatch.RequestFighting(info.IsFakePlayer, info.RoleID, false, snatch.CurDiamType);
        }
    }

    void OnCombine()
    {
        Module<InlayManager>.Instance.CombineDiamondPiece(Module<SnatchingManager>.Instance.CurDiamType);
    }
}
