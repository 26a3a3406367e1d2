using UnityEngine;

/// <summary>A cell showing an icon (an item, a tattoo, a buddy): clicked it is selected, double-clicked used, and it can be dragged onto an IconDropSlot.</summary>
public class IconCell : MonoBehaviour
{
    public static IconCell SelectedCell;
    /// <summary>The cell being dragged, until it is dropped.</summary>
    public static IconCell DragingCell;

    public int Index;
    public UISprite IconSprite;
    public UILabel NameLabel;
    public UISprite BGSprite;
    public string NormalBG = "icon_bg";
    public string SelectedBG = "icon_bg_hl";

    public virtual bool IsSelectable()
    {
        return true;
    }

    public virtual bool IsDragable()
    {
        return false;
    }

    protected virtual void OnCellClick()
    {
    }

    protected virtual void OnCellDoubleClick()
    {
    }

    public void Select(bool select)
    {
        if (select && SelectedCell != null && SelectedCell != this)
        {
            SelectedCell.Select(false);
        }
        SelectedCell = select ? this : (SelectedCell == this ? null : SelectedCell);
        BGSprite.spriteName = select ? SelectedBG : NormalBG;
    }

    void OnClick()
    {
        if (IsSelectable())
        {
            Select(true);
            OnCellClick();
        }
    }

    void OnDoubleClick()
    {
        OnCellDoubleClick();
    }

    void OnDragStart()
    {
        DragingCell = IsDragable() ? this : null;
    }
}
