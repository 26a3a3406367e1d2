/*
 * A single tip holds the text, an optional button caption, and the object and message name the
 * button sends. Instance builds a bare tip on first use when none exists. ShowText fills it and
 * shows it, and OnButton hides it before sending the message.
 */
using UnityEngine;

/// <summary>The tip shown for a clicked item: its text and, where given, a button that sends functionName to target.</summary>
public class UITextTip : MonoBehaviour
{
    static UITextTip _instance;

    public UILabel TipLabel;
    public UILabel ButtonLabel;

    GameObject _target;
    string _functionName;

    public static UITextTip Instance
    {
        get
        {
            // Unity's bool test is also false for a destroyed object, so a tip destroyed with its
            // scene is rebuilt here.
            if (!_instance)
            {
                _instance = new GameObject("UITextTip").AddComponent<UITextTip>();
                _instance.TipLabel = _instance.gameObject.AddComponent<UILabel>();
                _instance.ButtonLabel = new GameObject("Button").AddComponent<UILabel>();
                _instance.ButtonLabel.transform.parent = _instance.transform;
            }
            return _instance;
        }
    }

    public void ShowText(string text, string buttonText, GameObject target, string functionName, object param, bool mask = false, bool autoHide = false, bool center = false)
    {
        Debug.Log("Tip: " + text);
        TipLabel.text = text;
        ButtonLabel.text = buttonText ?? string.Empty;
        // A null buttonText hides the button.
        ButtonLabel.gameObject.SetActive(buttonText != null);
        _target = target;
        _functionName = functionName;
        gameObject.SetActive(true);
    }

    void OnButton()
    {
        gameObject.SetActive(false);
        if (_target != null)
        {
            _target.SendMessage(_functionName);
        }
    }
}
