using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.BenefitModule;

/// <summary>The box of the sign-in screen that shows one reward (the welfare draw) and its cost in gold before it is taken.</summary>
public class SignInBox : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel CostLabel;

    public void Show(DailyReward reward)
    {
        NameLabel.text = reward.Name;
        CostLabel.text = string.Format(Localization.GetString("signin_welfarecost"), reward.Gold);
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
