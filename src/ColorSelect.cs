using UnityEngine;

/// <summary>A colour swatch of the army-group flag; Reset clears its selection mark.</summary>
public class ColorSelect : MonoBehaviour
{
    public GameObject Selected;

    public void Reset()
    {
        Selected.SetActive(false);
    }
}
