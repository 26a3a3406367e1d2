/*
 * Shows one tattoo-bag slot. With an object, it sets the icon and tip text; when empty, it clears
 * both and the cell cannot be dragged.
 */
using Assets.GameLogic.GameModules.PackModule;

/// <summary>A cell of the tattoo bag.</summary>
public class TattooBagCell : IconCell
{
    public PackObject CellObject { get; set; }

    public void Reset(PackObject obj)
    {
        CellObject = obj;
        IconSprite.spriteName = obj != null ? PackObjManager.GetItemIcon(obj.Data.iconID) : string.Empty;
        NameLabel.text = obj != null ? obj.GetTipText() : string.Empty;
    }

    public override bool IsDragable()
    {
        return CellObject != null;
    }
}
