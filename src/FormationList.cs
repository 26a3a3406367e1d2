/*
 * Builds one clickable item per formation of BattleFormationMgr, marks the active one with " *"
 * and keeps the checked item. Select, called for the active formation while the list is rebuilt or
 * by an item's click, records the item and has FormationView show that formation.
 */
using Assets.GameLogic.GameModules.BattleFormation;
using UnityEngine;

/// <summary>The master's formations; the checked one is shown on the field, the active one is marked.</summary>
public class FormationList : MonoBehaviour
{
    FormationItem _checked;

    /// <summary>The checked formation is the one used in battle.</summary>
    public bool CurrentCheckedActive
    {
        get { return _checked != null && BattleFormationMgr.Instance.GetFormation(_checked.FormationID).Active; }
    }

    public void RefreshList()
    {
        foreach (Transform t in transform)
        {
            Destroy(t.gameObject);
        }
        // Reset before rebuilding; if no formation is active, nothing stays checked and
        // CurrentCheckedActive is false.
        _checked = null;
        foreach (BattleFormation formation in BattleFormationMgr.Instance.Formations)
        {
            GameObject go = new GameObject("Formation" + formation.ID);
            go.transform.parent = transform;
            FormationItem item = go.AddComponent<FormationItem>();
            item.FormationID = formation.ID;
            item.NameLabel = go.AddComponent<UILabel>();
            item.NameLabel.text = "Formation " + formation.ID + (formation.Active ? " *" : string.Empty);
            // Each active formation is selected in turn, so if several are active, the last one
            // stays checked.
            if (formation.Active)
            {
                Select(item);
            }
        }
    }

    public void Select(FormationItem item)
    {
        _checked = item;
        FormationView.Instance.ShowFormation(item.FormationID);
    }
}
