using System.Collections.Generic;
using UnityEngine;

/// <summary>The dungeon's panel at the top right of the screen, one kind a gameplay (TopRightUI_N).</summary>
public static class TopRightUIManager
{
    /// <summary>The panels shown so far: a hidden one is not found by name.</summary>
    static readonly Dictionary<int, GameObject> Panels = new Dictionary<int, GameObject>();

    /// <summary>
    /// GameObject.Find skips inactive objects, so the dictionary keeps hidden panels reachable. The
    /// bool test skips entries that were destroyed.
    /// </summary>
    static GameObject Find(int ui)
    {
        GameObject panel;
        return Panels.TryGetValue(ui, out panel) && panel ? panel : GameObject.Find("TopRightUI_" + ui);
    }

    public static void Show(int ui)
    {
        GameObject panel = Find(ui);
        if (panel == null)
        {
            // When no panel exists anywhere, an empty object is made under this name.
            panel = new GameObject("TopRightUI_" + ui);
        }
        Panels[ui] = panel;
        panel.SetActive(true);
    }

    /// <summary>Hides the panel; destroy drops it for good.</summary>
    public static void Hide(int ui, bool destroy)
    {
        GameObject panel = Find(ui);
        if (panel == null)
        {
            return;
        }
        if (destroy)
        {
            Object.Destroy(panel);
        }
        else
        {
            panel.SetActive(false);
        }
    }
}
