using UnityEngine;

/// <summary>A table of icon cells: the IconCell children, in child order.</summary>
public class CellTable : MonoBehaviour
{
    public int CellCount
    {
        get { return GetComponentsInChildren<IconCell>(true).Length; }
    }

    /// <summary>Shows the first count cells and hides the rest.</summary>
    public void SetCellCount(int count)
    {
        IconCell[] cells = GetComponentsInChildren<IconCell>(true);
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].gameObject.SetActive(i < count);
        }
    }

    public IconCell GetCell(int index)
    {
        return GetComponentsInChildren<IconCell>(true)[index];
    }
}
