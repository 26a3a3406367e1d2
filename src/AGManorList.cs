/*
 * Fills the manor list with one child row per member of the player's army group when the object is
 * enabled. It resizes the children to the list size, then writes the non-null members into the
 * children in order. Each row is told whether its member has role type 2.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;

public class AGManorList : MonoBehaviour 
{
    public GameObject AGManorItem;

    /// <summary>Shown with the manor screen: the manors of the player's army group.</summary>
    void OnEnable()
    {
        // With no group info, the existing rows are left unchanged.
        ArmyGroupInfo info = ArmyGroupManager.Instance.GetMasterAGInfo();
        if (info != null)
        {
            InitialList(info.memberList);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitialList(List<CProto.GangRole> list)
    {
        ResetListCount(list.Count);
        int m = 0;
        foreach (CProto.GangRole role in list)
        {
            if (role != null)
            {
                AGManorItem script = transform.GetChild(m).GetComponent<AGManorItem>();
                // Role type 2 is passed as the leader flag.
                script.ResetItem(role, role.m_dwRoleType == 2);
                m++;
            }
        }
    }

    private void ResetListCount(int count)
    {
        while (transform.childCount < count)
        {
            GameObject item = NGUITools.AddChild(this.gameObject, AGManorItem);
            // Rows stack downward from y 225 in steps of 46, at x -75.
            item.transform.localPosition = (new Vector3(-75, 225 - 46 * (transform.childCount - 1), -10));
        }

        // DestroyImmediate updates childCount at once, which this removal loop relies on to
        // finish.
        while (count < transform.childCount)
        {
            GameObject item = transform.GetChild(transform.childCount - 1).gameObject;
            DestroyImmediate(item);
        }
    }
}
