/*
 * Decides what happens when the player asks to enter the army group war map, based on the player's
 * army group and the current PVP phase. RefreshData is the entry point. It detaches itself from
 * the worldmap PVP refresh event and checks that the player belongs to a group. It then either
 * opens the world map for the current phase or shows a message box whose callbacks close the
 * transition UI or open the army group UI. CheckAG must run before StateResponse, because it fills
 * the player and group id that CheckChallenge compares against.
 */
using UnityEngine;
using System.Text;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>
/// 阵营战入口类
/// </summary>
public class AGImperialBattle
{
    private Player _master;
    private uint _agID;

	public AGImperialBattle()
	{
        
	}

    /// <summary>
    /// Caches the master player and their group id in fields for later checks; a group id of 0
    /// means the player has no group.
    /// </summary>
    private bool CheckAG()
    {
        _master = CharacterManager.Instance.MasterPlayer();
        _agID = _master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);

        return _agID > 0 ? true : false;
    }

    private void StateResponse()
    {
        ArmyGroupManager.Instance.SendListRequest();

        // Phases 0 and 2 always open the world map, and phase 1 opens it only when the group is in
        // a contested map; any other value does nothing after the list request.
        switch (WorldmapModule.Instance.CurrentPVPState)
        {
            case 0: //报名期
            case 2: //宣战期
                WorldmapModule.Instance.InPVPImperial = true;
                MainUI.Instance.ToggleUIBlock("WorldMap");
                break;
            case 1: //战斗期
                if (CheckChallenge())
                {
                    WorldmapModule.Instance.InPVPImperial = true;
                    MainUI.Instance.ToggleUIBlock("WorldMap");
                }
                else
                {
                    UIMsgCenter.MsgBox(Localization.GetString("armygroup_challenge_false"), UIMsgBox.ButtonType.OK, EnsureClose);
                }
                break;
        }
    }

    private bool CheckChallenge()
    {
        bool _result = false;
        if (WorldmapModule.Instance.PvpMapInfos.Count > 0)
        {
            foreach (PVPMapInfo info in WorldmapModule.Instance.PvpMapInfos)
            {
                // A group qualifies whether it is the challenger or the current owner of any one
                // map entry; an empty list leaves the result false.
                if (info.MapData.m_dwChallengeGangID == _agID || info.MapData.m_dwOwnerGangID == _agID)
                {
                    _result = true;
                    return _result;
                }
            }
        }
        return _result;
    }

    private void EnsureOpenAG(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.YES)
        {
            MainUI.Instance.ToggleUIBlock("ArmyGroupUI");
        }
        else
        {
            MainUI.Instance.ShowUIBlock("TransitionAGImperialUI", false);
        }
    }

    private void EnsureClose(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.OK)
        {
            MainUI.Instance.ShowUIBlock("TransitionAGImperialUI", false);
        }
    }

    public void RefreshData()
    {
        // Removes itself from the refresh event first, so each subscription triggers this flow
        // only once.
        Module<WorldmapModule>.Instance.refreshPVPMapInfoEvent -= RefreshData;

        if (CheckAG())
        {
            StateResponse();
        }
        else
        {
            UIMsgCenter.MsgBox(Localization.GetString("armygroup_open_false"), UIMsgBox.ButtonType.YESNO, EnsureOpenAG);
        }
    }
}
