using UnityEngine;

/// <summary>The main screen's bar of function buttons, which folds away and out.</summary>
public class MainUIButtonController : MonoBehaviour
{
    public GameObject Buttons;

    public void FoldButtons(bool fold)
    {
        Buttons.SetActive(!fold);
    }
}
