using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using UnityEngine;

/// <summary>The army group's donation box.</summary>
public class ContributionUIView : MonoBehaviour
{
    public static ContributionUIView Instance;
    public GameObject Box;

    void Awake()
    {
        Instance = this;
    }

    public void CloseBox()
    {
        Box.SetActive(false);
    }

    /// <summary>Donates that many dragon scales.</summary>
    void OnDonate(string count)
    {
        Module<ArmyGroupManager>.Instance.SendDonate(int.Parse(count));
    }
}
