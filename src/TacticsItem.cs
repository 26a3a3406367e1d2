using UnityEngine;
using Assets.GameLogic.GameModules.TacticsModule;

/// <summary>A tactic shown on the tactics screen; a click selects it.</summary>
public class TacticsItem : MonoBehaviour
{
    public Tactics Tactics { get; set; }
    public TacticsModule.TacticsType Type { get; set; }

    void OnClick()
    {
        TacticsView.Instance.Select(this);
    }
}
