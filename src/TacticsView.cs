using Assets.Core;
using UnityEngine;
using Assets.GameLogic.GameModules.TacticsModule;

/// <summary>The tactics screen (block TacticsUI): the tactics (an item each in TacticsGrid, named by id), the selected tactic,
/// its upgrade and the cool-down clearing, and the star map of the genius tactics.</summary>
public class TacticsView : MonoBehaviour
{
    public static TacticsView Instance;
    public static TacticsItem SelectedTacticsItem;

    public TacticsModule.TacticsType tacticsType = TacticsModule.TacticsType.TypeA;
    public TacticsStarManager StarManager;
    public UILabel InfoLabel;
    public UIGrid TacticsGrid;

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

    void OnUIToggle(UIBlock ui)
    {
        TacticsModule tactics = Module<TacticsModule>.Instance;
        if (ui.Opened)
        {
            tactics.TacticsRefreshDictEvent += RefreshList;
            tactics.RequestData();
        }
        else
        {
            tactics.TacticsRefreshDictEvent -= RefreshList;
        }
    }

    /// <summary>An item a tactic (its label filled as it is selected), the genius tactics first; the first is selected.</summary>
    void RefreshList()
    {
        TacticsModule tactics = Module<TacticsModule>.Instance;
        SelectedTacticsItem = null;
        while (TacticsGrid.transform.childCount > 0)
        {
            DestroyImmediate(TacticsGrid.transform.GetChild(0).gameObject);
        }
        foreach (Tactics t in tactics.Geniuses)
        {
            AddItem(t, TacticsModule.TacticsType.TypeA);
        }
        foreach (Tactics t in tactics.Formations)
        {
            AddItem(t, TacticsModule.TacticsType.TypeB);
        }
        if (TacticsGrid.transform.childCount > 0)
        {
            Select(TacticsGrid.transform.GetChild(0).GetComponent<TacticsItem>());
        }
    }

    void AddItem(Tactics tactics, TacticsModule.TacticsType type)
    {
        GameObject go = new GameObject("Tactics" + tactics.ID);
        go.transform.parent = TacticsGrid.transform;
        go.AddComponent<UILabel>();
        TacticsItem item = go.AddComponent<TacticsItem>();
        item.Tactics = tactics;
        item.Type = type;
        Select(item);
    }

    public void Select(TacticsItem item)
    {
        SelectedTacticsItem = item;
        tacticsType = item.Type;
        RefreshTactics();
    }

    public void RefreshTactics()
    {
        Tactics tactics = SelectedTacticsItem.Tactics;
        InfoLabel.text = string.Format("{0} Lv.{1}", tactics.Name, tactics.Level);
        SelectedTacticsItem.GetComponent<UILabel>().text = InfoLabel.text;
    }

    /// <summary>The upgrade button: the selected tactic is upgraded when the master has its feats and gold.</summary>
    void OnUpgrade()
    {
        TacticsModule tactics = Module<TacticsModule>.Instance;
        uint id = SelectedTacticsItem.Tactics.ID;
        if (!tactics.JudgeFeats(id))
        {
            UIMsgCenter.Warning(Localization.GetString("tactics_nofeats"));
        }
        else if (tactics.JudgeGold(id) == 0)
        {
            UIMsgCenter.Warning(Localization.GetString("tactics_nogold"));
        }
        else
        {
            tactics.SendRequest(id);
        }
    }

    /// <summary>The cool-down button: pays to clear the upgrade's cool-down.</summary>
    void OnCoolDown()
    {
        Module<TacticsModule>.Instance.SendTacticsCoolDown();
    }
}
