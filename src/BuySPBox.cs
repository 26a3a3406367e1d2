using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.BenefitModule;

/// <summary>The box where stamina (SP) is bought: how often it was bought today, and the buy button.</summary>
public class BuySPBox : MonoBehaviour
{
    public UILabel CountLabel;

    public void Show()
    {
        gameObject.SetActive(true);
        CountLabel.text = string.Format(Localization.GetString("signin_buyspcount"), Module<BenefitModule>.Instance.BuySPCount);
    }

    void OnBuy()
    {
        Module<BenefitModule>.Instance.BuySP(Module<BenefitModule>.Instance.BuySPCount);
        gameObject.SetActive(false);
    }
}
