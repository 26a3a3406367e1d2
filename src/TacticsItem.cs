using UnityEngine;
using Assets.GameLogic.GameModules.TacticsModule;

/// <summary>A tactic shown on the tactics screen.</summary>
public class TacticsItem : MonoBehaviour
{
    public Tactics Tactics { get; set; }
}
