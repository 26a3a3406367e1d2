/*
 * Holds the commodity picked in the crystal shop's list. On the buy button, it compares the master
 * player's LIFEATT_GOLD attribute with the commodity's price to choose which hint CrystalShopView
 * shows.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ShopModule;
using CProto;
using UnityEngine;

/// <summary>The crystal shop's chosen commodity and its buy button: too few crystals asks to recharge, else asks to confirm.</summary>
public class ShopInfo : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel PriceLabel;
    public UIButtonMessage BuyBtn;

    private Commodity _comm;

    void Awake()
    {
        // The button is wired in code, so the scene needs no setup for OnBuy to be called.
        BuyBtn.target = gameObject;
        BuyBtn.functionName = "OnBuy";
    }

    public void ShowCommodity(Commodity comm)
    {
        _comm = comm;
        NameLabel.text = comm.Object.Data.name;
        PriceLabel.text = comm.Price.ToString();
    }

    void OnBuy()
    {
        // Does nothing until ShowCommodity has stored a commodity.
        if (_comm == null) return;
        uint crystals = Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CONSTANT.LIFEATT_GOLD);
        // An equal amount counts as enough: 100 crystals against a price of 100 goes to the
        // BuyConsume hint.
        if (crystals < _comm.Price)
        {
            CrystalShopView.Instance.SwitchHint(CrystalShopView.HintType.GoldNotEnough, _comm.Object);
        }
        else
        {
            CrystalShopView.Instance.SwitchHint(CrystalShopView.HintType.BuyConsume, _comm.Object);
        }
    }
}
