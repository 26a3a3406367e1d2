using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.BenefitModule;

/// <summary>The sign-in (benefits) screen: the reward picked and the welfare box.</summary>
public class SignInView : MonoBehaviour
{
    public static SignInView Instance;

    public SignInBox Box;

    public DailyReward CurrentReward;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void SendListRequest()
    {
        Module<BenefitModule>.Instance.BenefitInfo();
    }
}
