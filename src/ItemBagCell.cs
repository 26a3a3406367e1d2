/*
 * A bag cell bound to one pack object. Reset swaps in the object at the cell's Index and redraws
 * the icon and name, and an empty cell can't be selected or dragged. A click shows the item's tip,
 * and a double click or the tip's button puts an equipment on.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.PackModule;

/// <summary>A cell of the item bag.</summary>
public class ItemBagCell : IconCell
{
    public PackObject CellObject { get; set; }

    public void Reset(PackObject obj)
    {
        CellObject = obj;
        IconSprite.spriteName = obj != null ? PackObjManager.GetItemIcon(obj.Data.iconID) : string.Empty;
        NameLabel.text = obj != null ? obj.Data.name : string.Empty;
    }

    public override bool IsSelectable()
    {
        return CellObject != null;
    }

    public override bool IsDragable()
    {
        return CellObject != null;
    }

    protected override void OnCellClick()
    {
        // This runs only after IsSelectable, so CellObject is set; the tip's button, labelled only
        // for equipment, sends OnCellDoubleClick back to this cell.
        UITextTip.Instance.ShowText(CellObject.GetTipText(), CellObject is EquipObj ? Localization.GetString("role_equipon") : null, gameObject, "OnCellDoubleClick", CellObject);
    }

    protected override void OnCellDoubleClick()
    {
        UseFitOperation();
    }

    /// <summary>Does what fits the item: an equipment is worn by the hero the character screen shows (the master while it is closed).</summary>
    public void UseFitOperation()
    {
        if (CellObject is EquipObj)
        {
            Player role = CharactorView.Instance != null && CharactorView.Instance.isShow ? CharactorView.Instance.GetCurrentRole() : Module<CharacterManager>.Instance.MasterPlayer();
            // Index is the bag place the equipment is taken from.
            Module<ItemBag>.Instance.EquipOn(Index, -1, role.GetRoleID());
        }
    }
}
