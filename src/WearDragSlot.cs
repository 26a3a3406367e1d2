/*
 * Accepts drops onto a worn-equipment slot. CanDropIn admits only an item-bag cell holding
 * equipment whose type matches this slot, and OnDropedIn hands the equipping to that cell's fit
 * operation.
 */
using UnityEngine;
using Assets.GameLogic;
using Assets.GameLogic.GameModules.PackModule;
using Assets.Core.Helper;

/// <summary>
/// 装备面板的拖放槽组件
/// </summary>
public class WearDragSlot : IconDropSlot
{
    /// <summary>
    /// Sibling cell whose Index identifies the slot; CanDropIn reads it.
    /// </summary>
    WearEquipCell _cell;
    void Start()
    {
        _cell = GetComponent<WearEquipCell>();
    }
    protected override bool CanDropIn(IconCell cell)
    {
        ItemBagCell itemCell = cell as ItemBagCell;
        // Item type minus TypeEquip must equal the slot index; for example, an item of type
        // TypeEquip + 2 fits only slot 2.
        return itemCell != null && itemCell.CellObject is EquipObj && itemCell.CellObject.Data.type - Assets.GameLogic.Data.ItemData.TypeEquip == _cell.Index;
    }
    /// <summary>
    /// 拖动装备成功的回调
    /// </summary>
    /// <param name="cell"></param>
    protected override void OnDropedIn(IconCell cell)
    {
        ItemBagCell itemCell = cell as ItemBagCell;
        if (itemCell)
        {
            EquipObj obj = itemCell.CellObject as EquipObj;
            if (obj != null)
            {
                itemCell.UseFitOperation();
            }
        }
    }
}
