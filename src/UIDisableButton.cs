using UnityEngine;

/// <summary>A button that can be disabled: its UIButtonMessage and its image stop, and a click shows the tip it was disabled with.</summary>
public class UIDisableButton : MonoBehaviour
{
    private string _tip;

    public bool Enabled { get; set; } = true;

    public void EnableButton(bool enable, string tip = null)
    {
        UIButtonMessage button = GetComponent<UIButtonMessage>();
        if (button != null)
        {
            button.enabled = enable;
        }
        UIImageButton image = GetComponent<UIImageButton>();
        if (image != null)
        {
            image.enabled = enable;
        }
        _tip = enable ? null : tip;
        Enabled = enable;
    }

    void OnClick()
    {
        if (!string.IsNullOrEmpty(_tip))
        {
            UIMsgCenter.Notify(_tip);
        }
    }
}
