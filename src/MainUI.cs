using System.Collections.Generic;
using UnityEngine;

/// <summary>The main screen: holds the UI blocks (child objects by name) and opens and closes them.</summary>
public class MainUI : MonoBehaviour
{
    public static MainUI Instance;

    public MainUIButtonController ButtonController;

    /// <summary>The blocks in the order they were opened.</summary>
    List<UIBlock> _stack = new List<UIBlock>();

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
            Show(block, show);
        }
    }

    /// <summary>Opens or closes a block: closing an open one also closes the blocks opened after it, but those kept in the stack.</summary>
    void Show(UIBlock block, bool show)
    {
        // a screen already closed: its views hear nothing
        if (!show && !block.Opened)
        {
            return;
        }
        int index = block.Opened ? _stack.IndexOf(block) : -1;
        _stack.Remove(block);
        // those opened after it, taken before its views hear the closing (they may close others)
        List<UIBlock> above = show || index < 0 ? new List<UIBlock>() : _stack.GetRange(index, _stack.Count - index);
        block.Show(show);
        if (show)
        {
            _stack.Add(block);
        }
        foreach (UIBlock over in above)
        {
            if (over.Opened && !over.KeepInStack)
            {
                Show(over, false);
            }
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
            Show(block, !block.Opened);
        }
    }

    /// <summary>A city button's click (its UIButtonMessage sends the button): opens or closes the block named as the button.</summary>
    public void ToggleUIBlock(GameObject button)
    {
        ToggleUIBlock(button.name);
    }
}
