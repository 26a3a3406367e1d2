// Stand-in for the Interactive Pickers add-on of NGUI (IPCycler, IPTextPicker): a wheel of picker elements.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The element list of a picker wheel: title, label and sprites of each element.</summary>
public class IPTextPicker : MonoBehaviour
{
    readonly List<string[]> _elements = new List<string[]>();
    int _index;

    public string CurrentLabelTitle
    {
        get { return _index < _elements.Count ? _elements[_index][0] : string.Empty; }
    }

    public int getElementCount()
    {
        return _elements.Count;
    }

    public void RemoveElementAtIndex(int index)
    {
        _elements.RemoveAt(index);
    }

    public void EditElement(int index, string title, string label, string sprite, string highlight, string frame, string background, string quality)
    {
        while (_elements.Count <= index) _elements.Add(null);
        _elements[index] = new[] { title, label, sprite, highlight, frame, background, quality };
    }

    public void InsertElement(int index, string title, string label, string sprite, string highlight, string frame, string background, string quality)
    {
        _elements.Insert(index, new[] { title, label, sprite, highlight, frame, background, quality });
    }

    public void ResetPickerAtContentIndex(int index)
    {
        _index = index;
    }
}

/// <summary>The turning wheel of a picker.</summary>
public class IPCycler : MonoBehaviour
{
    public bool Spinning;

    public void Scroll(float speed)
    {
    }

    public void ScrollWheelStartOrStop(bool start)
    {
        Spinning = start;
    }

    public void CenterOnChild()
    {
    }
}
