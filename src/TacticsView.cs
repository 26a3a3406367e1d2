using UnityEngine;
using Assets.GameLogic.GameModules.TacticsModule;

/// <summary>The tactics screen: the selected tactic and the star map of the genius tactics.</summary>
public class TacticsView : MonoBehaviour
{
    public static TacticsView Instance;
    public static TacticsItem SelectedTacticsItem;

    public TacticsModule.TacticsType tacticsType = TacticsModule.TacticsType.TypeA;
    public TacticsStarManager StarManager;
    public UILabel InfoLabel;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public bool Opened()
    {
        return gameObject.activeInHierarchy;
    }

    public void RefreshTactics()
    {
        Tactics tactics = SelectedTacticsItem.Tactics;
        InfoLabel.text = string.Format("{0} Lv.{1}", tactics.Name, tactics.Level);
    }
}
