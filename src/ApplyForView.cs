/*
 * Lists the master's army-group applicants by name and answers them. A click passes a list
 * position, which Answer turns into a role ID; that role is dropped from the manager's data and
 * then sent as an accept or a refusal.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using UnityEngine;

/// <summary>The army group's applicants: each one accepted or refused.</summary>
public class ApplyForView : MonoBehaviour
{
    public static ApplyForView Instance;
    public UILabel ListLabel;

    void Awake()
    {
        Instance = this;
    }

    public bool Opened()
    {
        return GetComponent<UIBlock>().Opened;
    }

    public void OnUIToggle(UIBlock ui)
    {
        // The list is rebuilt only when the panel opens.
        if (ui.Opened)
        {
            RefreshList();
        }
    }

    public void RefreshList()
    {
        ArmyGroupManager mgr = Module<ArmyGroupManager>.Instance;
        ArmyGroupInfo info = mgr.GetMasterAGInfo();
        ListLabel.text = string.Empty;
        if (info != null)
        {
            foreach (CProto.GangRole role in info.JoinList)
            {
                ListLabel.text += mgr.ConvertToString(role.m_szRoleName) + "\n";
            }
        }
    }

    /// <summary>Accepts the applicant of that place in the list (from 0).</summary>
    void OnAccept(string index)
    {
        Answer(int.Parse(index), true);
    }

    void OnRefuse(string index)
    {
        Answer(int.Parse(index), false);
    }

    void Answer(int index, bool agree)
    {
        ArmyGroupManager mgr = Module<ArmyGroupManager>.Instance;
        // The index is read from JoinList as it stands, so it must match the order RefreshList
        // showed.
        uint roleID = mgr.GetMasterAGInfo().JoinList[index].m_dwRoleId;
        mgr.RemoveRole((int)roleID);
        mgr.SendAgreeJoin(roleID, agree);
    }
}
