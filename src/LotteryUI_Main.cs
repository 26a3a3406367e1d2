/*
 * Hub screen that lists the three lottery pools and shows the player's money and keys. Opening it
 * resets LotteryUI_Content.CurrentUI to 0 and refreshes the labels. Each goToPlace method sets
 * CurrentUI to 1, 2 or 3 and then shows the LotteryUI_Content block, which reads that value when
 * it opens to load the pool. The tip handlers build the same colour-tagged texts as the content
 * screen.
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

public class LotteryUI_Main : MonoBehaviour {
	public GameObject BtnPlace_Hero;
	public GameObject BtnPlace_Dragon;
	public GameObject BtnPlace_God;
	public UILabel GoldLabel;
	public UILabel CystalLabel;
	public UILabel HeroKeyLabel;
	public UILabel DragonKeyLabel;

    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
	public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened == true)
        {
			// 0 selects no pool, so the content screen keeps its earlier data until one of the
			// three places sets a pool.
			LotteryUI_Content.CurrentUI = 0;
            RefreshMoney();
        }
        else
        {
        }
    }
	private void goToPlaceHero()
    {
		// CurrentUI has to be set before ShowUIBlock, because the content block reads it in its
		// own OnUIToggle when it opens.
		LotteryUI_Content.CurrentUI = 1;
        MainUI.Instance.ShowUIBlock("LotteryUI_Content", true);
		Debug.Log("TEST : goToPlaceHero");
    }
	
	private void goToPlaceDragon()
    {
		// Same order as goToPlaceHero, selecting pool 2.
		LotteryUI_Content.CurrentUI = 2;
        MainUI.Instance.ShowUIBlock("LotteryUI_Content", true);
		Debug.Log("TEST : goToPlaceDragon");
    }
	
	private void goToPlaceGod()
    {
		// Same order, selecting pool 3, which has no key.
		LotteryUI_Content.CurrentUI = 3;
        MainUI.Instance.ShowUIBlock("LotteryUI_Content", true);
		Debug.Log("TEST : goToPlaceGod");
    }
	
	/// <summary>
	/// Reads the same money and key values as LotteryUI_Content.RefreshMoney, but keeps the key
	/// counts local because nothing here reuses them. It also rescales the three title children to
	/// 28 with z 0, so children named title1, title2 and title3 must exist under the matching
	/// buttons, or Find returns null.
	/// </summary>
	public void RefreshMoney()
    {
        Player player = Module<CharacterManager>.Instance.MasterPlayer();
		GoldLabel.text = DRAVEVANHelper.ShortenNumberString(player.GetAttribute(CONSTANT.LIFEATT_COPPER));
		CystalLabel.text = DRAVEVANHelper.ShortenNumberString(player.GetAttribute(CONSTANT.LIFEATT_GOLD));	
		
		PackObjContainer packFrom = Module<ItemBag>.Instance.Container;
		int Key_Hero_Num = packFrom.GetSameItemCount((short)Module<LotteryManager>.Instance.getHeroKeyID());
        HeroKeyLabel.text = Convert.ToString(Key_Hero_Num);
		int Key_Dragon_Num = packFrom.GetSameItemCount((short)Module<LotteryManager>.Instance.getDragonKeyID());
		DragonKeyLabel.text = Convert.ToString(Key_Dragon_Num);
		
		BtnPlace_Hero.transform.Find("title1").localScale = new Vector3(28f, 28f, 0f);
		BtnPlace_Dragon.transform.Find("title2").localScale = new Vector3(28f, 28f, 0f);
		BtnPlace_God.transform.Find("title3").localScale = new Vector3(28f, 28f, 0f);
    }
	
	void OnShowDragonTip ()
    {
		// Colour tags split the tip into three coloured parts: name, description and a price line
		// that is always 0.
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
	
	void OnShowGoldTip ()
    {
		// A single coloured line for the coin tip.
		string tips = "[18AADB]"+Localization.GetString("tips_coin");
        UITextTip.Instance.ShowText(tips, null, null, null, null);
    }
	
	void OnShowCrystalTip ()
    {		
		string tips = "[18AADB]"+Localization.GetString("tips_crystal");
        UITextTip.Instance.ShowText(tips, null, null, null, null);
    }
}
