/*
 * Drives the recharge panel while it is open or closed. When the panel opens, OnUIToggle sets the
 * optional widgets, fills the product list from the VIP manager's ProductList, and shows the
 * master player's gold. It also subscribes RefreshGold to that player's info-change event, so the
 * label follows later changes. Closing unsubscribes from the same cached player. The
 * account-switch prompt shows only for temporary accounts. Accepting it reloads the login scene
 * and resets the state stack to GameBaseState.
 */
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.VIPModule;
using Assets.GameLogic.GameStates;
using CProto;
using UnityEngine;

public class RechargeView : MonoBehaviour
{
    public static RechargeView Instance;
    public RechargeShopList List;
    public UILabel desLabel;
    public GameObject BoxUI;
    public GameObject Slogan;
    public GameObject QQObjt;
    public GameObject QQObjt_YingYongBao;
    public GameObject MoreMoney;
    public GameObject Oversea_Re;
    /// <summary>
    /// This caches the player subscribed on open, so that the close branch unsubscribes from the
    /// same object even if the master player changes meanwhile.
    /// </summary>
    private Player _master;
    public UILabel goldLabel;
    

    void Awake()
    {
        Instance = this;
        // BoxUI starts hidden, as soon as the singleton is registered.
        EnableCollider(false);
    }

    private void Start()
    {
        // Moves Oversea_Re far from the local origin instead of deactivating it.
        Oversea_Re.transform.localPosition = new Vector3(1000, 1000, 0);
    }

    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            InitialPanel();
            RefreshList();
            EnableCollider(false);

            _master = Module<CharacterManager>.Instance.MasterPlayer();
            if (_master)
            {
                RefreshGold(_master);
                // Each open adds one handler. Opens and closes must alternate, or RefreshGold runs
                // more than once per change.
                _master.PlayerInfoChangeEvent += RefreshGold;
            }
            
            MoreMoney.SetActive(false);
        }
        else
        {
            if (_master)
            {
                _master.PlayerInfoChangeEvent -= RefreshGold;
            }
        }
    }

    private void InitialPanel()
    {
        QQObjt.SetActiveRecursively(true);
        // The QQ widget is shown by default and hidden only when entry 5 of OpenFunction is 0. The
        // YingYongBao variant is always hidden.
        if (Module<GameSettingModule>.Instance.OpenFunction[5] == 0)
        {
            QQObjt.SetActiveRecursively(false);
        }
        QQObjt_YingYongBao.SetActive(false);
    }

    private void RefreshList()
    {
        var ProductList = new System.Collections.Generic.List<RechargeShopProduct>();
        // The list shown is the VIP manager's ProductList itself, not a copy made here.
        ProductList = Module<VIPManager>.Instance.ProductList;
        
        List.InitialList(ProductList);
    }

    public void EnableCollider(bool isEnable)
    {
        BoxUI.SetActiveRecursively(false);
    }

    void OpenActivity()
    {
        MainUI.Instance.ShowUIBlock("RechargeActivityUI", true);
    }

    void Update()
    {
    }

    public bool Opened()
    {
        // This assumes a UIBlock sits on the same GameObject. Without one, the lookup is null and
        // reading Opened throws.
        var ui = GetComponent<UIBlock>();
        return ui.Opened;
    }

    void OpenVIP()
    {
        MainUI.Instance.ShowUIBlock("VIPShow", true);
    }

    void openMoreMoney()
    {
        Debug.Log("TaiwanSDK : MoreMoney!");
        // Manual hide keeps the box up until it is closed in code.
        UIMsgCenter.Instance.MessageBox.BoxHideType= UIMsgBox.HideType.Manual;
        UIMsgBox.ButtonType msgType = UIMsgBox.ButtonType.YESNO;
        // The prompt appears only for temporary accounts. For any other account the method changes
        // the hide mode and shows nothing.
        if (Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount.Temp)
        {
            UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("recharge_tmpaccount"), msgType, OnSwitchAcc, null, Localization.GetString("yes"), Localization.GetString("no"), string.Empty);
        }
    }

    void OnSwitchAcc(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ResultID.NO)
        {
            Debug.Log("TaiwanSDK : MoreMoney! NO");
        }
        else
        {
            Debug.Log("TaiwanSDK : MoreMoney! YES");

            // The flag is set before the login scene loads, so that scene can open on account
            // login. Popping every state and pushing GameBaseState gives a single-state stack.
            LoginState.bShowAccountLogin = true;
            SceneManager.Instance.LoadLevelScene("login", false);

            StateManager.Instance.PopAllState();
            StateManager.Instance.PushState("GameBaseState");
        }
    }
    public void RefreshGold(Player master)
    {
        // The raw gold attribute is shortened by the helper before display. The empty-string
        // concatenation turns the result into the label text.
        string strGold = DRAVEVANHelper.ShortenNumberString(master.GetAttribute(CONSTANT.LIFEATT_GOLD));
        goldLabel.text = "" + strGold;
    }
}
