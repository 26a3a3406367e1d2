/*
 * Rebuilds the team screen each time it opens. All of TeamTable's children are destroyed, then a
 * cell is built for the master and one for each buddy. Each cell is a new GameObject under the
 * table carrying a TeamBuddyCell with the role id and a UILabel with the name.
 */
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.CharacterModule;
using UnityEngine;

/// <summary>The team screen: the master and the buddies in TeamTable.</summary>
public class BuddyTeamView : MonoBehaviour
{
    public CellTable TeamTable;

    void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        ClearCells();
        // The master is added first, so its cell comes before the buddies' cells.
        AddCell(CharacterManager.Instance.MasterPlayer());
        foreach (Player buddy in BuddyManager.Instance.BuddyTeam.GetBuddys())
        {
            AddCell(buddy);
        }
    }

    void ClearCells()
    {
        // Counts down so each index stays valid while DestroyImmediate removes children at once.
        for (int i = TeamTable.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(TeamTable.transform.GetChild(i).gameObject);
        }
    }

    void AddCell(Player player)
    {
        GameObject go = new GameObject("Hero" + player.GetRoleID());
        go.transform.parent = TeamTable.transform;
        TeamBuddyCell cell = go.AddComponent<TeamBuddyCell>();
        cell.RoleID = player.GetRoleID();
        cell.NameLabel = go.AddComponent<UILabel>();
        cell.NameLabel.text = player.Name;
    }

    /// <summary>Lets the heroes' icons be dragged or not.</summary>
    public void DragIcon(bool drag)
    {
        for (int i = 0; i < TeamTable.CellCount; i++)
        {
            (TeamTable.GetCell(i) as TeamBuddyCell).EnableDrag(drag);
        }
    }
}
