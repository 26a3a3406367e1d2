using UnityEngine;

/// <summary>The tip a widget shows: its text, a Localization key unless Localized is off.</summary>
public class UITipObject : MonoBehaviour
{
    public string Text;
    public bool Localized = true;
}
