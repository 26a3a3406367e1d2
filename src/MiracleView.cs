/*
 * Drives a two-page upgrade panel, one page for the wing and one for the pet, in a Unity UI. When
 * OnUIToggle sees the block open, it clears the preview ground and rebuilds the current page. It
 * also registers change handlers with MiracleMgr's WingMgr and PetMgr, which call back into
 * RefreshView or RefreshPetView after a change. Each refresh swaps the widget layout, clones the
 * player's or pet's Appearance object under ground, writes the stat text, costs and star row, and
 * picks the strengthen, upgrade or level-limit controls. AppearanceCame renders into a
 * RenderTexture shown on AppearanceUI. The strengthen handlers check copper, items or gold and ask
 * the manager to strengthen, and the consume-hint flag is saved separately for each page in
 * GameSettingModule.
 */
using System;
using UnityEngine;
using CProto;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.MiracleModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TeachingModule;

public class MiracleView : MonoBehaviour
{
	public Transform ground;
	/// <summary>
	/// The array length is the star cap: ResetStar shows the first N entries, and a star count
	/// equal to stars.Length switches a page from strengthening to the upgrade or level-limit
	/// state.
	/// </summary>
	public Transform[] stars;

	public GameObject ParentProp;
	public GameObject curProp;
	public GameObject nextProp;

	public GameObject normalStrengthen;
	public GameObject AdvStrengthen;
    public GameObject upgradeButton;
    public GameObject levelLabel;
	public UILabel propCur;
	public UILabel propAfter;
	public UILabel coinNum;
	public UILabel itemDesc;
	public UILabel NowName;

    public UILabel normalStrengthBtnLabel;
    public UILabel advStrengthBtnLabel;

    public UILabel gradeDesc;
    public UILabel WingLbabelAttribute;

    // pet
    public GameObject PageTabs;
    public PetReNameBox petrenamebox;
    public GameObject petrenamebtn;
    public UILabel PropDesc;
    public UILabel WingPropDesc;
    public UITexture petbg;
    public UILabel petname;
    public UISlicedSprite petnamebg;
    public UISlicedSprite petfenzhubox;
    public UISlicedSprite miracle_input_bg;
    public UISlicedSprite miracle_frame;

    public UISprite StrengthenItemSprite;

    public GameObject petrenamebuy;
    public UILabel petrenamebuylabel;

    public UITexture AppearanceUI;
    public Camera AppearanceCame;

    /// <summary>
    /// Created once in Start, shared by AppearanceCame as its target and AppearanceUI as its
    /// texture, and released in OnDestroy.
    /// </summary>
    private RenderTexture _renderTexture = null;

	/// <summary>
	/// Cached clones under ground, so tab switches only toggle them; whenever ground is cleared
	/// these are nulled so the next refresh clones again.
	/// </summary>
	private GameObject _playerAppearance = null;
	private GameObject _petAppearance = null;
	
	/// <summary>
	/// Points at this view only while the UI block is open; OnUIToggle clears it on close.
	/// </summary>
	public static MiracleView instance = null;
	/// <summary>
	/// Kept as fields so the same delegate objects passed to RegisterEvent in OnUIToggle are the
	/// ones later passed to UnregisterEvent.
	/// </summary>
	private MiracleMgr.MiracleChange _wingChangeHandler;
	private MiracleMgr.MiracleChange _petChangeHandler;

	/// <summary>
	/// When true, lacking the strengthen item opens a confirm box before gold is spent; it is
	/// reloaded from the current page's setting on open and on tab switch, and written back by the
	/// crystal callbacks.
	/// </summary>
	private bool _comsumeHint = false;
    /// <summary>
    /// Selects which manager, refresh method and settings flag the shared buttons act on.
    /// </summary>
    private MiraclePageType _curPageType;

	void Start ()
	{
		_wingChangeHandler = new MiracleMgr.MiracleChange(MiracleWingChangeHandler);
        _petChangeHandler = new MiracleMgr.MiracleChange(MiraclePetChangeHandler);

        if (_renderTexture == null)
        {
            // 400x520 target; the aspect below is 400/520 ≈ 0.77, matching the texture so the
            // preview is not stretched.
            _renderTexture = new RenderTexture(400, 520, 1);
            _renderTexture.Create();

            AppearanceCame.targetTexture = _renderTexture;
            AppearanceUI.mainTexture = _renderTexture;
            AppearanceCame.aspect = ((float)_renderTexture.width / _renderTexture.height);
        }

        // Sets fixed scales on these labels once at start; nothing else in this class changes
        // them.
        normalStrengthBtnLabel.transform.localScale = new Vector3(18f,18f,1f);
        advStrengthBtnLabel.transform.localScale = new Vector3(18f,18f,1f);
        WingLbabelAttribute.transform.localScale = new Vector3(22f,22f,1f);
        NowName.transform.localScale = new Vector3(20f,20f,1f);
	}
	
	void OnDestroy()
	{
		// Checks the module instance too, so teardown does not fail if MiracleMgr is already gone.
		if (_wingChangeHandler != null && Module<MiracleMgr>.Instance != null)
		{
			Module<MiracleMgr>.Instance.WingMgr.UnregisterEvent(_wingChangeHandler);
		}

        if (_petChangeHandler != null && Module<MiracleMgr>.Instance != null)
        {
            Module<MiracleMgr>.Instance.PetMgr.UnregisterEvent(_petChangeHandler);
        }

        if (_renderTexture != null)
        {
            _renderTexture.Release();
        }
	}

    /// <summary>
    /// Pet tab handler: if the pet-tab teaching prompt is active, it advances the prompt and closes
    /// the arrow on the Miraclepet tab before switching pages.
    /// </summary>
    private void OnPetPage(GameObject Petsender)
    {
        TeachingManager _mg = Module<TeachingManager>.Instance;
        if (_mg.Prompt == PromptType._miraclepet)
        {
            _mg.UpdatePrompt();
            _mg.closeHorizonPrompt(PageTabs.transform.Find("Miraclepet").gameObject);            
        }

        _curPageType = MiraclePageType.Pet;
        // Each page has its own consume-hint setting, so switching tabs must reload the flag
        // before any strengthen button uses it.
        _comsumeHint = Module<GameSettingModule>.Instance.PetStrengthenConsumeHint;
        RefreshPetView();
        TabsSpriteComponents(Petsender);
    }
	
	private void Onwing(GameObject Wingsender)
	{
        _curPageType = MiraclePageType.Wing;
        _comsumeHint = Module<GameSettingModule>.Instance.WingStrengthenConsumeHint;
        RefreshView();
        TabsSpriteComponents(Wingsender);
	}

    /// <summary>
    /// Resets every UISprite under PageTabs to the normal tab sprite, then highlights the first
    /// UISprite found under the clicked tab; the sender is expected to sit inside PageTabs.
    /// </summary>
    private void TabsSpriteComponents(GameObject sender)
    {
        UISprite[] _alls = PageTabs.GetComponentsInChildren<UISprite>();
        foreach (UISprite item in _alls)
        {
            item.spriteName = "miracle_tag_button";
        }

        UISprite _thissprite = sender.GetComponentInChildren<UISprite>();
        _thissprite.spriteName = "miracle_tag_button_hl";
    }

    /// <summary>
    /// The handler is named by string ("OnBoxOK") together with this GameObject, so renaming
    /// OnBoxOK needs this string changed too.
    /// </summary>
    private void OnReNamebtn()
    {
        string gftips = Localization.GetString("miracle_pet_rename");
        ShowBox(gftips, "OnBoxOK");
    }

    /// <summary>
    /// Opens the mall block; the cancel handler below only hides the purchase prompt.
    /// </summary>
    private void Onrenamebuyok()
    {
       MainUI.Instance.ToggleUIBlock("MallUI");
    }

    private void Onrenamebuycancel()
    {
        petrenamebuy.SetActive(false);
    }
    
    private void ShowBox(string title, string funOK, string funCancel = null)
    {
       petrenamebox.ShowBox(title, gameObject, funOK, funCancel);
    }

    /// <summary>
    /// Checks run in order: player level against renameLv, then an empty name, then length, then an
    /// unchanged name, and each failure shows a notice and stops. For example, with renameLv 30 and
    /// the attribute at 25, the lowlevel message is shown with 30 and nothing else happens.
    /// </summary>
    private void OnBoxOK(string inputString)
    {
         string CurPetName = Module<MiracleMgr>.Instance.PetMgr.PetName;
         uint version = Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CONSTANT.Version);
         int renameLv = Module<MiracleMgr>.Instance.PetMgr.PetData.renameLv;
        // The uint attribute and the int renameLv are both widened to long for this comparison, so
        // a negative renameLv never blocks.
        if (version < renameLv)
        {
            string levelLow = string.Format(Localization.GetString("miracle_rename_lowlevel"), renameLv);
            UIMsgCenter.Notify(levelLow, false);
            return;
        }

        if (string.IsNullOrEmpty(inputString))
        {
            UIMsgCenter.Notify(Localization.GetString("chat_empty"), false);
            return;
        }

        // Length counts UTF-16 characters, so an 11-character name is rejected and a 10-character
        // one passes.
        if (inputString.Length > 10)
        {
            UIMsgCenter.Notify(Localization.GetString("miracle_pet_namelong"), false);
            return;
        }

        if (CurPetName == inputString)
        {
            UIMsgCenter.Notify(Localization.GetString("miracle_pet_same"), false);
            return;
        }

        MiraclePetMgr mg = Module<MiracleMgr>.Instance.PetMgr;
        string content = null;

        // After the first rename, the confirmation shows the rename item in its quality colour
        // with a count of 1, each wrapped in the colour code and closed with "[-]"; before that, a
        // simpler message is shown.
        if (mg.IsRenamed)
        {
            ItemData Data = Module<PackObjManager>.Instance.GetItemData((short)mg.PetData.renameItem);
            string QulityColor = DRAVEVANHelper.ColorConvertCSS(GameDefines.QualityTextColor(Data.quality));
            content = string.Format(Localization.GetString("miracle_rename_tip1"), QulityColor + 1 + "[-]", QulityColor + Data.name + "[-]", inputString);
        }
        else
        {
            content = string.Format(Localization.GetString("miracle_rename_tip"), inputString);
        }

        // RenamePet is sent only for result 0 (the yes choice); the rename box is hidden whatever
        // the answer.
        UIMsgCenter.MsgBox(content, UIMsgBox.ButtonType.YESNO, delegate(UIMsgBox.Result result) {
            if (result.ResultID == 0)
            {
                Module<MiracleMgr>.Instance.PetMgr.RenamePet(CONSTANT.SUGGEST_DO_UPDATE,inputString);
            }
          petrenamebox.Show(false);
       });
     }

	/// <summary>
	/// On open, ground is cleared and both caches nulled so the previews are rebuilt from the
	/// current player and pet. CheckPetBtn runs before the refresh. Change handlers are registered
	/// after the page is drawn, and close undoes each of these steps.
	/// </summary>
	private void OnUIToggle(UIBlock ui)
	{
		if (ui.Opened)
		{
			instance = this;
			
			DRAVEVANHelper.ClearChildren(ground);
			_playerAppearance = null;
			_petAppearance = null;

            CheckPetBtn();


            if (_curPageType == MiraclePageType.Wing)
			{
                RefreshView();
			}
            else if (_curPageType == MiraclePageType.Pet)
            {
                RefreshPetView();
            }
            
			// Reloads the flag for whichever page is current, so a setting changed elsewhere while
			// closed is picked up.
			_comsumeHint = _curPageType == MiraclePageType.Pet ? Module<GameSettingModule>.Instance.PetStrengthenConsumeHint : Module<GameSettingModule>.Instance.WingStrengthenConsumeHint;
			Module<MiracleMgr>.Instance.WingMgr.RegisterEvent(_wingChangeHandler);
            Module<MiracleMgr>.Instance.PetMgr.RegisterEvent(_petChangeHandler);
			
			// Teaching
			TeachingManager _mg = Module<TeachingManager>.Instance;
			if (_mg.Prompt == PromptType._miraclepet)
			{
				// Points the teaching arrow at the pet tab; OnPetPage closes it when the tab is
				// clicked.
				_mg.showHorizonPrompt(PageTabs.transform.Find("Miraclepet").gameObject, 170, showMode._right, 10, ArrowLocation.noSpecify);
				_mg.setHorizonText(Localization.GetString("teach_miracle_pet"));					
			}
		}
		else
		{
			Module<MiracleMgr>.Instance.WingMgr.UnregisterEvent(_wingChangeHandler);
            Module<MiracleMgr>.Instance.PetMgr.UnregisterEvent(_petChangeHandler);
			DRAVEVANHelper.ClearChildren(ground);
			_playerAppearance = null;
			_petAppearance = null;
			instance = null;
		}
	}

	/* Wing */
	
	private void RefreshView()
	{
        // Wing layout: pet-only widgets are hidden and shared ones are repositioned.
        // RefreshPetView sets the same widgets to the pet values, so each tab switch fully swaps
        // the layout.
        WingPropDesc.text = Localization.GetString("miracle_wing_prop_desc");
        WingLbabelAttribute.text = Localization.GetString("miracle_wing_prop_hint");
        WingPropDesc.gameObject.SetActive(true);
        PropDesc.gameObject.SetActive(false);
        petrenamebox.gameObject.SetActive(false);
        petrenamebtn.gameObject.SetActive(false);
        petrenamebuy.gameObject.SetActive(false);

        gradeDesc.gameObject.SetActive(true);
        gradeDesc.gameObject.transform.localPosition = new Vector3(267.4f,-530f,-5f);
        
        petbg.gameObject.SetActive(false);
        petname.gameObject.SetActive(false);
        petnamebg.gameObject.SetActive(false);
        petfenzhubox.gameObject.SetActive(false);

        miracle_input_bg.gameObject.transform.localPosition = new Vector3(275f,-257f,0);
        miracle_input_bg.gameObject.transform.localScale = new Vector3(340f,490f,1);
        
        miracle_frame.gameObject.transform.localPosition = new Vector3(275f,-257f,0);
        miracle_frame.gameObject.transform.localScale = new Vector3(343.9f,499.9f,1);

        MiracleWingData curWing = Module<MiracleMgr>.Instance.WingMgr.WingData;
		Player player = Module<CharacterManager>.Instance.MasterPlayer();

		if (player != null)
		{
			// The pet clone is hidden rather than destroyed so switching back to the pet tab
			// reuses it.
			if (_petAppearance != null)
			{
				_petAppearance.SetActive(false);
			}
			
			if (_playerAppearance == null)
			{
				// Clones the master player's "Appearance" child under ground, moves it to ground's
				// layer, switches it to unlit materials, loops "stand", and removes its Shadow
				// child.
				GameObject ap = player.gameObject.transform.FindChild("Appearance").gameObject;
				_playerAppearance = NGUITools.AddChild(ground.gameObject, ap);
				_playerAppearance.SetActive(true);
				DRAVEVANHelper.SetLayer(_playerAppearance, ground.gameObject.layer);
				DRAVEVANHelper.UnlitMaterial(_playerAppearance);
				_playerAppearance.animation.wrapMode = WrapMode.Loop;
				_playerAppearance.animation.Play("stand");
				Transform shadow = _playerAppearance.transform.Find("Shadow");
				if (shadow != null)
				{
					Destroy(shadow.gameObject);
				}
			}
			else
			{
				_playerAppearance.SetActive(true);
			}

			if (_playerAppearance != null)
			{
				// Runs on every refresh, not only when cloning: the "v_chibang" node is emptied
				// and the current wing model attached by ID, so a wing change shows without
				// re-cloning the player.
				Transform Parent = DRAVEVANHelper.GetChildRecursively(_playerAppearance, "v_chibang");
				if (Parent != null)
				{
					DRAVEVANHelper.ClearChildren(Parent);
					if (curWing != null)
					{
						Module<CharacterManager>.Instance.CreateMiracleWing(Parent, curWing.ID);
					}
				}
			}
		}

		// Everything optional is hidden first; the branches below enable only what the current
		// state needs, which also covers a null wing.
		ParentProp.SetActive(false);
		curProp.SetActive(false);
		nextProp.SetActive(false);
		normalStrengthen.SetActive(false);
		AdvStrengthen.SetActive(false);
        upgradeButton.SetActive(false);
        levelLabel.SetActive(false);

		int currentWingStar = Module<MiracleMgr>.Instance.WingMgr.CurrentWingStar;
		
		if (curWing != null)
		{
			ParentProp.SetActive(true);
			curProp.SetActive(true);
			// Each stat is base + add × current star. With physicalAtkBase 100, physicalAtkAdd 20
			// and star 3, the line shows +160, and the next-star column below shows +180; [00ff00]
			// colours the block and [-] ends the colour.
			propCur.text = "[00ff00]+" + (curWing.physicalAtkBase + curWing.physicalAtkAdd * currentWingStar) +
			"\n+" + (curWing.physicalDefBase + curWing.physicalDefAdd * currentWingStar) +
			"\n+" + (curWing.magicAtkBase + curWing.magicAtkAdd * currentWingStar) +
			"\n+" + (curWing.magicDefBase + curWing.magicDefAdd * currentWingStar) +
			"\n+" + (curWing.SkillAtkBase + curWing.SkillAtkAdd * currentWingStar) +
			"\n+" + (curWing.SkillDefBase + curWing.SkillDefAdd * currentWingStar) + "[-]";
			
			// Below the cap, the next-star preview and both strengthen buttons are shown; at the
			// cap, the next wing (ID + 1) decides between the upgrade button, a required-level
			// notice or a top-level notice.
			if (currentWingStar != stars.Length)
			{
				nextProp.SetActive(true);
				
				int nextStar = currentWingStar + 1;
				propAfter.text = "[00ff00]+" + (curWing.physicalAtkBase + curWing.physicalAtkAdd * nextStar) +
				"\n+" + (curWing.physicalDefBase + curWing.physicalDefAdd * nextStar) +
				"\n+" + (curWing.magicAtkBase + curWing.magicAtkAdd * nextStar) +
				"\n+" + (curWing.magicDefBase + curWing.magicDefAdd * nextStar) +
				"\n+" + (curWing.SkillAtkBase + curWing.SkillAtkAdd * nextStar) +
				"\n+" + (curWing.SkillDefBase + curWing.SkillDefAdd * nextStar) + "[-]";

				normalStrengthen.SetActive(true);
				AdvStrengthen.SetActive(true);
                upgradeButton.SetActive(false);
			}
			else
			{
				nextProp.SetActive(false);
				normalStrengthen.SetActive(false);
				AdvStrengthen.SetActive(false);
				
				MiracleWingData next = Module<CharacterManager>.Instance.GetMiracleWingData((short)(curWing.ID + 1));
				
				if (next != null)
				{
					// The upgrade button appears only once the player's attribute reaches the next
					// wing's upgradeLevel; otherwise the label shows that level.
					if (player.GetAttribute(CONSTANT.Version) >= next.upgradeLevel)
					{
						upgradeButton.SetActive(true);
					}
					else
					{
						levelLabel.SetActive(true);
						UILabel lb = levelLabel.GetComponent<UILabel>();
						if (lb != null)
						{
							lb.text = string.Format(Localization.GetString("miracle_upgrade_level_limited"), next.upgradeLevel);
						}
					}
				}
				else
				{
					levelLabel.SetActive(true);
					UILabel lb = levelLabel.GetComponent<UILabel>();
					if (lb != null)
					{
						lb.text = Localization.GetString("miracle_upgrade_wing_toplevel");
					}
				}
			}
			
			// Cost panel: copper is shown shortened, then the strengthen item's name, required
			// count and icon. gradeDesc shows the wing ID against the total wing count.
			coinNum.text = DRAVEVANHelper.ShortenNumberString((uint)(curWing.strengthenCopperNum));
			ItemData item = Module<PackObjManager>.Instance.GetItemData((short)curWing.strengthenItemId);
            itemDesc.text = string.Format("{0}\nx{1}", item.name, curWing.strengthenItemNum);
            StrengthenItemSprite.spriteName = PackObjManager.GetItemIcon(item.iconID);
			NowName.text = curWing.miracleName;
            gradeDesc.text = string.Format(Localization.GetString("miracle_wing_grade"),curWing.ID,Module<CharacterManager>.Instance.GetMiracleWingCount());
		}
		
		// Called even when curWing is null, so the star row still follows the manager's star
		// count.
		ResetStar(currentWingStar);
	}

    /* Pet */

    private void RefreshPetView()
    {
        // Pet layout counterpart of the wing block in RefreshView, with its own positions and
        // scales, and the rename button and pet name widgets shown.
        PropDesc.text = Localization.GetString("miracle_pet_prop_desc");
        WingLbabelAttribute.text = Localization.GetString("miracle_pet_prop_hint");
        WingPropDesc.gameObject.SetActive(false);
        PropDesc.gameObject.SetActive(true);
        petrenamebox.gameObject.SetActive(false);
        petrenamebtn.gameObject.SetActive(true);
        petrenamebuy.gameObject.SetActive(false);

        gradeDesc.gameObject.SetActive(true);
        gradeDesc.gameObject.transform.localPosition = new Vector3(193.1f, -504.6f, 0f);

        petbg.gameObject.SetActive(true);
        petname.gameObject.SetActive(true);
        petnamebg.gameObject.SetActive(true);
        petfenzhubox.gameObject.SetActive(true);

        miracle_input_bg.gameObject.transform.localPosition = new Vector3(276f, -212f, 0);
        miracle_input_bg.gameObject.transform.localScale = new Vector3(315.5f, 390.6f, 1);

        miracle_frame.gameObject.transform.localPosition = new Vector3(276f, -211.4f, 0);
        miracle_frame.gameObject.transform.localScale = new Vector3(343.9f, 420f, 1);

        RefreshPetName();

        MiraclePetMgr mg = Module<MiracleMgr>.Instance.PetMgr;
        MiraclePetData curpet = mg.PetData;
        Player player = Module<CharacterManager>.Instance.MasterPlayer();

        if (player != null)
        {
            if (_playerAppearance != null)
            {
                _playerAppearance.SetActive(false);
            }

            if (_petAppearance == null)
            {
                // The pet is cloned only when the pet manager has a live pet object; otherwise the
                // ground stays empty on this page.
                if (mg.CurrentPetObject != null)
                {
                    GameObject ap = mg.CurrentPetObject.transform.FindChild("Appearance").gameObject;
                    _petAppearance = NGUITools.AddChild(ground.gameObject, ap);
                    // Small x offset and the "ready" clip differ from the player preview; shadow
                    // removal and layer and material setup match it.
                    _petAppearance.gameObject.transform.localPosition = new Vector3(-0.07f, 0, 0);
                    _petAppearance.SetActive(true);
                    DRAVEVANHelper.SetLayer(_petAppearance, ground.gameObject.layer);
                    DRAVEVANHelper.UnlitMaterial(_petAppearance);
                    _petAppearance.animation.wrapMode = WrapMode.Loop;
                    _petAppearance.animation.Play("ready");
                    Transform shadow = _petAppearance.transform.Find("Shadow");
                    if (shadow != null)
                    {
                        Destroy(shadow.gameObject);
                    }
                }
            }
            else
            {
                _petAppearance.SetActive(true);
            }
        }

        ParentProp.SetActive(false);
        curProp.SetActive(false);
        nextProp.SetActive(false);
        normalStrengthen.SetActive(false);
        AdvStrengthen.SetActive(false);
        upgradeButton.SetActive(false);
        levelLabel.SetActive(false);

        int currentPetStar = Module<MiracleMgr>.Instance.PetMgr.CurrentPetStar;

        if (curpet != null)
        {
            ParentProp.SetActive(true);
            curProp.SetActive(true);
            // Life is shown as computed. The other six stats are divided by 10 before being turned
            // into text, because / binds tighter than +. For example, criBase 50 + criAdd 15 × 2 =
            // 80 shows as +8.
            propCur.text = "[00ff00]+" + (curpet.lifeBase + curpet.lifeAdd * currentPetStar) +
            "\n+" + (curpet.criBase + curpet.criAdd * currentPetStar) / 10 +
            "\n+" + (curpet.antiCriBase + curpet.antiCriAdd * currentPetStar) / 10 +
            "\n+" + (curpet.missBase + curpet.missAdd * currentPetStar) / 10 +
            "\n+" + (curpet.accuateBase + curpet.accuateAdd * currentPetStar) / 10 +
            "\n+" + (curpet.antiBlockBase + curpet.antiBlockAdd * currentPetStar) / 10 +
            "\n+" + (curpet.blockBase + curpet.blockAdd * currentPetStar) / 10 + "[-]";

            // Same cap rule as the wing page, using the same stars array.
            if (currentPetStar != stars.Length)
            {
                nextProp.SetActive(true);

                int nextStar = currentPetStar + 1;
                propAfter.text = "[00ff00]+" + (curpet.lifeBase + curpet.lifeAdd * nextStar) +
                "\n+" + (curpet.criBase + curpet.criAdd * nextStar) / 10 +
                "\n+" + (curpet.antiCriBase + curpet.antiCriAdd * nextStar) / 10 +
                "\n+" + (curpet.missBase + curpet.missAdd * nextStar) / 10 +
                "\n+" + (curpet.accuateBase + curpet.accuateAdd * nextStar) / 10 +
                "\n+" + (curpet.antiBlockBase + curpet.antiBlockAdd * nextStar) / 10 +
                "\n+" + (curpet.blockBase + curpet.blockAdd * nextStar) / 10 + "[-]";

                normalStrengthen.SetActive(true);
                AdvStrengthen.SetActive(true);
                upgradeButton.SetActive(false);
            }
            else
            {
                nextProp.SetActive(false);
                normalStrengthen.SetActive(false);
                AdvStrengthen.SetActive(false);

                // The next pet is looked up through PetMgr, whereas the wing page uses
                // CharacterManager.
                MiraclePetData next = Module<MiracleMgr>.Instance.PetMgr.GetMiraclePetData((short)(curpet.ID + 1));

                if (next != null)
                {
                    if (player.GetAttribute(CONSTANT.Version) >= next.upgradeLevel)
                    {
                        upgradeButton.SetActive(true);
                    }
                    else
                    {
                        levelLabel.SetActive(true);
                        UILabel lb = levelLabel.GetComponent<UILabel>();
                        if (lb != null)
                        {
                            lb.text = string.Format(Localization.GetString("miracle_upgrade_level_limited"), next.upgradeLevel);
                        }
                    }
                }
                else
                {
                    levelLabel.SetActive(true);
                    UILabel lb = levelLabel.GetComponent<UILabel>();
                    if (lb != null)
                    {
                        lb.text = Localization.GetString("miracle_upgrade_pet_toplevel");
                    }
                }
            }

            coinNum.text = DRAVEVANHelper.ShortenNumberString((uint)(curpet.strengthenCopperNum));
            ItemData item = Module<PackObjManager>.Instance.GetItemData((short)curpet.strengthenItemId);
            itemDesc.text = string.Format("{0}\nx{1}", item.name, curpet.strengthenItemNum);
            StrengthenItemSprite.spriteName = PackObjManager.GetItemIcon(item.iconID);
            NowName.text = curpet.miracleName;
            // Reuses the wing grade string with the pet ID and the pet count.
            gradeDesc.text = string.Format(Localization.GetString("miracle_wing_grade"), curpet.ID, Module<MiracleMgr>.Instance.PetMgr.GetMiraclePetCount());
        }

        ResetStar(currentPetStar);
    }

	/// <summary>
	/// Both the current-wing and strengthen reasons redraw the wing page; PreStrengthen is received
	/// and ignored.
	/// </summary>
	private void MiracleWingChangeHandler(MiracleChangeReason reason)
	{
		if (reason == MiracleChangeReason.CurWinID)
		{
			RefreshView();
		}
		else if (reason == MiracleChangeReason.PreStrengthen)
		{
			
		}
		else if (reason == MiracleChangeReason.Strengthen)
		{
			RefreshView();
		}
	}

    /// <summary>
    /// Pet counterpart: the same reasons redraw the pet page.
    /// </summary>
    private void MiraclePetChangeHandler(MiracleChangeReason reason)
    {
        if (reason == MiracleChangeReason.CurWinID)
        {
            RefreshPetView();
        }
        else if (reason == MiracleChangeReason.PreStrengthen)
        {

        }
        else if (reason == MiracleChangeReason.Strengthen)
        {
            RefreshPetView();
        }
    }

	/// <summary>
	/// Shows stars with index below num. For example, num 3 with five stars shows indices 0–2 and
	/// hides 3–4, num 0 hides all, and null slots are skipped.
	/// </summary>
	private void ResetStar(int num)
	{
		for (int i = 0; i < stars.Length; i ++)
		{
			Transform t = stars[i];

			if (t != null)
			{
				t.gameObject.SetActive((i < num));
			}
		}
	}
	
	/// <summary>
	/// The copper path passes 3 to the manager, the item path passes 2 and the gold path passes 1,
	/// on both pages. A null page data ends the call silently.
	/// </summary>
	private void OnNormalStrengthen()
	{
		/* Wing */
        if (_curPageType == MiraclePageType.Wing){

		MiracleWingData d = Module<MiracleMgr>.Instance.WingMgr.WingData;
		if (d == null)
			return;
		
		Player player = Module<CharacterManager>.Instance.MasterPlayer();
		// The player's copper attribute is cast to int before comparing with the cost.
		int copperNum = (int)player.GetAttribute(CONSTANT.LIFEATT_COPPER);
		if (copperNum >= d.strengthenCopperNum)
		{
			Module<MiracleMgr>.Instance.WingMgr.StrengthenWing(3);
		}
		else
		{
			UIMsgCenter.ShowLackGold();
		}
        }
		/* Pet */
        else if (_curPageType == MiraclePageType.Pet)
        {
            MiraclePetData d = Module<MiracleMgr>.Instance.PetMgr.PetData;
            if (d == null)
                return;

            Player player = Module<CharacterManager>.Instance.MasterPlayer();
            int copperNum = (int)player.GetAttribute(CONSTANT.LIFEATT_COPPER);
            if (copperNum >= d.strengthenCopperNum)
            {
                Module<MiracleMgr>.Instance.PetMgr.StrengthenPet(3);
            }
            else
            {
                UIMsgCenter.ShowLackGold();
            }
        }
	}
	
	/// <summary>
	/// If the bag holds enough strengthen items, mode 2 is sent at once. Otherwise, with the hint
	/// on, a check box dialog names the item and the gold cost and defers to the crystal callback;
	/// with the hint off, gold is checked and spent right away.
	/// </summary>
	private void OnAdvStrengthen()
	{
		/* Wing */
        if (_curPageType == MiraclePageType.Wing){
		MiracleWingData d = Module<MiracleMgr>.Instance.WingMgr.WingData;
		if (d == null) return;
		
		int itemNum = Module<ItemBag>.Instance.GetItemCountByID(d.strengthenItemId);
		if (itemNum >= d.strengthenItemNum)
		{
			Module<MiracleMgr>.Instance.WingMgr.StrengthenWing(2);
		}
		else
		{
			ItemData item = Module<PackObjManager>.Instance.GetItemData((short)d.strengthenItemId);
			if (_comsumeHint)
			{
				UIMsgCenter.MsgBox(string.Format(Localization.instance.Get("miracle_strengthen_lackitem"), item.name, d.strengthenGoldNum), 
				                   UIMsgBox.ButtonType.YESNO_CHECK, OnStrengthenByCrystal);
			}
			else
			{
				Player player = Module<CharacterManager>.Instance.MasterPlayer();
				int goldNum = (int)player.GetAttribute(CONSTANT.LIFEATT_GOLD);
				if (goldNum >= d.strengthenGoldNum)
				{
					Module<MiracleMgr>.Instance.WingMgr.StrengthenWing(1);
				}
				else
				{
					UIMsgCenter.ShowLackCrystal();
				}
			}
		}
    }
        /* Pet */
        else if (_curPageType == MiraclePageType.Pet)
        {
            MiraclePetData d = Module<MiracleMgr>.Instance.PetMgr.PetData;
            if (d == null) return;

            int itemNum = Module<ItemBag>.Instance.GetItemCountByID(d.strengthenItemId);
            if (itemNum >= d.strengthenItemNum)
            {
                Module<MiracleMgr>.Instance.PetMgr.StrengthenPet(2);
            }
            else
            {
                ItemData item = Module<PackObjManager>.Instance.GetItemData((short)d.strengthenItemId);
                if (_comsumeHint)
                {
                    UIMsgCenter.MsgBox(string.Format(Localization.instance.Get("miracle_strengthen_lackitem"), item.name, d.strengthenGoldNum),
                                       UIMsgBox.ButtonType.YESNO_CHECK, OnPetStrengthenByCrystal);
                }
                else
                {
                    Player player = Module<CharacterManager>.Instance.MasterPlayer();
                    int goldNum = (int)player.GetAttribute(CONSTANT.LIFEATT_GOLD);
                    if (goldNum >= d.strengthenGoldNum)
                    {
                        Module<MiracleMgr>.Instance.PetMgr.StrengthenPet(1);
                    }
                    else
                    {
                        UIMsgCenter.ShowLackCrystal();
                    }
                }
            }
        }
	}
	
	/// <summary>
	/// Only result 0 spends: gold is checked again at click time, then mode 1 is sent or the lack
	/// message shown. A ticked box turns the hint off, and any other answer keeps it on; the flag
	/// is saved for the wing either way.
	/// </summary>
	private void OnStrengthenByCrystal(UIMsgBox.Result result)
	{
		if (result.ResultID == 0)
		{
			Player player = Module<CharacterManager>.Instance.MasterPlayer();
			int goldNum = (int)player.GetAttribute(CONSTANT.LIFEATT_GOLD);
			MiracleWingData d = Module<MiracleMgr>.Instance.WingMgr.WingData;
			
			if (d != null)
			{
				
				if (goldNum >= d.strengthenGoldNum)
				{
					Module<MiracleMgr>.Instance.WingMgr.StrengthenWing(1);
				}
				else
				{
					UIMsgCenter.ShowLackCrystal();
				}
				
				// This only runs when wing data exists; with null data the previous flag is saved
				// unchanged.
				_comsumeHint = !result.Checked;
			}
		}
		else
		{
			_comsumeHint = true;
		}
		
		Module<GameSettingModule>.Instance.WingStrengthenConsumeHint = _comsumeHint;
	}

    /// <summary>
    /// Pet counterpart of the wing callback, saving to the pet setting instead.
    /// </summary>
    private void OnPetStrengthenByCrystal(UIMsgBox.Result result)
    {
        if (result.ResultID == 0)
        {
            Player player = Module<CharacterManager>.Instance.MasterPlayer();
            int goldNum = (int)player.GetAttribute(CONSTANT.LIFEATT_GOLD);
            MiraclePetData d = Module<MiracleMgr>.Instance.PetMgr.PetData;

            if (d != null)
            {

                if (goldNum >= d.strengthenGoldNum)
                {
                    Module<MiracleMgr>.Instance.PetMgr.StrengthenPet(1);
                }
                else
                {
                    UIMsgCenter.ShowLackCrystal();
                }

                _comsumeHint = !result.Checked;
            }
        }
        else
        {
            _comsumeHint = true;
        }

        Module<GameSettingModule>.Instance.PetStrengthenConsumeHint = _comsumeHint;
    }
	
	/// <summary>
	/// Opens the upgrade block matching the current page; the button is only shown at the star cap
	/// when the level requirement is met.
	/// </summary>
	private void OnUpgrade()
	{
        if (_curPageType == MiraclePageType.Wing)
        {
            MainUI.Instance.ToggleUIBlock("WingUpgradeUI");
        }
        else if (_curPageType == MiraclePageType.Pet)
        {
            MainUI.Instance.ToggleUIBlock("PetUpgradeUI");
        }
	}

    /// <summary>
    /// A null or empty name leaves the label's existing text in place.
    /// </summary>
    private void RefreshPetName()
    {
        String CurPetName = Module<MiracleMgr>.Instance.PetMgr.PetName;
        if (!String.IsNullOrEmpty(CurPetName))
        {
            petname.text = CurPetName;
        }
    }

    private void CheckPetBtn()
    {
        // The inactive-inclusive search is needed because this method itself may have hidden the
        // tab on an earlier open.
        Transform pet = DRAVEVANHelper.GetChildRecursivelyIncludeInActive(PageTabs, "Miraclepet");
        if (pet != null)
        {
            // Hidden by default and shown only while the pet manager has a current pet object, so
            // the pet page cannot be reached without one.
            pet.gameObject.SetActive(false);

            if (Module<MiracleMgr>.Instance.PetMgr.CurrentPetObject != null)
            {
                pet.gameObject.SetActive(true);
            }
        }
    }
}
