/*
 * Shows one recharge product in the shop list and runs its purchase flow. Reset copies a product's
 * name, price, gain, discount and sprite into the labels and keeps its ProductID. BuyProduct
 * checks the account state first. It then either asks for confirmation, which routes to EnsureBuy,
 * or shows a not-registered notice. EnsureBuy hands the stored ProductID to the IAP purchase call,
 * so Reset must run before a purchase.
 */
using System;
using Assets.Core;
using Assets.Core.Helper;
using Assets.Core.PAL;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.VIPModule;
using UnityEngine;

public class RechargeShopItem : MonoBehaviour
{
    public static bool bNeedRegist = false;
    private bool _logOut;
    public UILabel Name;
    public UILabel Cost;
    public UILabel Gain;
    public UILabel Discount;
    public UISprite itemSprite;
    public string ProductID;

    public RechargeShopProduct Product
    {
        get;
        set;
    }

    void Start()
    {
        Name.transform.localScale = new Vector3(22, 22, 1);
    }

    /// <summary>
    /// Reset must run before BuyProduct or EnsureBuy, because both read Product or ProductID, which
    /// are set only here.
    /// </summary>
    public void Reset(RechargeShopProduct product)
    {
        _logOut = false;
        Product = product;
        Name.text = product.BaseData.Name;
        // Price is in hundredths, so it is divided by 100 and rounded to two places. For example,
        // a Price of 648 shows as 6.48 in the localized format.
        Cost.text = string.Format(Localization.GetString("recharge_rmb"), DRAVEVANHelper.Round(product.BaseData.Price/100f, 2));

        Gain.text = product.BaseData.Gain.ToString();
        // A Discount of exactly the string "0" hides the discount label. Any other text, including
        // an empty string, shows that text as it is.
        if (product.BaseData.Discount.Equals("0"))
        {
            Discount.active = false;
        }
        else
        {
            Discount.active = true;

            Discount.text = product.BaseData.Discount;
        }

        itemSprite.spriteName = product.BaseData.SpriteName;
        ProductID = product.ProductID;
    }

    void BuyProduct()
    {
        // When CheckAccountState returns true, a YES/NO box shows the gain and price and routes
        // the answer to EnsureBuy. Otherwise an OK box shows the not-registered message.
        bool bCheckState = Module<VIPManager>.Instance.CheckAccountState();
        if (bCheckState)
        {
            UIMsgCenter.MsgBox(string.Format(Localization.GetString("recharge_confirm"), Product.BaseData.Gain, DRAVEVANHelper.Round(Product.BaseData.Price/100f, 2)), UIMsgBox.ButtonType.YESNO, EnsureBuy, null);
        }
        else
        {
            UIMsgCenter.MsgBox(Localization.GetString("login_reg_noreg"), UIMsgBox.ButtonType.OK, gameObject);
        }
    }

    void OnYingYongBaoReloginSDk(UIMsgBox.Result result)
    {
        Debug.Log("-->OnYingYongBaoReloginSDk");

        // Only a NO answer acts. It marks the SDK as logged out and flagged for relogin, then
        // swaps in a fresh GameAccount that keeps only the old account's New flag before logging
        // out of the server.
        if (result.ResultID == UIMsgBox.ResultID.NO) 
        {
            // The cast gives null when the active SDK is some other type, and then nothing
            // happens.
            YingYongBaoSDK YingyongbaoSDk = PlatformAbstractLayer.Instance.SDK as YingYongBaoSDK;
            if (YingyongbaoSDk != null)
            {
                YingyongbaoSDk.LoginStatus = false;
                YingyongbaoSDk.isReLoginSDk = true;
                GameAccount toTemp = new GameAccount();
                if (Module < GameOnlineManager >.Instance != null)
                {
                    toTemp.New = Module < GameOnlineManager >.Instance.AccountManager.CurrentAccount.New;
                    Module < GameOnlineManager >.Instance.AccountManager.CurrentAccount = toTemp;
                }
                Module < GameOnlineManager >.Instance.LogoutServer();
            }
        }
    }

    public void OnMsgBoxResult(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ResultID.YES)
        {
        }
    }

    void EnsureBuy(UIMsgBox.Result result)
    {
        // A purchase starts only on YES, with a non-empty ProductID and an existing IAP instance.
        // A missing ID or instance is only logged as an error.
        if (result.ResultID == UIMsgBox.ResultID.YES)
        {
			if(!string.IsNullOrEmpty( ProductID ) && IAP.Instance != null)
			{		
				IAP.DRAVEVAN_GooglePlay_BuyProduct( ProductID );
			}
			else
			{
				UnityEngine.Debug.LogError("Apple ID is Null");
				
			}
		}
		
    }
}
