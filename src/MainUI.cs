using UnityEngine;

/// <summary>The main screen: holds the UI blocks (child objects by name) and opens and closes them.</summary>
public class MainUI : MonoBehaviour
{
    public static MainUI Instance;

    public MainUIButtonController ButtonController;

    void Awake()
    {
        Instance = this;
    }

    public UIBlock GetUIBlock(string name)
    {
        Transform t = transform.Find(name);
        return t == null ? null : t.GetComponent<UIBlock>();
    }

    public void ShowUIBlock(string name, bool show)
    {
        UIBlock block = GetUIBlock(name);
        if (block != null)
        {
            block.Show(show);
        }
    }

    /// <summary>Shows the main UI again where a screen over it (world map, battle) may have hidden it.</summary>
    public void showMainUIbyMaster()
    {
        gameObject.SetActive(true);
    }

    public void ToggleUIBlock(string name)
    {
        UIBlock block = GetUIBlock(name);
        if (block != null)
        {
            block.Show(!block.Opened);
        }
    }

    /// <summary>A city button's click (its UIButtonMessage sends the button): opens or closes the block named as the button.</summary>
    public void ToggleUIBlock(GameObject button)
    {
        ToggleUIBlock(button.name);
    }
}
