using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using UnityEngine;

/// <summary>The donation box of the army group's Contribution screen, which holds its buttons.</summary>
public class ContributionBox : MonoBehaviour
{
    /// <summary>Donates that many dragon scales.</summary>
    void OnDonate(string count)
    {
        Module<ArmyGroupManager>.Instance.SendDonate(int.Parse(count));
    }
}
