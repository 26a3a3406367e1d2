using UnityEngine;

/// <summary>A sign of the army-group flag on the info screen's sign panel.</summary>
public class SignSelect : MonoBehaviour
{
    public int Index;

    /// <summary>A click makes this sign the flag's: the view shows it and offers the colours.</summary>
    void OnClick()
    {
        AGInfoView view = AGInfoView.Instance;
        view.IconIndex = Index;
        view.IconName = "Sign_" + Index;
        view.BgIconName = view.IconName + "_bg";
        view.SendMessage("SwitchSign");
    }
}
