/*
 * Shows one equipment slot of a character panel. Reset fills it from the worn object or a
 * placeholder. FlashCell then searches the item bag for drawings whose assemble data lists the
 * worn item as preID, and if one qualifies and the cell is usable, animates an assemble overlay. A
 * click shows a tip whose button runs the double-click action: it opens the assemble UI with the
 * chosen drawing, or takes the item off the role centred in CharactorView. CheckTimeLimit keeps
 * the chosen drawing in _drawing for OnCellDoubleClick.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.GameLogic.GameModules.EquipModule;
using Assets.GameLogic.GameModules.ItemBagModule;

/// <summary>
/// 显示角色已装备的物品
/// </summary>
public class WearEquipCell : IconCell
{
    /// <summary>
    /// 物品容器中该物品的引用
    /// </summary>
    public PackObject CellObject { get; set; }
    /// <summary>
    /// 品质框
    /// </summary>
    public UISprite QualityBG;
    /// <summary> 
    /// 可制造图片
    /// </summary>
    public UISprite AssembleBG;
    /// <summary>
    /// 是否要闪动制造格子
    /// </summary>
    private bool _flash = false;
    /// <summary>
    /// Step of the hammer animation, +1 or -1; it is not reset when the animation restarts.
    /// </summary>
    private int _flashDirection = 1;
    private int _flashIndex = 0;
    /// <summary>
    /// False makes the cell read-only, with no dragging, no tip button, no double-click action and
    /// no assemble overlay.
    /// </summary>
    private bool _usable = true;
    /// <summary>
    /// 图纸的物品数据
    /// </summary>
    private ItemObj _drawing;

    /// <summary>
    /// Drawings that pass the level check and match the worn item; CheckAssembleEnable rebuilds
    /// this list on every call.
    /// </summary>
    List<ItemObj> _drawings = new List<ItemObj>();
    public bool Flash { get { return _flash; } }
    /// <summary>
    /// Panel index from Reset, reported to CharactorView during the assemble tutorial.
    /// </summary>
    int _panelIndex; 
    /// <summary>
    /// 将该格子遮盖并重置格子的状态
    /// </summary>
    public void Reset(PackObject obj, int ocupation, int index, bool usable = true)
    {
        _panelIndex = index;
        CellObject = obj;
        _usable = usable;
        if (obj == null)
        {
            // An empty slot shows a placeholder. For slot 2 it depends on ocupation: 1, 4 or 8
            // give weapon_bg_1, 3, 5 or 6 give weapon_bg_2, and anything else gives weapon_bg_3.
            if (Index != 2)
            {
                IconSprite.spriteName = "equip_iconbg" + Index;
            }
            else
            {
                int _type = 0;
                if (ocupation == 1 || ocupation == 4 || ocupation == 8)
                {
                    _type = 1;
                }
                else if (ocupation == 3 || ocupation == 5 || ocupation == 6)
                {
                    _type = 2;
                }
                else
                {
                    _type = 3;
                }
                IconSprite.spriteName = "weapon_bg_" + _type;
            }
            QualityBG.color = GameDefines.QualityBGColor(0);
        }
        else
        {
            // A position mismatch is only logged, and the item is still shown.
            if (obj.Pos != this.Index)
            {
                Debug.LogError("Error Item Pos.");
            }
            // 装备
            IconSprite.spriteName = PackObjManager.GetItemIcon(obj.Data.iconID);
            QualityBG.color = GameDefines.QualityBGColor(obj.Data.quality);
        }

        // Every reset re-evaluates the assemble overlay for the new object.
        FlashCell();
    }

    /// <summary>
    /// 存在物品就能被选中
    /// </summary>
    /// <returns></returns>
    public override bool IsSelectable()
    {
        return CellObject != null;
    }
    public override bool IsDragable()
    {
        // Only a usable cell holding an object can be dragged.
        if (_usable)
        {
            return CellObject != null;
        }
        else
        {
            return false;
        }
    }
    /// <summary> 
    /// 单击回调，响应单击事件，显示装备tip
    /// </summary>
    protected override void OnCellClick()
    {
        // Tips appear only for an EquipObj. The button label is assemble when flashing and
        // take-off otherwise, and the button calls OnCellDoubleClick; unusable cells get a tip
        // without a button.
        if (CellObject != null)
        {
            string tipText = CellObject.GetTipText();
            if (_flash)
            {
                if (_usable)
                {
                    EquipObj equip = CellObject as EquipObj;
                    if (equip != null)
                    {
                        UITextTip.Instance.ShowText(tipText, Localization.GetString("role_assemble"), gameObject, "OnCellDoubleClick", equip);
                    }
                }
                else
                {
                    EquipObj equip = CellObject as EquipObj;
                    if (equip != null)
                    {
                        UITextTip.Instance.ShowText(tipText, null, null, null, equip);
                    }
                }
            }
            else
            {
                if (_usable)
                {
                    EquipObj equip = CellObject as EquipObj;
                    if (equip != null)
                    {
                        UITextTip.Instance.ShowText(tipText, Localization.GetString("role_equipoff"), gameObject, "OnCellDoubleClick", equip);
                    }
                }
                else
                {
                    EquipObj equip = CellObject as EquipObj;
                    if (equip != null)
                    {
                        UITextTip.Instance.ShowText(tipText, null, null, null, equip);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 回复准备制造格子
    /// </summary>
    IEnumerator FlashAssembleBG()
    {
        // Ping-pongs the sprite suffix every 0.1 seconds. Starting from 0 it shows 1, 2, 3, 3, 2,
        // 1, 1, 2, and so on, because each turn clamps and repeats the end value.
        _flashIndex = 0;
        while (true)
        {
            _flashIndex = _flashIndex + _flashDirection;
            if (_flashDirection == 1 && _flashIndex > 3)
            {
                _flashIndex = 3;
                _flashDirection = -1;
            }
            if (_flashDirection == -1 && _flashIndex < 1)
            {
                _flashIndex = 1;
                _flashDirection = 1;;
            }
            AssembleBG.spriteName = "assemble_hammer" + _flashIndex;
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// 闪动制造格子
    /// </summary>
    /// <param name="flash"></param>
    public void FlashAssembleCell(bool flash)
    {
        // Turning on always restarts the animation from index 0; turning off clears _flash, stops
        // the animation and hides the overlay.
        if (flash)
        {
            if (!_flash)
            {
                StopCoroutine("FlashAssembleBG");
                _flash = true;
                AssembleBG.enabled = true;
                StartCoroutine("FlashAssembleBG");
            }
            else
            {
                StopCoroutine("FlashAssembleBG");
                AssembleBG.enabled = true;
                StartCoroutine("FlashAssembleBG");
            }
        }
        else
        {
            _flash = false;
            StopCoroutine("FlashAssembleBG");
            AssembleBG.enabled = false;
        }
    }
    /// <summary>
    /// 如果有图纸在此时被双击则打开制造面板
    /// 否则卸下装备
    /// </summary>
    protected override void OnCellDoubleClick()
    {
        // Unusable cells ignore double clicks.
        if (_usable)
        {
            if (_flash)
            {
                // Hands the chosen drawing and the worn item to EquipManager, and stops the
                // flashing, before opening the assemble UI.
                EquipManager equipManager = Module<EquipManager>.Instance;
                equipManager.Entrance = EquipManager.EntranceType.CharactorView;
                equipManager.CurrentOpenType = EquipAssembleView.OpenType.wearEquip;
                equipManager.CurrentDrawing = _drawing;
                EquipObj equip = CellObject as EquipObj;
                equipManager.Equip = equip;
                FlashAssembleCell(false);
                MainUI.Instance.ToggleUIBlock("EquipAssemble");
            }
            else
            {
                // Takes the item off the role shown on CharactorView's centred panel, so it relies
                // on that view existing with a centred panel.
                if (CellObject != null)
                    ItemBag.Instance.EquipOff(-1, Index, CharactorView.Instance.GetCurrentRole().RoleDynamicInfo.m_dwRoleID);
            }
        }
    }
    /// <summary>
    /// 按照引导配置的颜色闪烁格子背景颜色
    /// </summary>
    /// <returns></returns>
    IEnumerator FlashCellBG()
    {
        // Starts on SelectedBG and alternates every 0.3 seconds until FlashCell(false) stops it
        // and restores NormalBG.
        bool showNormal = false;
        while (true)
        {
            BGSprite.spriteName = showNormal ? NormalBG : SelectedBG;
            showNormal = !showNormal;
            yield return new WaitForSeconds(0.3f);
        }
    }
    public void FlashCell(bool flash)
    {
        if (flash)
        {
            StartCoroutine("FlashCellBG");
        }
        else
        {
            StopCoroutine("FlashCellBG");
            BGSprite.spriteName = NormalBG;
        }
    }
    /// <summary>
    /// Flashes the assemble overlay only when a drawing applies and the cell is usable. During the
    /// assemble tutorial it also points the prompt at this cell and records the panel index.
    /// </summary>
    private void FlashCell()
    {
        PackObject obj = CellObject;
        if (obj != null)
        {
            EquipObj equip = CellObject as EquipObj;
            TeachingManager teaching = TeachingManager.Instance ;
            if (CheckAssembleEnable(equip) && _usable)
            {
                
                FlashAssembleCell(true);
                if (teaching.Prompt == PromptType._assemble) 
                {
                    TeachingManager.Instance.showHorizonPrompt(this.gameObject, 150, showMode._right);
                    teaching.setHorizonText(Localization.GetString("teach_assemble_open"));
                    // Lets CharactorView.RefreshSel centre this cell's panel.
                    CharactorView.Instance.CurrentPanelIndex = _panelIndex;
                }
            }
            else
            {
                FlashAssembleCell(false);
            }
        }
        else
        {
            FlashAssembleCell(false);
        }
    }
    /// <summary>
    /// 检查该装备是否可制造
    /// </summary>
    /// <param name="equip"></param>
    bool CheckAssembleEnable(EquipObj equip)
    {
        // Collects every drawing that passes the level check and has assemble data whose preID
        // equals the worn item's ID. A null equip returns false with the list emptied.
        _drawings.Clear();//修改为只存储等级满足的图纸
        bool enable = false;
        if (equip != null)
        {
            List<ItemObj> dict = ItemBag.Instance.GetDrawingDict();
            foreach (ItemObj drawing in dict)
            {
                bool meetCondition = EquipManager.Instance.CheckLevel(drawing);
                if (meetCondition&&EquipManager.Instance.GetAssembleData(drawing.Data.ID) != null && equip.Data.ID == EquipManager.Instance.GetAssembleData(drawing.Data.ID).preID)
                {
                    enable = true;
                    _drawings.Add(drawing);
                }
            }
            if (_drawings.Count > 0)
            {
                // A match alone is not enough; the result is whatever CheckTimeLimit decides.
                enable = CheckTimeLimit();
            }
        }
        return enable;
    }
    /// <summary>
    /// Chooses _drawing, preferring the first drawing with TimeFlag 1 for which CheckItemTime
    /// returns false, then the first drawing with any other TimeFlag. A TimeFlag-1 drawing that
    /// fails the first test is never chosen.
    /// </summary>
    bool CheckTimeLimit()
    {
        _drawing = null;
        //先添加限时图纸  
        foreach (ItemObj itemObj in _drawings)//有期限再判定
        {
            if (itemObj.TimeFlag == 1 && !ItemBag.Instance.CheckItemTime(itemObj))
            {
                _drawing = itemObj;
                return true;
            }
        }
        if (_drawing == null)
        {
            foreach (ItemObj itemObj in _drawings)
            {
                if (itemObj.TimeFlag != 1)//无期限锁定
                {
                    _drawing = itemObj;
                    break;
                }
            }
        }
        return _drawing != null ? true : false;
    }
}
