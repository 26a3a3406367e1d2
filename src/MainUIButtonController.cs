using UnityEngine;

/// <summary>The main screen's bar of function buttons, which folds away and out.</summary>
public class MainUIButtonController : MonoBehaviour
{
    public GameObject Buttons;

    /// <summary>Lets the buttons be clicked (true) or not, while a screen plays over them.</summary>
    public void EnableCollider(bool enable)
    {
        foreach (Collider c in Buttons.GetComponentsInChildren<Collider>())
        {
            c.enabled = enable;
        }
    }

    public void ShowButtons(bool show)
    {
        gameObject.SetActive(show);
    }

    public void FoldButtons(bool fold)
    {
        Buttons.SetActive(!fold);
    }

    /// <summary>The fold button beside the bar: folds it, or unfolds it.</summary>
    void OnFold()
    {
        FoldButtons(Buttons.activeSelf);
    }
}
