/*
 * Shows a pet upgrade screen. Two cameras render the current and next-level pet models into
 * textures, and labels show both levels' stats, the item cost and a lucky bar. OnUIToggle
 * subscribes to level changes and upgrade replies when the screen opens and unsubscribes when it
 * closes, with OnDestroy as a fallback. The main button sets a continue flag and calls OnUpgrade,
 * which pays with items or gold. Each non-success reply that arrives while the flag is set
 * schedules another attempt 0.2 seconds later.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic;
using Assets.GameLogic.GameModules.MiracleModule;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.Data;
using Assets.Core.Network;
using Assets.GameLogic.GameModules.GameSettingModule;

public class PetUpgradeView : MonoBehaviour 
{
	public UILabel			curWingName;
	public UILabel			nextWingName;
	public UILabel			itemDesc;
	public UILabel			buttonDesc;
	public UILabel			luckyDesc;
	public UISlider			luckyBar;
	public Transform 		curChar;
	public Transform 		nextChar;
	public GameObject       succBox;
	public UILabel          rationText;
	public UILabel 			lab_title;
	public UISprite 		UpgradeItemSprite;
	public UILabel[]		nowdesc;
	public UILabel[]		nextdesc;
	
	public static PetUpgradeView _instance;
	
	private MiracleMgr.MiracleChange _changeHandler;
	private bool _comsumeHint;
	
	private float _lastRefresh;
	private Camera		_curCam;
	private Camera		_nextCam;
	private Transform	_curGround;
	private Transform	_nextGround;
	private UITexture	_curTex;
	private UITexture	_nextTex;
	
	void Awake()
	{
		// 下面记录的玩家的宠物
		_curCam = curChar.GetComponentInChildren<Camera>();
		_curGround = curChar.Find("Ground");
		_curTex = curChar.GetComponentInChildren<UITexture>();
		RenderTexture texture;
		// Each preview gets its own 450x600 render texture. The camera aspect of 0.75 equals
		// 450/600, so the model is not stretched. OnDestroy destroys both textures.
		texture = new RenderTexture(450, 600, 24);
		texture.name = "CharTex1";
		texture.Create();
		_curCam.targetTexture = texture;
		_curCam.aspect = 0.75f;
		_curTex.mainTexture = texture; 
		// 下面记录升级后的宠物
		_nextCam = nextChar.GetComponentInChildren<Camera>();
		_nextGround = nextChar.Find("Ground");
		_nextTex = nextChar.GetComponentInChildren<UITexture>();
		texture = new RenderTexture(450, 600, 24);
		texture.name = "CharTex2";
		texture.Create();
		_nextCam.targetTexture = texture;
		_nextCam.aspect = 0.75f;
		_nextTex.mainTexture = texture;
	}
	
	void Start () 
	{
		// 响应等级变化的事件
		_changeHandler = new MiracleMgr.MiracleChange(MiracleChangeHandler);
		// 缩小描述
		curWingName.transform.localScale = new Vector3(14,14,1);
		nextWingName.transform.localScale = new Vector3(14,14,1);
	}
	
	/// <summary>
	/// Covers destruction while the screen is still open. Each step is guarded, so it still runs
	/// when the module or connection is absent.
	/// </summary>
	void OnDestroy()
	{
		// 不再响应等级变化
		if ( _changeHandler != null && Module<MiracleMgr>.Instance != null )
			Module<MiracleMgr>.Instance.PetMgr.UnregisterEvent(_changeHandler);
		// 不再响应升级结果
		if ( GameOnlineManager.MainConnection != null )
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_MIRACLE_WING_UPGRADESC, OnMiracleUpgrade);
		// 销毁渲染贴图
		if ( _curCam.targetTexture != null )
			Destroy(_curCam.targetTexture);
		// 销毁渲染贴图
		if ( _nextCam.targetTexture != null )
			Destroy(_nextCam.targetTexture);
	}
	
	public void Update()
	{
		// 距离上次刷新的时间
		float time = Time.realtimeSinceStartup;
		// Runs every frame. While the reset countdown is nonzero, it overwrites the lucky
		// description with the remaining time. RefreshView writes the plain description only when
		// the countdown is zero.
		int resetTime = Module<MiracleMgr>.Instance.PetMgr.TimeToResetLucky;
		if ( resetTime != 0 ) 
		{
			// 计算时间
			string str = DRAVEVANHelper.DayTime2String2(resetTime);
			// 更新描述
			luckyDesc.text = string.Format(Localization.GetString("miracle_wing_lucky_reset"), str);
		}	
	}
	
	void OnUIToggle(UIBlock ui)
	{
		// Opening clears both grounds so that RefreshView builds fresh models. It also resets the
		// continue flag and reloads the saved confirmation choice before subscribing. Closing
		// removes the same subscriptions.
		if (ui.Opened)
		{
			_instance = this;
			// 清除角色
			DRAVEVANHelper.ClearChildren(_curGround);
			DRAVEVANHelper.ClearChildren(_nextGround);
			// 刷新界面
			RefreshView();
			// 不要显示成功标志
			succBox.SetActive(false);
			// 不要继续升级
			ConUpgrade = false;
			// 界面打开前的确认设置
			_comsumeHint = Module<GameSettingModule>.Instance.PetUpgradeConsumeHint;
			// 响应等级变化的事件
			Module<MiracleMgr>.Instance.PetMgr.RegisterEvent(_changeHandler);
			// 响应升级结果
			GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_MIRACLE_WING_UPGRADESC, OnMiracleUpgrade);
			
		}
		else
		{
			// 不再响应升级结果
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_MIRACLE_WING_UPGRADESC, OnMiracleUpgrade);
			// 不再响应等级变化的事件
			Module<MiracleMgr>.Instance.PetMgr.UnregisterEvent(_changeHandler);
			// 清除角色
			DRAVEVANHelper.ClearChildren(_curGround);
			DRAVEVANHelper.ClearChildren(_nextGround);
			// 销毁引用
			_instance=null;
		}
	}
	
	// 是否继续升级
	private bool ConUpgrade
	{
		get
		{
			// The continue flag has no field of its own. It is true only while the button label
			// holds the stop-upgrade text, so the getter and setter must use the same localization
			// keys.
			return buttonDesc.text == Localization.GetString("miracle_wing_btn_stopupgrade");
		}
		set
		{
			if ( value == true )
				buttonDesc.text = Localization.GetString("miracle_wing_btn_stopupgrade");
			else 
				buttonDesc.text = Localization.GetString("miracle_wing_btn_conupgrade");
		}
	}	
	
	// 刷新界面
	private void RefreshView()
	{	
		// 保存宠物管理器引用
		MiraclePetMgr mgr = Module<MiracleMgr>.Instance.PetMgr;
		// 当前宠物的数据
		MiraclePetData petData = mgr.PetData;
		// 下一级宠物的数据
		MiraclePetData nextPetData = petData == null ? null : mgr.GetMiraclePetData((short)(petData.ID + 1));
		// 判断参数是否合理
		if ( petData == null || nextPetData == null )
			return;	
		// Reached only when both the current pet and the entry with the next ID exist. At the top
		// level the screen keeps its previous content.
		lab_title.text = Localization.GetString("miracle_pet_title");
		// 显示当前宠物和下一级的宠物
		Player palyer = Module<CharacterManager>.Instance.MasterPlayer();
		if (palyer != null)
		{
			// Models are built only into an empty ground, so later refreshes keep the existing
			// models. Each opening clears the grounds, so each opening rebuilds them.
			if (_curGround.childCount == 0)
			{
				string path = mgr.GetAppearancePath(petData.ID);
				GameObject go = Module<CharacterManager>.Instance.CreatePureAppearance(_curGround, path, false, 0);
				// 关闭粒子效果
				DRAVEVANHelper.EnableParticle(go, false);
				DRAVEVANHelper.UnlitMaterial(go);
				go.animation.wrapMode = WrapMode.Loop;
				go.animation.Play("ready");
				Transform trn = go.transform.Find("Shadow");
				if (trn != null) 
				{
					GameObject.Destroy(trn.gameObject);
				}
			}
			if (_nextGround.childCount == 0)
			{
				string path = mgr.GetAppearancePath(nextPetData.ID);
				GameObject go = Module<CharacterManager>.Instance.CreatePureAppearance(_nextGround, path, false, 0);
				// 关闭粒子效果
				DRAVEVANHelper.EnableParticle(go, false);
				DRAVEVANHelper.UnlitMaterial(go);
				go.animation.wrapMode = WrapMode.Loop;
				go.animation.Play("ready");
				Transform trn = go.transform.Find("Shadow");
				if (trn != null) 
				{
					GameObject.Destroy(trn.gameObject);
				}
			}
		}
		// 得到宠物的星级
		int star = Module<MiracleMgr>.Instance.PetMgr.CurrentPetStar;
		// Current stats add a per-star bonus to the base, and all stats except life are divided by
		// 10. For example, criBase 300, criAdd 20 and star 3 give (300+60)/10 = 36.
		nowdesc[0].text = Localization.GetString("role_lifeval")+"+[00ff00]"+(petData.lifeBase+petData.lifeAdd*star).ToString()+"[-]";
		nowdesc[1].text = Localization.GetString("role_criHitLev")+"+[00ff00]"+((petData.criBase+petData.criAdd*star)/10).ToString()+"[-]";
		nowdesc[2].text = Localization.GetString("role_antiCriHitLv")+"+[00ff00]"+((petData.antiCriBase+petData.antiCriAdd*star)/10).ToString()+"[-]";
		nowdesc[3].text = Localization.GetString("role_missLv")+"+[00ff00]"+((petData.missBase+petData.missAdd*star)/10).ToString()+"[-]";
		nowdesc[4].text = Localization.GetString("role_accuateLv")+"+[00ff00]"+((petData.accuateBase+petData.accuateAdd*star)/10).ToString()+"[-]";
		nowdesc[5].text = Localization.GetString("role_antiBlockLv")+"+[00ff00]"+((petData.antiBlockBase+petData.antiBlockAdd*star)/10).ToString()+"[-]";
		nowdesc[6].text = Localization.GetString("role_blockLv")+"+[00ff00]"+((petData.blockBase+petData.blockAdd*star)/10).ToString()+"[-]";
		curWingName.text = petData.miracleName;
		

		// The next level shows only base values, with no star bonus.
		nextdesc[0].text = Localization.GetString("role_lifeval")+"+[00ff00]"+nextPetData.lifeBase.ToString()+"[-]";
		nextdesc[1].text = Localization.GetString("role_criHitLev")+"+[00ff00]"+(nextPetData.criBase/10).ToString()+"[-]";
		nextdesc[2].text = Localization.GetString("role_antiCriHitLv")+"+[00ff00]"+(nextPetData.antiCriBase/10).ToString()+"[-]";
		nextdesc[3].text = Localization.GetString("role_missLv")+"+[00ff00]"+(nextPetData.missBase/10).ToString()+"[-]";
		nextdesc[4].text = Localization.GetString("role_accuateLv")+"+[00ff00]"+(nextPetData.accuateBase/10).ToString()+"[-]";
		nextdesc[5].text = Localization.GetString("role_antiBlockLv")+"+[00ff00]"+(nextPetData.antiBlockBase/10).ToString()+"[-]";
		nextdesc[6].text = Localization.GetString("role_blockLv")+"+[00ff00]"+(nextPetData.blockBase/10).ToString()+"[-]";
		nextWingName.text = nextPetData.miracleName;
		

		// 获得所需物品数据
		ItemData itemData = Module<PackObjManager>.Instance.GetItemData((short)petData.upgradeItemId);
		// 升级消耗描述
		itemDesc.text = string.Format(Localization.GetString("miracle_wing_upgrade_cost"), petData.upgradeItemNum);
		// itemData is used without a null check, so the upgrade item ID must exist in the item
		// data.
		UpgradeItemSprite.spriteName = PackObjManager.GetItemIcon(itemData.iconID);
		UITipObject tip = UpgradeItemSprite.GetComponent<UITipObject>();
		if(tip != null)
		{
			tip.Text = itemData.name;
			tip.Localized = false;
		}

		// 幸运值
		luckyBar.sliderValue = (float)(Module<MiracleMgr>.Instance.PetMgr.CurrentPetMerit) / (float)petData.maxLucky;
		// The bar fill is merit divided by maxLucky. For example, 30 of 120 gives 0.25, which is
		// shown as 25.00%.
		rationText.text=string.Format("{0:f2}%",luckyBar.sliderValue*100);
		int resetTime = Module<MiracleMgr>.Instance.PetMgr.TimeToResetLucky;
		if ( resetTime == 0 )
		{
			luckyDesc.text = string.Format(Localization.GetString("miracle_wing_lucky_desc"),
				itemData.name, petData.upgradeResetTime / 3600);	
		}
	}
	
	// 响应等级变化的函数
	private void MiracleChangeHandler(MiracleChangeReason reason)
	{	
		// 升级
		if ( reason == MiracleChangeReason.Level )
		{
			// 刷新界面
			RefreshView();
		}
		// 升级前收到的为幸运值变化
		else if ( reason == MiracleChangeReason.PreUpgrade )
		{
			
		}
		// 升级后收到的为升级成功
		else if ( reason == MiracleChangeReason.Upgrade )
		{
			// A Level or an Upgrade reason redraws the screen, and PreUpgrade does nothing.
			RefreshView();	
		}
	}
	
	// 升级的函数
	private void OnUpgrade()
	{
		// 宠物数据
		MiraclePetData data = Module<MiracleMgr>.Instance.PetMgr.PetData;
		// Items are used when the bag holds enough of them. Otherwise gold is spent, with a
		// question first while _comsumeHint is true. Paying with items turns the question back on
		// for the next gold payment.
		if (data == null)
			return;
		// 判断物品数量是否够
		int heldCount = Module<ItemBag>.Instance.GetItemCountByID(data.upgradeItemId);
		if (heldCount >= data.upgradeItemNum)
		{
			// 如果数量够，则发起升级请求
			Module<MiracleMgr>.Instance.PetMgr.UpgradePet(2);
			// 下次需要消耗水晶确认
			_comsumeHint = true;
		}
		// 不够的话：
		else
		{
			// 获得物品数据
			ItemData itemData = Module<PackObjManager>.Instance.GetItemData((short)data.upgradeItemId);
			// 询问是否使用水晶
			if ( _comsumeHint == true )
			{
				// The answer goes to OnUpdateByCrystal, which decides whether the loop goes on.
				UIMsgCenter.MsgBox(string.Format(Localization.instance.Get("miracle_strengthen_lackitem"), 
					itemData.name, data.upgradeGoldNum), 
					UIMsgBox.ButtonType.YESNO_CHECK, OnUpdateByCrystal);
			}
			// 直接消耗水晶不再询问，判断水晶是否够，够的话则直接升级
			else
			{
				Player player = Module<CharacterManager>.Instance.MasterPlayer();
				// Gold is read from the master player's attributes. A shortfall shows the
				// lack-of-crystal message and clears the continue flag, which ends the loop.
				int gold = (int)player.GetAttribute(CProto.CONSTANT.LIFEATT_GOLD);
				if (gold >= data.upgradeGoldNum)
				{
					// 升级
					Module<MiracleMgr>.Instance.PetMgr.UpgradePet(1);
				}
				// 否则就提示钻石不足并停止升级
				else
				{
					UIMsgCenter.ShowLackCrystal();	
					ConUpgrade = false;
				}
			}
		}
	}
	
	// 继续升级，主按钮响应函数
	private void OnConUpgrade()
	{
		// 保存当前是否继续升级
		bool pre = ConUpgrade;
		// 如果处于继续升级，则停止升级
		if (pre == true)
		{
			// Pressing while looping only clears the flag, so the next failed reply schedules no
			// retry. Starting sets the flag before sending the first request.
			ConUpgrade = false;
		}
		// 否则开始升级
		else
		{
			ConUpgrade = true;
			OnUpgrade();
		}
	}
	
	// 用水晶来升级确认函数
	// result表示确认结果
	private void OnUpdateByCrystal(UIMsgBox.Result result)
	{
		// 是
		if ( result.ResultID == UIMsgBox.ResultID.OK )
		{
			// 看看水晶是否够
			Player player = Module<CharacterManager>.Instance.MasterPlayer();
			// On OK, gold is checked again at answer time. Ticking the check box sets _comsumeHint
			// to false, which skips the question next time. Any other answer keeps the question on
			// and stops the loop. The final choice is saved to the game settings.
			int gold = (int)player.GetAttribute(CProto.CONSTANT.LIFEATT_GOLD);
			MiraclePetData data = Module<MiracleMgr>.Instance.PetMgr.PetData;
			if ( data != null )
			{
				// 够的话就升级
				if (gold >= data.upgradeGoldNum)
				{
					// 升级
					Module<MiracleMgr>.Instance.PetMgr.UpgradePet(1);
				}
				// 否则就提示钻石不足并停止升级
				else
				{
					UIMsgCenter.ShowLackCrystal();	
					ConUpgrade = false;
				}
				// 不用再进行消耗钻石的询问
				_comsumeHint = !result.Checked;
			}
		}
		// 否
		else
		{
			// 要求下次继续消耗询问
			_comsumeHint = true;
			// 设置不再继续升级
			ConUpgrade = false;
		}
		// 记录宠物升级的设置
		Module<GameSettingModule>.Instance.PetUpgradeConsumeHint = _comsumeHint;
	}
	
	// 翅膀升级结果返回
	private void OnMiracleUpgrade(ref byte[] data, int msgLen)
	{
		// 解包
		CProto.CMD_MIRACLE_WING_UPGRADESC ss = new CProto.CMD_MIRACLE_WING_UPGRADESC();
		// The reply is decoded from offset 0. A result of 7 shows the success box and ends the
		// loop, and any other value retries while the flag is still set.
		ss.Decode(ref data, 0, msgLen);
		// 成功
		if (ss.m_bResult == 7)
		{
			// 显示结果
			succBox.SetActive(true);
			// 不再继续升级
			ConUpgrade = false;
		}
		// 失败
		else
		{	
			// 判断是否要继续升级，要继续的话则延迟一段时间，继续发起升级请求
			if (ConUpgrade == true)
			{
				// Invoke finds the method by its name string, so renaming OnUpgrade stops the
				// retry. The 0.2 second delay spaces out repeated requests.
				Invoke("OnUpgrade", 0.2f);
			}
		}
	}
}
