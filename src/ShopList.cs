/*
 * Builds the crystal shop's cells from an array of commodities and routes every click back here.
 * Each cell's button sends OnSelect to this component with the clicked cell. The cell's sibling
 * index then picks the commodity to show in CrystalShopView's info panel.
 */
using Assets.GameLogic.GameModules.ShopModule;
using UnityEngine;

/// <summary>The crystal shop's goods: one labelled cell (made from ItemTemplate) a commodity; a click shows it in the shop's info.</summary>
public class ShopList : MonoBehaviour
{
    public UIGrid Grid;
    public UILabel ItemTemplate;

    /// <summary>
    /// Starts as an empty array, so the field is never null before the first InitialList.
    /// </summary>
    private Commodity[] _comms = new Commodity[0];

    public void InitialList(Commodity[] comms)
    {
        _comms = comms;
        ItemTemplate.gameObject.SetActive(false);
        // DestroyImmediate lowers childCount at once, which is what ends this loop.
        while (Grid.transform.childCount > 0)
        {
            DestroyImmediate(Grid.transform.GetChild(0).gameObject);
        }
        for (int i = 0; i < comms.Length; i++)
        {
            GameObject cell = NGUITools.AddChild(Grid.gameObject, ItemTemplate.gameObject);
            cell.name = "Item" + i;
            cell.SetActive(true);
            cell.GetComponent<UILabel>().text = comms[i].Object.Data.name + " " + comms[i].Price;
            UIButtonMessage click = cell.AddComponent<UIButtonMessage>();
            click.target = gameObject;
            click.functionName = "OnSelect";
        }
        Grid.Reposition();
    }

    /// <summary>
    /// The lookup relies on Grid holding only the cells made above, in order, so that cell i shows
    /// _comms[i].
    /// </summary>
    void OnSelect(GameObject cell)
    {
        CrystalShopView.Instance.Info.ShowCommodity(_comms[cell.transform.GetSiblingIndex()]);
    }
}
