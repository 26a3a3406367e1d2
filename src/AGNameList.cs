/*
 * Builds the two-column member name list as child rows and passes the leader flag to every row.
 * The child count is matched to the list size first. Then the non-null members are written into
 * the children in order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;

public class AGNameList : MonoBehaviour 
{
    public GameObject AGNameItem;

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitialList(List<CProto.GangRole> list, bool isLeader)
    {
        ResetListCount(list.Count);
        int m = 0;
        foreach (CProto.GangRole role in list)
        {
            if (role != null)
            {
                AGNameItem script = transform.GetChild(m).GetComponent<AGNameItem>();
                script.ResetItem(role, isLeader);
                m++;
            }
        }
    }

    private void ResetListCount(int count)
    {
        while (transform.childCount < count)
        {
            GameObject item = NGUITools.AddChild(this.gameObject, AGNameItem);
            // Placement uses the child count after adding: an odd count goes to the left column (x
            // -315) in row count/2, and an even count goes to the right column (x 153) in row
            // count/2 - 1. For example, children 1, 2 and 3 land at (-315,-12), (153,-12) and
            // (-315,-84).
            if (transform.childCount % 2 != 0)
            {
                item.transform.localPosition = (new Vector3(-315, -12 - 72 * (transform.childCount / 2), 0));
            }
            else
            {
                item.transform.localPosition = (new Vector3(153, -12 - 72 * (transform.childCount / 2 - 1), 0));
            }
        }

        // DestroyImmediate shrinks childCount at once, so this removal loop ends.
        while (count < transform.childCount)
        {
            GameObject item = transform.GetChild(transform.childCount - 1).gameObject;
            DestroyImmediate(item);
        }
    }
}
