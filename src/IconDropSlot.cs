using UnityEngine;

/// <summary>A place an IconCell can be dropped on; CanDropIn decides whether the cell may go there.</summary>
public class IconDropSlot : MonoBehaviour
{
    protected virtual bool CanDropIn(IconCell cell)
    {
        return false;
    }

    protected virtual void OnDropedIn(IconCell cell)
    {
    }

    /// <summary>NGUI's drop: go is the dragged object (null: the cell whose drag started last).</summary>
    void OnDrop(GameObject go)
    {
        IconCell cell = go != null ? go.GetComponent<IconCell>() : IconCell.DragingCell;
        IconCell.DragingCell = null;
        if (cell == null)
        {
            return;
        }
        if (CanDropIn(cell))
        {
            OnDropedIn(cell);
        }
        else
        {
            Debug.Log(name + " refuses " + cell.name);
        }
    }
}
