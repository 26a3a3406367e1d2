/*
 * The wing upgrade screen. Two cameras render the player's model, one with the current wing and
 * one with the next, into textures, beside labels for both stat sets, the item cost and the lucky
 * meter. Opening registers a wing-change handler and the server's upgrade reply, closing
 * unregisters both, and wing changes refresh the view. An upgrade uses items when enough are held,
 * otherwise gold after an optional confirmation. In continuous mode, every reply other than code 7
 * schedules another attempt until success, a lack of gold or the player stops it.
 */
using UnityEngine;
using CProto;
using Assets.Core.Network;
using Assets.GameLogic.GameModules.MiracleModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.GameSettingModule;

public class WingUpgradeView : MonoBehaviour
{
    public UILabel curWingDesc;
    public UILabel curWingName;
    public UILabel nextWingDesc;
    public UILabel nextWingName;
    public UILabel itemDesc;
    public UILabel buttonDesc;
    public UILabel luckyDesc;
    public UISlider luckyBar;
    public Transform curChar;
    public Transform nextChar;
    public GameObject succBox;
    public UILabel rationText;
    public UISprite UpgradeItemSprite;

    private MiracleMgr.MiracleChange _changeHandler;
    private static WingUpgradeView _instance;

    /// <summary>
    /// When true, an upgrade short of items asks before spending gold. Loaded from and saved back
    /// to the game settings.
    /// </summary>
    private bool _comsumeHint = false;
    private float _lastRefresh;


    private Camera _curCam;
    private Camera _nextCam;
    private Transform _curGround;
    private Transform _nextGround;
    private UITexture _curTex;
    private UITexture _nextTex;

    void Awake()
    {
        //初始化界面上的人物模型
        _curCam = curChar.GetComponentInChildren<Camera>();
        _curGround = curChar.Find("Ground");
        _curTex = curChar.GetComponentInChildren<UITexture>();
        // 450 by 600 matches the 0.75 camera aspect. Each camera gets its own texture, and both
        // are destroyed in OnDestroy.
        RenderTexture rt = new RenderTexture(450, 600, 24);
        rt.name = "CharTex1";
        rt.Create();
        _curCam.targetTexture = rt;
        _curCam.aspect = 0.75f;
        _curTex.mainTexture = rt;

        _nextCam = nextChar.GetComponentInChildren<Camera>();
        _nextGround = nextChar.Find("Ground");
        _nextTex = nextChar.GetComponentInChildren<UITexture>();
        rt = new RenderTexture(450, 600, 24);
        rt.name = "CharTex2";
        rt.Create();
        _nextCam.targetTexture = rt;
        _nextCam.aspect = 0.75f;
        _nextTex.mainTexture = rt;
    }
    void Start()
    {
        _changeHandler = new MiracleMgr.MiracleChange(MiracleChangeHandler);
        curWingName.transform.localScale = new Vector3(22, 22, 1);
        nextWingName.transform.localScale = new Vector3(22, 22, 1);
    }
    void OnDestroy()
    {        
        // Unregisters here in case the object is destroyed while open; otherwise only the closing
        // branch of OnUIToggle does it.
        if (_changeHandler != null && Module<MiracleMgr>.Instance != null)
            Module<MiracleMgr>.Instance.WingMgr.UnregisterEvent(_changeHandler);
        if (GameOnlineManager.MainConnection != null)
        {
            GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_MIRACLE_WING_UPGRADESC, OnMiracleUpgrade);
        }
        if (_curCam.targetTexture != null)
            Destroy(_curCam.targetTexture);
        if (_nextCam.targetTexture != null)
            Destroy(_nextCam.targetTexture);
    }
    public void Update()
    {
        int seconds = Module<MiracleMgr>.Instance.WingMgr.TimeToResetLucky;
        // Overwrites the lucky text only while a reset countdown runs. At zero, RefreshView writes
        // the plain description instead.
        if (seconds != 0)
        {
            string timeStr = DRAVEVANHelper.DayTime2String2(seconds);
            luckyDesc.text = string.Format(Localization.GetString("miracle_wing_lucky_reset"), timeStr);
        }
    }
    void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            _instance = this;
            // Emptying both grounds makes RefreshView rebuild the models from the player's
            // appearance at the moment of opening.
            DRAVEVANHelper.ClearChildren(_curGround);
            DRAVEVANHelper.ClearChildren(_nextGround);
            RefreshView();
            succBox.SetActive(false);
            // Continuous mode always starts off when the screen opens.
            ConUpgrade = false;
            _comsumeHint = Module<GameSettingModule>.Instance.WingUpgradeConsumeHint;
            Module<MiracleMgr>.Instance.WingMgr.RegisterEvent(_changeHandler);
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_MIRACLE_WING_UPGRADESC, OnMiracleUpgrade);
        }
        else
        {
            GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_MIRACLE_WING_UPGRADESC, OnMiracleUpgrade);
            Module<MiracleMgr>.Instance.WingMgr.UnregisterEvent(_changeHandler);
            DRAVEVANHelper.ClearChildren(_curGround);
            DRAVEVANHelper.ClearChildren(_nextGround);
            _instance = null;
        }
    }
    private bool ConUpgrade
    {
        // The continuous-upgrade flag lives only in the button label. It reads true exactly while
        // the label shows the stop text, so changing that label anywhere changes the flag.
        get { return buttonDesc.text == Localization.GetString("miracle_wing_btn_stopupgrade"); }
        set
        {
            if (value)
                buttonDesc.text = Localization.GetString("miracle_wing_btn_stopupgrade");
            else
                buttonDesc.text = Localization.GetString("miracle_wing_btn_conupgrade");
        }
    }

    private void RefreshView()
    {
        MiracleWingData wingData = Module<MiracleMgr>.Instance.WingMgr.WingData;
        // Returns before touching any label when there is no current wing or no data for ID + 1,
        // so at the last wing the screen keeps what it showed.
        if (wingData == null)
            return;
        MiracleWingData nextData = Module<CharacterManager>.Instance.GetMiracleWingData((short)(wingData.ID + 1));
        if (nextData == null)
            return;

        // 使用对象人物的翅膀装备模型
        Player player = Module<CharacterManager>.Instance.MasterPlayer();
        if (player != null)
        {
            GameObject temp = player.gameObject.transform.FindChild("Appearance").gameObject;
            // Models are cloned from the player's Appearance only while a ground is empty; later
            // refreshes update only the text.
            if (_curGround.childCount == 0)
            {
                GameObject curChar = NGUITools.AddChild(_curGround.gameObject, temp);
                curChar.SetActive(true);
                DRAVEVANHelper.SetLayer(curChar, _curGround.gameObject.layer);
                DRAVEVANHelper.EnableParticle(curChar, false);
                DRAVEVANHelper.UnlitMaterial(curChar);
                curChar.animation.wrapMode = WrapMode.Loop;
                curChar.animation.Play("stand");
                // 删除影子
                Transform shadow = curChar.transform.Find("Shadow");
                if (shadow != null)
                    Destroy(shadow.gameObject);
            }
            
            if (_nextGround.childCount == 0)
            {
                GameObject nextChar = NGUITools.AddChild(_nextGround.gameObject, temp);
                nextChar.SetActive(true);
                DRAVEVANHelper.SetLayer(nextChar, _nextGround.gameObject.layer);
                DRAVEVANHelper.UnlitMaterial(nextChar);
                nextChar.animation.wrapMode = WrapMode.Loop;
                nextChar.animation.Play("stand");
                // 删除影子
                Transform shadow = nextChar.transform.Find("Shadow");
                if (shadow != null)
                    Destroy(shadow.gameObject);
                // 装备翅膀
                Transform wing = DRAVEVANHelper.GetChildRecursively(nextChar, "v_chibang");
                if (wing != null)
                {
                    DRAVEVANHelper.ClearChildren(wing);
                    Module<CharacterManager>.Instance.CreateMiracleWing(wing, nextData.ID);
                }
                DRAVEVANHelper.EnableParticle(nextChar, false);
            }            
        }

        int nextStar = Module<MiracleMgr>.Instance.WingMgr.CurrentWingStar;
        // Current stats are base plus per-star gain times the star. Example: base 100, gain 5 and
        // star 3 give 115. The next wing shows its base values only.
        curWingDesc.text = string.Format(Localization.GetString("miracle_prop_string2"), 
            wingData.physicalAtkBase + wingData.physicalAtkAdd * nextStar, 
            wingData.physicalDefBase + wingData.physicalDefAdd * nextStar, 
            wingData.magicAtkBase + wingData.magicAtkAdd * nextStar, 
            wingData.magicDefBase + wingData.magicDefAdd * nextStar, 
            wingData.SkillAtkBase + wingData.SkillAtkAdd * nextStar, 
            wingData.SkillDefBase + wingData.SkillDefAdd * nextStar);
        curWingName.text = wingData.miracleName;
        nextWingDesc.text = string.Format(Localization.GetString("miracle_prop_string2"), nextData.physicalAtkBase, nextData.physicalDefBase, nextData.magicAtkBase, nextData.magicDefBase, nextData.SkillAtkBase, nextData.SkillDefBase);
        nextWingName.text = nextData.miracleName;

        ItemData item = Module<PackObjManager>.Instance.GetItemData((short)wingData.upgradeItemId);

        itemDesc.text = string.Format(Localization.GetString("miracle_wing_upgrade_cost"), wingData.upgradeItemNum);
        UpgradeItemSprite.spriteName = PackObjManager.GetItemIcon(item.iconID);
        UITipObject tip = UpgradeItemSprite.GetComponent<UITipObject>();
        if (tip != null)
        {
            tip.Text = item.name;
            tip.Localized = false;
        }        
        // The float cast avoids integer division. Example: merit 30 of maxLucky 120 gives 0.25,
        // shown below as 25.00%.
        luckyBar.sliderValue = (float)Module<MiracleMgr>.Instance.WingMgr.CurrentWingMerit / wingData.maxLucky;

        rationText.text = string.Format("{0:f2}%",luckyBar.sliderValue * 100);

        int seconds = Module<MiracleMgr>.Instance.WingMgr.TimeToResetLucky;
        if (seconds == 0)
        {            
            luckyDesc.text = string.Format(Localization.GetString("miracle_wing_lucky_desc"), item.name, wingData.upgradeResetTime / 3600);
        }        
    }
    private void MiracleChangeHandler(MiracleChangeReason reason)
    {
        // Money changes and finished upgrades refresh the view; PreUpgrade is ignored.
        if (reason == MiracleChangeReason.MoneyChanged)
        {
            RefreshView();
        }
        else if (reason == MiracleChangeReason.PreUpgrade)
        {

        }
        else if (reason == MiracleChangeReason.Upgrade)
        {
            RefreshView();
        }
    }
    private void OnUpgrade()
    {
        MiracleWingData wingData = Module<MiracleMgr>.Instance.WingMgr.WingData;
        if (wingData == null)
            return;

        bool ok = false;

        int itemcount = Module<ItemBag>.Instance.GetItemCountByID(wingData.upgradeItemId);
        // With enough items the request goes out with 2, and the prompt is re-armed for a later
        // shortage. Otherwise gold is checked and the request goes out with 1.
        if (itemcount >= wingData.upgradeItemNum)  //检查道具是否足够
        {
            ok = true;
        }

        // 总结
        if (ok)
        {
            Module<MiracleMgr>.Instance.WingMgr.UpgradeWing(2);
            _comsumeHint = true;
        }
        else
        {
            if (!ok)
            {
                // 道具不足
                ItemData item = Module<PackObjManager>.Instance.GetItemData((short)wingData.upgradeItemId);
                // With the prompt on, OnUpdateByCrystal does the gold check after the box closes.
                if (_comsumeHint)
                {
                    UIMsgCenter.MsgBox(string.Format(Localization.instance.Get("miracle_strengthen_lackitem"), item.name, wingData.upgradeGoldNum), UIMsgBox.ButtonType.YESNO_CHECK,
                        OnUpdateByCrystal, null);                    
                }
                else
                {
                    Player player = Module<CharacterManager>.Instance.MasterPlayer();
                    int goldOwn = (int)player.GetAttribute(CONSTANT.LIFEATT_GOLD);
                    if (goldOwn >= wingData.upgradeGoldNum)
                        Module<MiracleMgr>.Instance.WingMgr.UpgradeWing(1);
                    else
                    {
                        // Lacking gold also stops continuous mode.
                        UIMsgCenter.ShowLackCrystal();
                        ConUpgrade = false;
                    }
                }
            }          
        }
    }
    private void OnConUpgrade()
    {
        // Pressing while continuous mode is on only stops it. Otherwise it turns the mode on and
        // makes the first attempt at once; later attempts follow each server reply.
        bool _isConUpgrade = ConUpgrade;
        if (_isConUpgrade)
        {
            ConUpgrade = false;
        }
        else
        {
            ConUpgrade = true;
            OnUpgrade();
        }
    }
    // 事件通知碎片不足是否购买
    void OnUpdateByCrystal(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ResultID.YES)
        {
            Player player = Module<CharacterManager>.Instance.MasterPlayer();
            int goldOwn = (int)player.GetAttribute(CONSTANT.LIFEATT_GOLD);
            MiracleWingData wingData = Module<MiracleMgr>.Instance.WingMgr.WingData;
            if (wingData != null)
            {
                if (goldOwn >= wingData.upgradeGoldNum)
                    Module<MiracleMgr>.Instance.WingMgr.UpgradeWing(1);
                else
                {
                    UIMsgCenter.ShowLackCrystal();
                    ConUpgrade = false;
                }
                // Ticking the box's check option turns the prompt off for later shortages.
                // Choosing No turns it back on and stops continuous mode, and either choice is
                // saved.
                _comsumeHint = !result.Checked;
            }
        }
        else
        {
            _comsumeHint = true;
            ConUpgrade = false;
        }
        Module<GameSettingModule>.Instance.WingUpgradeConsumeHint = _comsumeHint;
    }
    void OnMiracleUpgrade(ref byte[] data, int msgLen)
    {
        CMD_MIRACLE_WING_UPGRADESC ack = new CMD_MIRACLE_WING_UPGRADESC();
        ack.Decode(ref data, 0, msgLen);
        // Result code 7 shows the success box and ends continuous mode. Any other result while
        // continuous mode is on retries after 0.2 seconds.
        if (ack.m_bResult == 7)
        {
            succBox.SetActive(true);
            ConUpgrade = false;
        }
        else if (ConUpgrade)
        {
            // Invoke finds OnUpgrade by name, so renaming that method silently stops the retries.
            Invoke("OnUpgrade", 0.2f);
        }
    }
}
