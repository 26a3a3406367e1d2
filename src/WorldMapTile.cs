/*
 * One map's icon on the world map. A click either opens the bid box for a biddable army-group map
 * (in either PVP mode) or hands the map id to WorldMapView to select it; OnEnter then warps there
 * unless the tile is locked. ResetPVPTile decides which tiles are biddable by keeping a PVPMapInfo
 * only for state 2. The Display methods only mirror isPlayer and isLock onto their marks, so those
 * flags must be set first.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>A map's icon on the world map: locked or not, where the player stands, and its army-group bar in PVP.</summary>
public class WorldMapTile : MonoBehaviour
{
    public int mapID;
    public GameObject locationPoint;
    public GameObject lockMark;
    public GameObject playerMark;
    public GameObject selectMark;
    public GameObject questionPoint;
    public BoxCollider btnCloseBox;
    public GameObject bar;
    public UILabel barLabel;

    public bool isPlayer;
    public bool isLock;
    public bool isFly;

    private PVPMapInfo _pvpInfo;

    void OnClick()
    {
        WorldMapView view = WorldMapView.Instance;
        if (view.IsPVP || view.IsPVPImperial)
        {
            // In PVP a tile without a kept info ignores the click, so own and plain maps cannot be
            // selected there.
            if (_pvpInfo != null)
            {
                view.CompeteBox.GetComponent<BidBox>().Show(_pvpInfo);
            }
            return;
        }
        view.mapID = (uint)mapID;
        view.SelectMapTile();
    }

    public void OnEnter(int emptyBagCount)
    {
        if (isLock)
        {
            UIMsgCenter.Notify(Localization.GetString("worldmap_locked"), false);
            return;
        }
        WorldmapModule worldmap = Module<WorldmapModule>.Instance;
        // mapID 0 warps to the main city instead of to a map.
        if (mapID == 0)
        {
            worldmap.WarpMainCity();
        }
        else
        {
            worldmap.Warp((uint)mapID, 0);
        }
    }

    public void DisplayPlayer()
    {
        playerMark.SetActive(isPlayer);
    }

    public void DisplayLock()
    {
        lockMark.SetActive(isLock);
    }

    public void DisplayQuestion(bool show, GameObject question)
    {
        if (show)
        {
            // question is one object moved onto this tile's questionPoint; show false leaves it
            // wherever it was.
            question.transform.position = questionPoint.transform.position;
        }
    }

    public void WaitVerify()
    {
        selectMark.SetActive(true);
    }

    public void CancelWait()
    {
        selectMark.SetActive(false);
    }

    public void ResetMethod()
    {
        CancelWait();
    }

    public void ZoomIn()
    {
    }

    public void EndAnimation()
    {
    }

    public void ColliderEnable(bool enable)
    {
        GetComponent<BoxCollider>().enabled = enable;
    }

    public void CreateBar()
    {
        bar.SetActive(true);
    }

    public void DisBar()
    {
        bar.SetActive(false);
    }

    /// <summary>state 0: no army-group map, 1: the group's own map, 2: a map next to it (can be bid for).</summary>
    public void ResetPVPTile(int state, PVPMapInfo info)
    {
        _pvpInfo = state == 2 ? info : null;
        // E.g. state 1 shows the text of armygroup_map_own, state 2 that of armygroup_map_near,
        // and state 0 clears the label.
        barLabel.text = state == 0 ? string.Empty : Localization.GetString(state == 1 ? "armygroup_map_own" : "armygroup_map_near");
    }
}
