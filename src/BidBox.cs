using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>The world map's bid box (CompeteBox): how much the army group bids for a map next to its own.</summary>
public class BidBox : MonoBehaviour
{
    public UILabel MapLabel;
    public UIInput CountInput;

    private uint _mapID;

    public void Show(PVPMapInfo info)
    {
        _mapID = info.MapData.m_dwMapID;
        MapLabel.text = _mapID.ToString();
        gameObject.SetActiveRecursively(true);
    }

    void OnClick()
    {
        int count;
        if (int.TryParse(CountInput.text, out count) && count > 0)
        {
            Module<WorldmapModule>.Instance.SendBidInfo(_mapID, count);
        }
    }
}
