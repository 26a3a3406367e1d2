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

/// <summary>The turning wheel of a picker. It calls the listeners that the scene gives it, methods of notifyTarget (the add-on's
/// onCyclerSelectionStarted, onCenterOnChildStarted and onCyclerStopped): a spin started, a recentring started, and, some frames
/// after it was told to stop, the wheel stopped.</summary>
public class IPCycler : MonoBehaviour
{
    public bool Spinning;
    public GameObject notifyTarget;
    public string onCyclerSelectionStarted, onCenterOnChildStarted, onCyclerStopped;
    const int StopFrames = 10;
    int _stopping;

    public void Scroll(float speed)
    {
    }

    public void ScrollWheelStartOrStop(bool start)
    {
        Spinning = start;
        _stopping = start ? 0 : StopFrames;
        if (start) Notify(onCyclerSelectionStarted);
    }

    public void CenterOnChild()
    {
        Notify(onCenterOnChildStarted);
    }

    void Update()
    {
        if (_stopping > 0 && --_stopping == 0) Notify(onCyclerStopped);
    }

    void Notify(string listener)
    {
        if (notifyTarget != null && !string.IsNullOrEmpty(listener)) notifyTarget.SendMessage(listener, SendMessageOptions.DontRequireReceiver);
    }
}
