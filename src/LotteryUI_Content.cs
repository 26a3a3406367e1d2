/*
 * Runs one lottery pool screen, where CurrentUI 1, 2 or 3 is set by LotteryUI_Main before the
 * block opens. Opening the block loads that pool's items into a picker wheel and sets its cost,
 * texts and background. OnOneTime checks bag space, keys and crystal, sometimes through
 * confirmation boxes, and then startLottery sends the hunt request and spins the wheel. Update
 * keeps scrolling until the static LotteryHuntResult becomes 0, which turns the draw button into a
 * stop button. Pressing it sets isCountFinish, and the next Update centres the wheel on the prize.
 * LotteryStopedListener then re-enables the buttons and shows the result dialog.
 */
using UnityEngine;
using System;
using Assets.Core;
using Assets.GameLogic;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.LotteryManager;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.ShopModule;
using CProto;

public class LotteryUI_Content : MonoBehaviour {
	public enum ScrollDirection {
		Increase,
		Decrease
	}
	/// <summary>
	/// Passed to targetCycler.Scroll on every frame while the wheel spins.
	/// </summary>
	public const float ScrollSpeed = 0.85f;
	public static LotteryUI_Content Instance;
	
	public UIDisableButton BtnBack;
	public UIDisableButton BtnOne;
	public UIDisableButton BtnClose;
	public UILabel LabelOne;
	
	public GameObject BtnTen;
	
	public GameObject DialogResult;
	public GameObject BtnGotoLoterry;
	public UILabel DialogResult_Title;
	public UILabel DialogResult_Name;
	public UILabel DialogResult_Contine;
	public UISlicedSprite DialogResult_Sprite;
	public UISlicedSprite DialogResult_IconBg;
	public UISlicedSprite SpriteDialogBlackBG;
	
	public UILabel GoldLabel;
	public UILabel CrystalLabel;
	public UILabel HeroKeyLabel;
	public UILabel DragonKeyLabel;
	
	public UILabel TipLabel;
	public UISlicedSprite TipDiamond;
	public UISlicedSprite TipKey;
	public UITexture textureBG1;
	public UITexture textureBG2;
	public UITexture textureBG3;
	public UILabel leftTitle;
	public UILabel leftDescription;
	public UISlicedSprite spriteLeftTitle;
	
	/// <summary>
	/// Static so LotteryUI_Main can choose the pool before this block opens. With 0, getData and
	/// changeBG leave the previous items and cost unchanged.
	/// </summary>
	public static int CurrentUI = 0;
	
	private UInt32 Gold_Num;
	private UInt32 Crystal_Num;
	private int Key_Hero_Num = 0;
	private int Key_Dragon_Num = 0;
	/// <summary>
	/// Crystal price of one draw in the current pool, set by changeBG and compared with the
	/// player's LIFEATT_GOLD attribute in OnOneTime.
	/// </summary>
	private int Crystal_Cost_Num = 0;
	
	public TreasureItem[] treasureItem;
	public int treasureItemNum;
	public IPTextPicker picker;
	public IPCycler targetCycler;
	public ScrollDirection scrollDirection;
	public bool isStartLottery;
	public int timeCount;
	public bool isCountFinish;
	public int maxCount;
	public bool Using;
	public GameObject arrowSprite;
	private bool isClose;
	private AudioControl audio1;
	private AudioControl audio2;
	private bool isShow;
	/// <summary>
	/// True while the single-draw button starts a draw; false while it stops a running spin.
	/// </summary>
	public bool isSwichBtnLottery = true;
	/// <summary>
	/// Static. -1 means no result is pending, and 0, when seen in Update, switches the button to
	/// stop mode.
	/// </summary>
	public static int LotteryHuntResult = -1;
	
	void Start () {
        // RefreshMoney dereferences the master player and the item bag container, so both must
        // exist when this component starts.
        RefreshMoney();
		SpriteDialogBlackBG.color = new Color(0f, 0f, 0f, 0.6f);
		leftTitle.transform.localScale = new Vector3( 25f, 25f, 1f);
		DialogResult_Name.transform.localScale = new Vector3( 22f, 22f, 1f);
		DialogResult_Name.lineWidth = 200;
	}
	private TweenRotation tr;//转动图片效果
	
	/// <summary>
	/// With true, a 0.08 s ping-pong tween swings the arrow between 200° and 170° about z. With
	/// false, a zero-length tween is started and the rotation is also set directly, so the arrow
	/// rests at 180°.
	/// </summary>
	private void ArrowAnimationStart(bool start) {
		if (start == true) {
			tr = TweenRotation.Begin(arrowSprite, 0.08f, Quaternion.Euler(0f, 0f, 170));
			tr.from = new Vector3(0f, 0f, 200f);
			tr.style = UITweener.Style.PingPong;
			tr.method = UITweener.Method.EaseOut;
		} else {
			tr = TweenRotation.Begin(arrowSprite, 0f, Quaternion.Euler(0f, 0f, 180));
			arrowSprite.transform.localRotation = Quaternion.Euler(0f, 0f, 180);
		}
	}
	
	void Awake()
    {
        if (targetCycler == null) {
            return;
        }
    }

	/// <summary>
	/// PresentID is the prize item id from the lottery manager; PresentIndex is the first
	/// treasureItem slot holding that id.
	/// </summary>
	public int PresentID = 0;
	public int PresentIndex = 0;
	//点击了抽奖按钮，滚动中
	void Update ()
    {
        if (targetCycler != null && isStartLottery)
        {
            // Cleared every frame while spinning, so a stop request set earlier is not processed
            // until isStartLottery is false.
            isCountFinish = false;
            targetCycler.Scroll(ScrollSpeed);
            // The result check runs only while spinning. Once 0 arrives, the pending value is
            // reset to -1 so this block runs once per draw, and the button shows the stop text.
            if (LotteryHuntResult == 0) {
                isSwichBtnLottery = false;
				LotteryHuntResult = -1;
				BtnOne.EnableButton(true, string.Empty);
				LabelOne.text = Localization.GetString("worldmap_stop");
				RefreshMoney();
			}
        }

        if (isCountFinish && targetCycler != null)
        {
            // audio1 and audio2 are assigned by startLottery, which has to run before this branch
            // is reached.
            audio1.Stop();
            audio2.Stop();
            isCountFinish = false;
			ArrowAnimationStart(false);
			pickMyLottery();
        }
	}
	
	/// <summary>
	/// Fills the result dialog from the prize's item data and resets the picker on the matching
	/// slot. Example: a match at i = 3 gives PresentIndex 3. When the item data is null, the dialog
	/// and picker are left untouched, but the wheel is still centred and stopped.
	/// </summary>
	private void pickMyLottery(){
		PresentID = Module<LotteryManager>.Instance.getPresentID();
		ItemData item = Module<PackObjManager>.Instance.GetItemData((short)PresentID);
		if(item != null) {
			DialogResult_Sprite.spriteName = PackObjManager.GetItemIcon(item.iconID);
			DialogResult_IconBg.color = GameDefines.QualityBGColor(item.quality);
			DialogResult_Name.text = item.name;
			
			for(int i = 0; i < Module<LotteryManager>.Instance.getTreasureNum(); i++){
				if(treasureItem[i].m_dwItemId == PresentID){
					PresentIndex = i;
					Debug.LogWarning("PresentIndex:"+PresentIndex);
					picker.ResetPickerAtContentIndex(PresentIndex);
					break;
				}
			}
		}
		
		Debug.LogWarning("Present:"+PresentID);
		targetCycler.CenterOnChild();//抽奖动画
		targetCycler.ScrollWheelStartOrStop(false);
		// isShow gates LotteryStopedListener, so its reset and dialog happen once for each draw.
		isShow = true;
		Debug.Log("LotteryUI_Content:Count Finished");
	}
	
	//抽取结束，暂停滚动
	private void LotteryStopedListener() {
		// Acts only after pickMyLottery has set isShow. It clears the flag, re-enables the three
		// buttons, plays effect E29, opens the result dialog and puts the draw button back into
		// draw mode with its normal text.
		if(isShow)
		{
			isShow = false;
			BtnOne.Enabled = true;
			BtnOne.EnableButton(true, string.Empty);
			BtnBack.Enabled = true;
			BtnBack.EnableButton(true, string.Empty);
			BtnClose.Enabled = true;
			BtnClose.EnableButton(true, string.Empty);
			AudioManager.Instance.PlayEffect("E29",false,1,1);
			DialogResult.SetActiveRecursively(true);
			DialogResult_Contine.text = Localization.GetString("lottery_continue_label");
			LotteryHuntResult = -1;
			isSwichBtnLottery = true;
			LabelOne.text = Localization.GetString("lottery_onetime");
			
			Debug.Log("LotteryUI_Content:LotteryStopedListener");
			Debug.Log("LotteryUI_Content:"+picker.CurrentLabelTitle);
		}
	}
	
	//抽取选中
	private void LotterySelectionListener() {
    }
	
	//抽取中心
	private void LotteryCenterListener() {
	}

    public void OnUIToggle(UIBlock ui)
    {
        // On opening, the screen returns to draw mode, reloads the pool, hides any earlier result
        // dialog, refreshes money and applies the pool's texts. Closing does nothing.
        if (ui.Opened == true)
        {
			isSwichBtnLottery = true;
			getData();
			DialogResult.SetActiveRecursively(false);
            RefreshMoney();
			changeBG();
        }
        else
        {
		}
    }
	/// <summary>
	/// Each pool picks its own cost getter, tip text, key sprite, result title, one of the three
	/// background textures, and a title colour. Pool 3 uses tip2 with only the cost argument and
	/// hides the key sprite.
	/// </summary>
	public void changeBG(){
		if(CurrentUI == 1){
			Crystal_Cost_Num = Module<LotteryManager>.Instance.getGoldPerTime1();
			TipLabel.text = string.Format(Localization.GetString("lottery_onetime_tip1"), Crystal_Cost_Num,1);
			TipKey.gameObject.SetActiveRecursively(true);
			TipKey.spriteName = "key_hero";
			DialogResult_Title.text = Localization.GetString("lottery_result_hero");
			textureBG1.gameObject.SetActiveRecursively(true);
			textureBG2.gameObject.SetActiveRecursively(false);
			textureBG3.gameObject.SetActiveRecursively(false);
			leftTitle.text = Localization.GetString("lottery_hero_title1");
                leftDescription.text = Localization.GetString("lottery_description1_1");
			leftTitle.color = new Color(230f/255f,173f/255f,65f/255f);
		} else if(CurrentUI == 2){
			Crystal_Cost_Num = Module<LotteryManager>.Instance.getGoldPerTime2();
			TipLabel.text = string.Format(Localization.GetString("lottery_onetime_tip1"), Crystal_Cost_Num,1);
			TipKey.gameObject.SetActiveRecursively(true);
			TipKey.spriteName = "key_dragon";
			DialogResult_Title.text = Localization.GetString("lottery_result_dragon");
			textureBG1.gameObject.SetActiveRecursively(false);
			textureBG2.gameObject.SetActiveRecursively(true);
			textureBG3.gameObject.SetActiveRecursively(false);
			leftTitle.text = Localization.GetString("lottery_dragon_title1");
			leftDescription.text = Localization.GetString("lottery_description1_2");
			leftTitle.color = new Color(148f/255f,12f/255f,186f/255f);
		} else if(CurrentUI == 3){
			Crystal_Cost_Num = Module<LotteryManager>.Instance.getGoldPerTime3();
			TipLabel.text = string.Format(Localization.GetString("lottery_onetime_tip2"), Crystal_Cost_Num);
			TipKey.gameObject.SetActiveRecursively(false);
			DialogResult_Title.text = Localization.GetString("lottery_result_god");
			textureBG1.gameObject.SetActiveRecursively(false);
			textureBG2.gameObject.SetActiveRecursively(false);
			textureBG3.gameObject.SetActiveRecursively(true);
			leftTitle.text = Localization.GetString("lottery_god_title1");
			leftDescription.text = Localization.GetString("lottery_description1_3");
			leftTitle.color = new Color(221f/255f,55f/255f,0f/255f);
		}
	}

	/// <summary>
	/// Loads the pool's items and count. It then trims the picker to at most five elements by
	/// removing index 0, edits the first min(5, count) elements in place, and inserts the rest at
	/// their own index. Example: a count of 8 on a five-element picker edits 0–4 and inserts 5, 6
	/// and 7.
	/// </summary>
	public void getData(){
		if(CurrentUI == 1){
			treasureItem = Module<LotteryManager>.Instance.getTreasureItem1();
			treasureItemNum = Module<LotteryManager>.Instance.getTreasureNum1();
		} else if(CurrentUI == 2){
			treasureItem = Module<LotteryManager>.Instance.getTreasureItem2();
			treasureItemNum = Module<LotteryManager>.Instance.getTreasureNum2();
		} else if(CurrentUI == 3){
			treasureItem = Module<LotteryManager>.Instance.getTreasureItem3();
			treasureItemNum = Module<LotteryManager>.Instance.getTreasureNum3();
		}
		
		// The list of names feeds only the warning log; each item id has to resolve to item data,
		// because tiem is used without a check.
		string xxx = string.Empty;
		for(int i = 0; i < treasureItemNum; i++){
			ItemData tiem = Module<PackObjManager>.Instance.GetItemData((short)treasureItem[i].m_dwItemId);
			xxx = xxx+","+tiem.name;
		}
		Debug.LogWarning(xxx);
		
		// With no items, Using stays false and OnOneTime ignores every press.
		if(treasureItemNum <= 0){
			Using = false;
		} else {
			Using = true;
			int numElementsTEST = picker.getElementCount();
			while(numElementsTEST > 5){
				picker.RemoveElementAtIndex(0);
				numElementsTEST = picker.getElementCount();
			}
			for(int i = 0; i < 5 && i < treasureItemNum; i++){
				ItemData item = Module<PackObjManager>.Instance.GetItemData((short)treasureItem[i].m_dwItemId);
				picker.EditElement(i, item.name, "", PackObjManager.GetItemIcon(item.iconID), 
				                   "tactics_itemHL", "icon_frame1", "icon_bg", Convert.ToString(item.quality));
			}
			
			for(int i = 5; i < treasureItemNum; i++){
				ItemData item = Module<PackObjManager>.Instance.GetItemData((short)treasureItem[i].m_dwItemId);
				picker.InsertElement(i, item.name, "", PackObjManager.GetItemIcon(item.iconID), 
				                    	"tactics_itemHL", "icon_frame1", "icon_bg", Convert.ToString(item.quality));
			}
		}
		
		
		
	}
	
	//刷新钱数
	public void RefreshMoney()
    {
        Player player = Module<CharacterManager>.Instance.MasterPlayer();
		GoldLabel.text = DRAVEVANHelper.ShortenNumberString(player.GetAttribute(CONSTANT.LIFEATT_COPPER));
		CrystalLabel.text = DRAVEVANHelper.ShortenNumberString(player.GetAttribute(CONSTANT.LIFEATT_GOLD));		
		
		PackObjContainer packFrom = Module<ItemBag>.Instance.Container;
		Key_Hero_Num = packFrom.GetSameItemCount((short)Module<LotteryManager>.Instance.getHeroKeyID());
        HeroKeyLabel.text = Convert.ToString(Key_Hero_Num);
		Key_Dragon_Num = packFrom.GetSameItemCount((short)Module<LotteryManager>.Instance.getDragonKeyID());
        DragonKeyLabel.text = Convert.ToString(Key_Dragon_Num);
    }
	
	public void startLottery()
    {
		// The two E28 effects are kept in audio1 and audio2 so Update can stop both when the spin
		// ends.
		AudioClip clip1 = ResourceMgr.Load("Audio/Effect/E28") as AudioClip;
		AudioClip clip2 = ResourceMgr.Load("Audio/Effect/E28") as AudioClip;
		audio1 = AudioManager.Instance.PlayEffect(clip1, 0.1f, true, 1, 1);
		audio2 = AudioManager.Instance.PlayEffect(clip2, 0.2f, true, 1, 1);
        Awake();
		// Back, draw and close stay disabled until LotteryStopedListener re-enables them, and
		// Update re-enables the draw button as a stop button.
		BtnOne.Enabled = false;
		BtnOne.EnableButton(false, string.Empty);
		BtnBack.Enabled = false;
		BtnBack.EnableButton(false, string.Empty);
		BtnClose.Enabled = false;
		BtnClose.EnableButton(false, string.Empty);
		
		// The request carries the current pool number; isStartLottery is set last, and from then
		// on Update scrolls the wheel.
		Module<LotteryManager>.Instance.LotteryHuntSend(CurrentUI,0);
		targetCycler.ScrollWheelStartOrStop(true);
		ArrowAnimationStart(true);
		isStartLottery = true;
    }
	
	/// <summary>
	/// In draw mode the checks run in this order: a full bag offers to open the item bag; in pools
	/// 1 and 2 an owned key asks to spend it; otherwise crystal below the cost shows the lack box,
	/// and enough crystal asks for confirmation unless that box was suppressed. Example: pool 2
	/// with no dragon keys, 50 crystal and a cost of 100 shows the lack-crystal box. In stop mode
	/// the press ends the spin for the next Update.
	/// </summary>
	public void OnOneTime()
    {
		if(Using == true){
			if(isSwichBtnLottery == true){
				PackObjContainer packFrom = Module<ItemBag>.Instance.Container;
				if (packFrom.GetEmptyCount() <= 0)
		        {
					UIMsgCenter.MsgBox(Localization.GetString("autobattle_bagfull") , UIMsgBox.ButtonType.YESNO, EnsureTransfer);
		            return;
		        } else {
					if(CurrentUI == 1){
						if(Key_Hero_Num>=1){
							ShowCostKeyHero();
							return;
						}
					} else if(CurrentUI == 2){
						if(Key_Dragon_Num>=1){
							ShowCostKeyDragon();
							return;
						}
					} else if(CurrentUI == 3){
					}
					Player player = Module<CharacterManager>.Instance.MasterPlayer();
					UInt32 Crystal_Num_Tmp = player.GetAttribute( CONSTANT.LIFEATT_GOLD );
					if(Crystal_Num_Tmp < Crystal_Cost_Num){
						ShowLackCrystal();
					} else {
						if(_notifyCostCrystal){
							ShowCostCrystal();
						} else {
							startLottery();
						}
					}
				}
			} else {
				isStartLottery = false;
				isCountFinish = true;
			}
		}
    }
	
	public void ShowCostKeyHero()
    {
		UIMsgCenter.MsgBox(Localization.GetString("lottery_cost_key_hero"), UIMsgBox.ButtonType.YESNO, OnCostKeyHero, null, Localization.GetString("yes"));
    }
	
	/// <summary>
	/// Only YES starts the draw; any other result leaves the screen as it is.
	/// </summary>
	public void OnCostKeyHero(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ButtonResultID.YES)
        {
			startLottery();
            return;
        }
    }
	
	public void ShowCostKeyDragon()
    {
		UIMsgCenter.MsgBox(Localization.GetString("lottery_cost_key_dragon"), UIMsgBox.ButtonType.YESNO, OnCostKeyDragon, null, Localization.GetString("yes"));
    }
	
	public void OnCostKeyDragon(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ButtonResultID.YES)
        {
			startLottery();
            return;
        }
    }
	
	/// <summary>
	/// Cleared when the crystal confirmation is accepted with its check box ticked, and not set
	/// again by this class, so later draws start without that box.
	/// </summary>
	bool _notifyCostCrystal = true;
	
	public void ShowCostCrystal()
    {
		UIMsgCenter.MsgBox(Localization.GetString("lottery_cost_crystal"), UIMsgBox.ButtonType.YESNO_CHECK, OnCostCrystal, null, Localization.GetString("yes"));
    }
	
	public void OnCostCrystal(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ButtonResultID.YES)
        {
			if(result.Checked){
				_notifyCostCrystal = false;
			}
			startLottery();
            return;
        }
    }
	
	public void ShowLackCrystal ()
    {
		UIMsgCenter.MsgBox(Localization.GetString("generic_lack_crystal"), UIMsgBox.ButtonType.YESNO, OnLackCrystal, null, Localization.GetString("generic_button_charge"));
    }
	
	/// <summary>
	/// YES opens the Recharge block; any other result does nothing.
	/// </summary>
	public void OnLackCrystal(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ButtonResultID.YES)
        {
            MainUI.Instance.ShowUIBlock("Recharge", true);
        }
    }
	
	/// <summary>
	/// Answer to the full-bag message: YES toggles the item bag screen.
	/// </summary>
	private void EnsureTransfer(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ButtonResultID.YES)
        {
            MainUI.Instance.ToggleUIBlock("ItemBagUI");
        }
    }
	
	/// <summary>
	/// OnBack and OnClose both toggle LotteryUI_Main, so they behave the same.
	/// </summary>
	public void OnBack()
    {
		 MainUI.Instance.ToggleUIBlock("LotteryUI_Main");
    }
	public void OnClose()
    {
		MainUI.Instance.ToggleUIBlock("LotteryUI_Main");
    }
	
	/// <summary>
	/// Hides only the result dialog; the wheel stays where it stopped.
	/// </summary>
	public void OnContinue()
    {
		DialogResult.SetActiveRecursively(false);
    }

	void OnShowDragonTip ()
    {
		// The bracketed hex codes are NGUI colour tags for the text that follows; the price line
		// always shows a fixed 0.
		string tips = "[18AADB]"+Localization.GetString("lottery_key_dragon");
		tips = tips + "\n\n[CC6600]"+Localization.GetString("lottery_key_dragon_tip");
		tips = tips + "\n\n[FFCC00]"+ Localization.GetString("price") +"  0";
		
        UITextTip.Instance.ShowText(tips, null, null, null, null);
    }
	
	void OnShowHeroTip ()
    {
		string tips = "[18AADB]"+Localization.GetString("lottery_key_hero");
		tips = tips + "\n\n[CC6600]"+Localization.GetString("lottery_key_hero_tip");
		tips = tips + "\n\n[FFCC00]"+ Localization.GetString("price") +"  0";
		
        UITextTip.Instance.ShowText(tips, null, null, null, null);
    }
	
	/// <summary>
	/// A single-line tip with one colour tag, with no price line.
	/// </summary>
	void OnShowGoldTip ()
    {
		string tips = "[18AADB]"+Localization.GetString("tips_coin");
        UITextTip.Instance.ShowText(tips, null, null, null, null);
    }
	
	void OnShowCrystalTip ()
    {		
		string tips = "[18AADB]"+Localization.GetString("tips_crystal");
        UITextTip.Instance.ShowText(tips, null, null, null, null);
    }
}
