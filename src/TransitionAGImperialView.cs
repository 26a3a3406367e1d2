using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.Worldmap;
using UnityEngine;

/// <summary>The army group's entry to its map (the TransitionAGImperialUI block): once opened it asks for the army-group map info;
/// with the answer, AGImperialBattle opens the world map in the army-group mode.</summary>
public class TransitionAGImperialView : MonoBehaviour
{
    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            WorldmapModule worldmap = Module<WorldmapModule>.Instance;
            worldmap.refreshPVPMapInfoEvent += new AGImperialBattle().RefreshData;
            worldmap.refreshPVPMapInfoEvent += Close;
            worldmap.RequestPVPMapInfo(CharacterManager.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID));
        }
    }

    /// <summary>After the answer: once the map opened over the city, this entry closes under it, so that closing the map leaves none of it open.</summary>
    void Close()
    {
        Module<WorldmapModule>.Instance.refreshPVPMapInfoEvent -= Close;
        if (MainUI.Instance.GetUIBlock("WorldMap").Opened)
        {
            GetComponent<UIBlock>().Show(false);
        }
    }
}
