using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.BenefitModule;

/// <summary>The box of the sign-in screen that shows one reward (the welfare draw) before it is taken.</summary>
public class SignInBox : MonoBehaviour
{
    public UILabel NameLabel;

    public void Show(DailyReward reward)
    {
        NameLabel.text = reward.Name;
        Show(true);
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    /// <summary>The box's take button.</summary>
    void OnGet()
    {
        Module<BenefitModule>.Instance.BenefitGet();
    }

    public bool Shown()
    {
        return gameObject.activeSelf;
    }
}
