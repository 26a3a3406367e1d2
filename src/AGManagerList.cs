/*
 * Builds the member list for army group management as child rows under this transform, one per
 * non-null member. The child count is first matched to the member count. Then each non-null member
 * is written into the next child in order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;

public class AGManagerList : MonoBehaviour
{
    public GameObject AGManagerItem;

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitialList(List<CProto.GangRole> list)
    {
        // The size comes from non-null entries only, so the child index m lines up with the
        // members actually shown.
        ResetListCount(list.FindAll(role => role != null).Count);
        int m = 0;
        foreach (CProto.GangRole role in list)
        {
            if (role != null)
            {
                AGManagerItem script = transform.GetChild(m).GetComponent<AGManagerItem>();
                script.ResetItem(role);
                m++;
            }
        }
    }

    private void ResetListCount(int count)
    {
        while (transform.childCount < count)
        {
            GameObject item = NGUITools.AddChild(this.gameObject, AGManagerItem);
            // Each new row is placed by the child count after it is added: the first at y 260, the
            // second at 214, stepping 46 down each time.
            item.transform.localPosition = (new Vector3(0, 260 - 46 * (transform.childCount - 1), -10));
        }

        // Extra rows are removed from the end; DestroyImmediate drops childCount at once, which
        // the loop needs in order to finish.
        while (count < transform.childCount)
        {
            GameObject item = transform.GetChild(transform.childCount - 1).gameObject;
            DestroyImmediate(item);
        }
    }
}
