using UnityEngine;

/// <summary>A colour swatch of the army-group flag (its place in AGInfoView.colors, from 1, is its colour index); Reset clears its selection mark.</summary>
public class ColorSelect : MonoBehaviour
{
    public GameObject Selected;

    public void Reset()
    {
        Selected.SetActive(false);
    }

    /// <summary>A click makes the swatch's colour the flag's: the view shows it, then this swatch is marked.</summary>
    void OnClick()
    {
        AGInfoView view = AGInfoView.Instance;
        view.ColorIndex = System.Array.IndexOf(view.colors, this) + 1;
        view.color = GetComponent<UISprite>().color;
        view.SendMessage("SwitchColor");
        Selected.SetActive(true);
    }
}
