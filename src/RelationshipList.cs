/*
 * Reuses item objects instead of rebuilding them. It grows or shrinks Grid's children to match the
 * list length, then resets each child from the entry at the same position.
 */
using System.Collections.Generic;
using Assets.GameLogic.GameModules.RelationshipModule;
using UnityEngine;

/// <summary>The players of the relationship list being viewed, one RelationshipItem each under Grid.</summary>
public class RelationshipList : MonoBehaviour
{
    public GameObject Grid;
    public GameObject Item;

    public void InitialList(List<PlayerInfoFriend> list)
    {
        // Clones of Item are added until the counts match, and extra children are destroyed from
        // the end. For example, with 5 children and 3 entries, the last two are removed and
        // children 0–2 show entries 0–2.
        while (Grid.transform.childCount < list.Count)
        {
            NGUITools.AddChild(Grid, Item);
        }
        while (Grid.transform.childCount > list.Count)
        {
            DestroyImmediate(Grid.transform.GetChild(Grid.transform.childCount - 1).gameObject);
        }
        for (int i = 0; i < list.Count; i++)
        {
            Grid.transform.GetChild(i).GetComponent<RelationshipItem>().ResetItem(list[i]);
        }
    }
}
