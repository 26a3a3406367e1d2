/*
 * Drives a shop panel that switches between a crystal-shop tab and a repurchase tab. Each switch
 * sets the shop module's current type, swaps the two tab sprites and asks for the sale list again.
 * While the panel is open, RefreshView is subscribed to the module's list-refresh event and passes
 * each commodity array on to List; closing the panel removes that subscription. SwitchHint records
 * which confirmation is pending and opens a yes/no box aimed at this object, and OnMsgBoxResult
 * acts on the reply. Start caches the tab sprites, so it must run before RefreshBtn is called.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.GameLogic.GameModules.ShopModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.Core;

/// <summary>
/// 水晶商城ＵＩ
/// </summary>
[AddComponentMenu("NGUI/UI/CrystalShop View")]
public class CrystalShopView : MonoBehaviour
{
    public static CrystalShopView Instance;
    public GameObject ShopBtn;
    public GameObject RepurchaseBtn;

    private UISprite _repurchaseBtnBG;
    private UISprite _shopBtnBG;
    private bool _isGoldEnough;

    public ShopList List;
    public ShopInfo Info;
    
    public UISlicedSprite flashBG;
    public enum HintType
    {
        RefreshMystical = 1,
        GoldNotEnough = 2,
        BuyConsume = 3,
    }

    public HintType CurrentHint { get; set; }

    /// <summary>
    /// Write-only access to _isHint, which OnMsgBoxResult also sets: false after a YES with the
    /// box's check option ticked, and true after any other reply.
    /// </summary>
    public bool Hint { set { _isHint = value; } }

    public const int GoldRefreshCost = 50;
    private float _time;
    /// <summary>
    /// Item of the pending confirmation, stored by SwitchHint so that OnMsgBoxResult can look up
    /// its commodity after the reply arrives.
    /// </summary>
    private PackObject _object;
    //根据ID存取消耗品
    private Dictionary<int, PackObject> _infoDict = new Dictionary<int, PackObject>();

    private bool _isHint = true;
    void Awake()
    {
        Instance = this;
    }

        public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            // The handler is attached only while the panel is open, so module list updates rebuild
            // List; the else branch detaches the same handler.
            Module<ShopModule>.Instance.refreshShopSaleListEventHandler += RefreshView;
            MoneyInfo.Instance.RefreshView();
            SwitchShop();
        }
        else
        {
            Module<ShopModule>.Instance.refreshShopSaleListEventHandler -= RefreshView;
        }
    }


    public void RefreshView(Commodity[] comms)
    {
        List.InitialList(comms);
    }

    public bool Opened()
    {
        UIBlock ui = this.GetComponent<UIBlock>();
        return ui.Opened;
    }
    /// <summary>
    /// Only a sell price above zero counts as sellable, so items priced at zero or less are
    /// refused.
    /// </summary>
    public bool CanSale(PackObject objt)
    {
        if (objt.Data.sellPrice > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    void Start()
    {
        InitialBtn();
    }
    private void InitialBtn()
    {
        _repurchaseBtnBG = RepurchaseBtn.GetComponentInChildren<UISprite>();
        _shopBtnBG = ShopBtn.GetComponentInChildren<UISprite>();
    }
    public void SwitchShop()
    {
        Module<ShopModule>.Instance.CurrentShopType = ShopType.CrystalShop;
        RefreshBtn(true);
        Module<ShopModule>.Instance.RequestList();
    }
    public void SwitchRepurchase()
    {
        Module<ShopModule>.Instance.CurrentShopType = ShopType.Repurchase;
        RefreshBtn(false);
        Module<ShopModule>.Instance.RequestList();
    }
    /// <summary>
    /// true highlights the shop tab and dims the repurchase tab; false does the reverse, keeping
    /// exactly one tab highlighted.
    /// </summary>
    public void RefreshBtn(bool para)
    {
        if (para)
        {
            _shopBtnBG.spriteName = "autobattle_timehl";
            _repurchaseBtnBG.spriteName = "autobattle_timenormal";
        }
        else
        {
            _shopBtnBG.spriteName = "autobattle_timenormal";
            _repurchaseBtnBG.spriteName = "autobattle_timehl";
        }
    }

    void OnDestroy()
    {
        _infoDict = null;
    }
    /// <summary>
    /// Reached as the message-box callback because SwitchHint passes this gameObject as the target;
    /// only a YES reply performs the action that CurrentHint selects.
    /// </summary>
    void OnMsgBoxResult(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ResultID.YES)
        {
            switch (CurrentHint)
            {
                case HintType.GoldNotEnough:
                    MainUI.Instance.ToggleUIBlock("Recharge");
                    break;
                case HintType.BuyConsume:
                    // Looks up the commodity from the item that SwitchHint saved in _object, so a
                    // purchase depends on SwitchHint having been called for this item first.
                    Commodity comm = Module<ShopModule>.Instance.GetCommodity(_object);
                    Module<ShopModule>.Instance.BuyOperation(comm);
                    break;
                default:
                    break;

            }
            // Ticking the box's check option before YES leaves _isHint false; an unticked YES sets
            // it back to true.
            _isHint = !result.Checked;
        }
        else
        {
            _isHint = true;
        }
    }
    public void SwitchHint(HintType type, PackObject objt)
    {
        _object = objt;
        switch (type)
        {
            //这个是补充水晶
            case HintType.GoldNotEnough:
                CurrentHint = HintType.GoldNotEnough;
                UIMsgCenter.MsgBox(Localization.instance.Get("consume_notifynomoney"), UIMsgBox.ButtonType.YESNO, this.gameObject, null);
                break;
            case HintType.BuyConsume:
                CurrentHint = HintType.BuyConsume;
                // Inserts the item's buy price into the localized text, so objt must be non-null
                // here, although the GoldNotEnough case never reads it.
                UIMsgCenter.MsgBox(string.Format(Localization.instance.Get("shop_refreshnotify"), _object.Data.buyPrice), UIMsgBox.ButtonType.YESNO, this.gameObject, null);
                break;
            default:
                break;
        }
    }
    public void FlashBG(bool flash)
    {
        if (flash == true)
            flashBG.spriteName = "bg_page2";
        else
            flashBG.spriteName = "bg_page1";
    }
}
