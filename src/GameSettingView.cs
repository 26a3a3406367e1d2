/*
 * Backs the game settings panel. On Awake and on each open, InitialSetting copies stored values
 * from the settings module into the checkboxes and sliders. It also hides a set of optional
 * buttons and lays out the wechat, gift code and phone buttons by which ones are active. The
 * quality slider only changes a working level, which is applied and saved when the panel closes.
 * The player count slider saves and applies at once. Logout and role removal share one message box
 * callback, with flags recording which action asked.
 */
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.DungeonModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.MainCityModule;
using Assets.GameLogic.GameModules.MessageModule;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.GameLogic.GameStates;
using UnityEngine;

public class GameSettingView : MonoBehaviour
{
	private const string _officialSite = "http://www.gamepublisher.example/game-detail-id-1010";

	private const string _bbs = "http://bbs.gamepublisher.example/forum.php?gid=78";

	private const string url = "http://chat16.live800.com/live800/chatClient/chatbox.jsp?companyID=YOUR_COMPANY_ID&jid=YOUR_JID&configID=YOUR_CONFIG_ID&lan=zh&chatType=1&accept=1&enterurl";

	public static GameSettingView Instance;

	/// <summary>
	/// 画质滑块
	/// </summary>
	public UISlider videoSlider;

	/// <summary>
	/// 屏幕人数显示
	/// </summary>
	public UISlider personSlider;

	/// <summary>
	/// 画质
	/// </summary>
	public GameObject videoQuality;

	public GameObject playerCount;

	public UILabel videoLabel;

	public UILabel countLabel;

	public UICheckbox SoundEffect;

	public UICheckbox Music;

	public UICheckbox ConsumeHint;

	public UICheckbox PushSet;

	public GameObject BtnPushSet;

	/// <summary>
	/// Working quality level, 0 to 2; can differ from the applied level until the panel closes.
	/// </summary>
	private int _videoValue;

	/// <summary>
	/// Max players shown on screen, 0 to 50, stored under the MaxScenePlayerCount prefs key.
	/// </summary>
	private int _screenPersons;

	private int _effectValue;

	private bool _isOpen;

	private bool _regPhone;

	/// <summary>
	/// _isLogOut and _isRemoveRole tell OnMsgBoxResult which confirmation is pending.
	/// </summary>
	private bool _isLogOut;

	private bool _isRemoveRole;

	private bool _openPhone;

	private bool _openGift;

	private bool _openWechat;

	public GameObject PP;

	public GameObject S91;

	public GameObject DravevanWeb;

	public GameObject BBS;

	public GameObject QQObj;

	public GameObject BtnCode;

	public GameObject BtnInviteCode;

	public GameObject BtnLogout;

	public GameObject BtnWechat;

	public GameObject BtnPhone;

	public GameObject BtnAccount;

	public GameObject BtnFeedBack;

	public GameObject BtnRealReg;

	public GameObject BtnAnti;

	public GameObject BtnRemoveRole;

	public UISprite SettingBG_Top;

	public UISprite SettingBG_Bottom;

	public GameObject ElmeroInfo;

	public UILabel elmero_ver;

	public UILabel elmero_server;

	public UILabel elmero_email;

	public UILabel elmero_thanks;

	public UILabel CusterLabel;

	public UILabel FacebookURL_ov_en;

	public UILabel lable_btnWechat;

	private bool _isShowSprite;

	private void Awake()
	{
		Instance = this;
		// Settings are loaded, then the controls are filled; InitialSetting runs again every time
		// the block opens.
		Module<GameSettingModule>.Instance.LoadFromServer();
		InitialSetting();
	}

	public void OnUIToggle(UIBlock ui)
	{
		GameObject wechatButton = null;
		// If no btn_wechat child exists, wechatButton stays null and is passed to the teaching
		// prompt calls as is.
		Transform wechatTransform = DRAVEVANHelper.GetChildRecursively(gameObject, "btn_wechat");
		if (wechatTransform != null)
		{
			wechatButton = wechatTransform.gameObject;
		}
		TeachingManager teaching = Module<TeachingManager>.Instance;
		if (ui.Opened)
		{
			InitialSetting();
			if (teaching.Prompt == PromptType._weixin)
			{
				teaching.showHorizonPrompt(wechatButton, 0, showMode._bottom, -80, ArrowLocation.noSpecify);
				teaching.setHorizonText(Localization.GetString("teach_click"));
			}
		}
		else
		{
			teaching.closeHorizonPrompt(wechatButton);
			// Quality is only applied and saved on close, and only when the working level differs
			// from Unity's current level.
			if (_videoValue != QualitySettings.GetQualityLevel())
			{
				VideoSettingApply();
			}
		}
	}

	private void InitialSetting()
	{
		GameSettingModule settings = Module<GameSettingModule>.Instance;

		BtnInviteCode.SetActiveRecursively(false);
		ConsumeHint.gameObject.SetActiveRecursively(false);
		BtnPushSet.SetActiveRecursively(false);
		PushSet.gameObject.SetActiveRecursively(false);
		ElmeroInfo.SetActiveRecursively(false);
		BtnRealReg.SetActiveRecursively(false);
		BtnAnti.SetActiveRecursively(false);
		CusterLabel.gameObject.SetActiveRecursively(false);
		FacebookURL_ov_en.gameObject.SetActive(false);

		SoundEffect.isChecked = settings.Effect;
		Music.isChecked = settings.Music;
		ConsumeHint.isChecked = settings.ConsumeHint;
		PushSet.isChecked = settings.PushSet;

		// Values above 2 are clamped and written back. The slider then maps levels 0, 1, 2 to 0,
		// 0.5, 1, and QualitySettings.names is indexed with at most 2.
		_videoValue = settings.VideoValue;
		if (_videoValue > 2)
		{
			_videoValue = 2;
			settings.VideoValue = _videoValue;
		}
		videoSlider.sliderValue = _videoValue / 2f;
		videoLabel.text = Localization.GetString(QualitySettings.names[_videoValue]);
		QualitySettings.SetQualityLevel(_videoValue);

		// -1 means no saved count, so the default follows quality: 0, 30 or 50 for levels 0, 1, 2.
		// Any other negative becomes 20. Example: no save at level 1 gives 30, and the slider is
		// set to 30/50 = 0.6.
		_screenPersons = PlayerPrefs.GetInt("MaxScenePlayerCount", -1);
		if (_screenPersons == -1)
		{
			if (_videoValue == 0)
			{
				_screenPersons = 0;
			}
			else if (_videoValue == 1)
			{
				_screenPersons = 30;
			}
			else if (_videoValue == 2)
			{
				_screenPersons = 50;
			}
		}
		if (_screenPersons < 0)
		{
			_screenPersons = 20;
		}
		personSlider.sliderValue = _screenPersons / 50f;
		countLabel.text = _screenPersons.ToString();

		_regPhone = settings.RegPhone;

		UILabel bbsLabel = BBS.GetComponentInChildren<UILabel>();
		if (bbsLabel != null)
		{
			bbsLabel.text = Localization.GetString("bbs_apple");
		}

		BtnAccount.SetActiveRecursively(false);
		BtnPhone.SetActiveRecursively(false);
		BtnFeedBack.SetActiveRecursively(false);
		_openPhone = false;

		// OpenFunction[0] switches the gift code button and [1] the wechat button. TranPosition
		// reads the buttons' active flags, so these must be set first.
		bool giftOpen = settings.OpenFunction[0] != 0;
		bool wechatOpen = settings.OpenFunction[1] != 0;
		BtnWechat.SetActiveRecursively(wechatOpen);
		BtnCode.SetActiveRecursively(giftOpen);
		TranPosition();

		PP.SetActiveRecursively(false);
		S91.SetActiveRecursively(false);
		DravevanWeb.SetActiveRecursively(true);
		BtnFeedBack.SetActiveRecursively(false);
		BtnWechat.transform.localPosition = new Vector3(0f, 80f, 0f);
		TranPosition();
	}

	void OnWeiXinUrl()
	{
	}

	/// <summary>
	/// Reads the active flags of the three buttons. One active button is centred at (0, 80). Two
	/// sit at x -120 and 120 on y -30. With all three, phone and gift code go below and wechat is
	/// centred above. With none active, nothing moves.
	/// </summary>
	private void TranPosition()
	{
		_openGift = BtnCode.active;
		_openWechat = BtnWechat.active;
		_openPhone = BtnPhone.active;
		if (_openWechat && _openGift && _openPhone)
		{
			BtnPhone.transform.localPosition = new Vector3(-120f, -30f, 0f);
			BtnCode.transform.localPosition = new Vector3(120f, -30f, 0f);
			BtnWechat.transform.localPosition = new Vector3(0f, 80f, 0f);
		}
		else if (_openWechat && _openGift && !_openPhone)
		{
			BtnCode.transform.localPosition = new Vector3(120f, -30f, 0f);
			BtnWechat.transform.localPosition = new Vector3(-120f, -30f, 0f);
		}
		else if (_openWechat && !_openGift && _openPhone)
		{
			BtnPhone.transform.localPosition = new Vector3(-120f, -30f, 0f);
			BtnWechat.transform.localPosition = new Vector3(120f, -30f, 0f);
		}
		else if (_openWechat && !_openGift && !_openPhone)
		{
			BtnWechat.transform.localPosition = new Vector3(0f, 80f, 0f);
		}
		else if (!_openWechat && _openGift && _openPhone)
		{
			BtnPhone.transform.localPosition = new Vector3(-120f, -30f, 0f);
			BtnCode.transform.localPosition = new Vector3(120f, -30f, 0f);
		}
		else if (!_openWechat && !_openGift && _openPhone)
		{
			BtnPhone.transform.localPosition = new Vector3(0f, 80f, 0f);
		}
		else if (!_openWechat && _openGift && !_openPhone)
		{
			BtnCode.transform.localPosition = new Vector3(0f, 80f, 0f);
		}
	}

	public bool Opened()
	{
		UIBlock block = GetComponent<UIBlock>();
		return block.Opened;
	}

	/// <summary>
	/// Slider 0..1 times 2, truncated: 0.5 gives 1, and only a full slider gives 2. The label
	/// updates now, but the level is applied in VideoSettingApply.
	/// </summary>
	void VideoQualitySetting()
	{
		_videoValue = (int)(videoSlider.sliderValue * 2f);
		videoLabel.text = Localization.GetString(QualitySettings.names[_videoValue]);
	}

	/// <summary>
	/// Stores the level, saves prefs and fires the module's change event before setting Unity's
	/// quality level.
	/// </summary>
	void VideoSettingApply()
	{
		GameSettingModule settings = Module<GameSettingModule>.Instance;
		settings.VideoValue = _videoValue;
		settings.SaveToPrefs();
		settings.FireChangeEffectHandlerEvent(_videoValue);
		QualitySettings.SetQualityLevel(_videoValue);
	}

	/// <summary>
	/// Slider times 50, truncated, so 0.6 gives 30. The count is saved at once and pushed to the
	/// main city player manager if that module exists, otherwise to the dungeon state.
	/// </summary>
	void PersonCountSetting()
	{
		_screenPersons = (int)(personSlider.sliderValue * 50f);
		countLabel.text = _screenPersons.ToString();
		PlayerPrefs.SetInt("MaxScenePlayerCount", _screenPersons);
		PlayerPrefs.Save();
		if (Module<MainCityModule>.Instance != null)
		{
			Module<MainCityModule>.Instance.PlayerMgr.MaxShowPlayerCount = _screenPersons;
		}
		else if (Module<DungeonModule>.Instance != null)
		{
			Module<DungeonModule>.Instance.State.AdjustVisiblePlayer(_screenPersons);
		}
	}

	void OpenWeb()
	{
	}

	void Open91()
	{
	}

	void OpenPP()
	{
	}

	void OpenBBS()
	{
		Application.OpenURL("http://forums.gamepublisher.example/index.php?gid=113");
	}

	/// <summary>
	/// Each checkbox handler writes its value into the settings module and saves to prefs straight
	/// away.
	/// </summary>
	void OnSoundEffect()
	{
		Module<GameSettingModule>.Instance.Effect = SoundEffect.isChecked;
		Module<GameSettingModule>.Instance.SaveToPrefs();
	}

	void OnMusic()
	{
		Module<GameSettingModule>.Instance.Music = Music.isChecked;
		Module<GameSettingModule>.Instance.SaveToPrefs();
	}

	void OnConsumeHint()
	{
		Module<GameSettingModule>.Instance.ConsumeHint = ConsumeHint.isChecked;
		Module<GameSettingModule>.Instance.SaveToPrefs();
	}

	void OnBindPhone()
	{
		MainUI.Instance.ToggleUIBlock("RegPhone");
	}

	/// <summary>
	/// The box reports to this GameObject; the flag marks logout as the pending action for
	/// OnMsgBoxResult.
	/// </summary>
	void OnLogOut()
	{
		UIMsgCenter.MsgBox(Localization.GetString("setting_logouthint"), UIMsgBox.ButtonType.YESNO, gameObject, null, null, null, null);
		_isLogOut = true;
	}

	void OnExitGame()
	{
		UIMsgCenter.MsgBox(Localization.GetString("setting_exithint"), UIMsgBox.ButtonType.YESNO, OnGameExit);
	}

	private void OnGameExit(UIMsgBox.Result result)
	{
		// Any result except NO logs out.
		if (result.ResultID != UIMsgBox.ResultID.NO)
		{
			Module<GameOnlineManager>.Instance.LogoutServer();
		}
	}

	void OnRealReg()
	{
		QH360Interface.QH360RealNameRegister();
	}

	void OnAnti()
	{
		QH360Interface.QH360AntiAddictionQuery();
	}

	void OnRemoveRole()
	{
		Player master = Module<CharacterManager>.Instance.MasterPlayer();
		if (master != null)
		{
			// Removal is refused with a warning while the gang ID is positive. Otherwise a
			// confirmation is shown and _isLogOut is cleared, so OnMsgBoxResult deletes the role
			// instead of logging out.
			int gangId = (int)master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
			if (gangId > 0)
			{
				UIMsgCenter.Warning(Localization.GetString("armygroup_removerole"));
			}
			else
			{
				UIMsgCenter.MsgBox(Localization.GetString("setting_removerolehint"), UIMsgBox.ButtonType.YESNO, gameObject, null, null, null, null);
				_isRemoveRole = true;
				_isLogOut = false;
			}
		}
	}

	void OnGiftCode()
	{
		MainUI.Instance.ToggleUIBlock("GiftCode");
	}

	void OnInviteCode()
	{
		MainUI.Instance.ToggleUIBlock("InviteCode");
	}

	void OnWeChat()
	{
		Application.OpenURL("http://www.facebook.com/examplegamepage");
	}

	public void OnMsgBoxResult(UIMsgBox.Result result)
	{
		// Only YES acts. Logout is checked before role removal, and each flag is cleared once
		// handled; after NO the flags stay set.
		if (result.ResultID == UIMsgBox.ResultID.YES)
		{
			if (_isLogOut)
			{
				Module<GameOnlineManager>.Instance.LogoutServer();
				_isLogOut = false;
			}
			else if (_isRemoveRole)
			{
				Module<GameSettingModule>.Instance.DelRole();
				_isRemoveRole = false;
			}
		}
	}

	public void HintTips(string tips)
	{
		NotifyInfo info = new NotifyInfo();
		info.type = NotifyType._string;
		info.notifyString = tips;
		Module<MessageModule>.Instance.MessageMgr.addNotifyString(info);
	}

	void FeedBack()
	{
		Application.OpenURL(url);
	}

	/// <summary>
	/// Flags the login state to show account login, loads the login scene, then resets the state
	/// stack to GameBaseState alone.
	/// </summary>
	public void onBindAccount()
	{
		LoginState.bShowAccountLogin = true;
		SceneManager.Instance.LoadLevelScene("login", false);
		StateManager.Instance.PopAllState();
		StateManager.Instance.PushState("GameBaseState");
	}

	public void onPushSet()
	{
		// Manual hiding is set on the shared box before the push prompt is shown; OnSwitchAcc
		// receives the result.
		UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
		UIMsgBox.ButtonType buttons = UIMsgBox.ButtonType.YESNO;
		UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("elmero_pushset_title"), buttons, new UIMsgBox.OnMsgBoxResult(OnSwitchAcc), null, Localization.GetString("elmero_yes"), Localization.GetString("elmero_close"), string.Empty);
	}

	private void OnSwitchAcc(UIMsgBox.Result result)
	{
		// NO turns push notifications on and any other result turns them off. The value is stored,
		// passed to the Android notification switch and saved.
		if (result.ResultID == UIMsgBox.ResultID.NO)
		{
			PushSet.isChecked = true;
		}
		else
		{
			PushSet.isChecked = false;
		}
		Module<GameSettingModule>.Instance.PushSet = PushSet.isChecked;
		BootScript.OpenAndroidNotification(PushSet.isChecked);
		Module<GameSettingModule>.Instance.SaveToPrefs();
	}

	private void InitQQObj()
	{
		// The QQ object is shown only when OpenFunction[5] equals 1.
		bool open = Module<GameSettingModule>.Instance.OpenFunction[5] == 1;
		QQObj.SetActive(open);
	}
}
