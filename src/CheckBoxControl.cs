using System;
using UnityEngine;

/// <summary>Three check boxes of which one is chosen (the auto battle's 1, 6 or 12 rounds).</summary>
public class CheckBoxControl : MonoBehaviour
{
    public enum SelectResult
    {
        Result1,
        Result2,
        Result3
    }

    public SelectResult Selected;

    /// <summary>A box's button: the box named as its result is chosen.</summary>
    void OnSelect(GameObject box)
    {
        Selected = (SelectResult)Enum.Parse(typeof(SelectResult), box.name);
    }
}
