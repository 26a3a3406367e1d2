/*
 * Rebuilds the recharge list from scratch. It clears Grid, makes one clone of the hidden template
 * for each product and fills the clone from that product. Each clone's click is wired to
 * BuyProduct on the clone itself, and the grid is laid out at the end.
 */
using System.Collections.Generic;
using Assets.GameLogic.GameModules.VIPModule;
using UnityEngine;

/// <summary>The recharge view's list: one RechargeShopItem (made from ItemTemplate) a product; a click buys it.</summary>
public class RechargeShopList : MonoBehaviour
{
    public UIGrid Grid;
    public RechargeShopItem ItemTemplate;

    public void InitialList(List<RechargeShopProduct> products)
    {
        // The template is hidden so it does not show as an extra entry; each clone is activated on
        // its own below.
        ItemTemplate.gameObject.SetActive(false);
        // DestroyImmediate removes the child at once, so childCount drops on every pass and the
        // loop ends; a deferred Destroy would leave the count unchanged.
        while (Grid.transform.childCount > 0)
        {
            DestroyImmediate(Grid.transform.GetChild(0).gameObject);
        }
        for (int i = 0; i < products.Count; i++)
        {
            GameObject item = NGUITools.AddChild(Grid.gameObject, ItemTemplate.gameObject);
            item.name = "Item" + i;
            item.SetActive(true);
            item.GetComponent<RechargeShopItem>().Reset(products[i]);
            UIButtonMessage click = item.AddComponent<UIButtonMessage>();
            // The click message goes to the clone, so that clone's own RechargeShopItem receives
            // BuyProduct for the product it was reset with.
            click.target = item;
            click.functionName = "BuyProduct";
        }
        Grid.Reposition();
    }
}
