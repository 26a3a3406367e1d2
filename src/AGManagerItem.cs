/*
 * Renders one member row of the army group management list and handles the action menu for that
 * member. ResetItem stores the member in Info and writes the labels, greying them out for members
 * whose state is 1. A click loads the viewer's own role into _masterData and opens a tip menu. The
 * menu is limited to view and add-friend unless the viewer's role type is 2. Each menu option
 * leads to a YES/NO box whose callback sends the request, or repaints the position label on NO.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.RelationshipModule;

/// <summary>
/// 军团管理条目
/// </summary>
public class AGManagerItem : MonoBehaviour
{
	public UILabel NameLabel;
    public UILabel PositionLabel;
    public UILabel RankLabel;
    public UISprite RankSprite;
    public UILabel LevelLabel;
    public UILabel ContributeLabel;
    public UILabel ReputationLabel;
    public UILabel PowerLabel;
    public UILabel Occupybel;       //占领城市

    public UISlicedSprite HLBg;

    /// <summary>
    /// Member shown by this row; every action handler reads its id, name and role type.
    /// </summary>
    public CProto.GangRole Info;

    /// <summary>
    /// Viewer's own role, loaded on each click; the option handlers depend on OnClick having run
    /// first.
    /// </summary>
    private CProto.GangRole _masterData;

    private void Awake()
    {
        HLBg.enabled = false;
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="data">玩家数据</param>
    public void ResetItem(CProto.GangRole data)
    {
        // Info must be assigned before SwitchPosition, because that method reads the state from
        // Info rather than from its argument.
        HLBg.enabled = false;
        Info = data;
        //字符串为白色[FFFFFF]， 离线为灰色[7F7F7F]
        string colorStr = "[FFFFFF]";
        // NGUI color prefixes: white normally, grey when the state is 1, e.g. an offline level 30
        // shows "[7F7F7F]30".
        if (Info.m_chState == 1)
        {
            colorStr = "[7F7F7F]";
        }

        SwitchPosition(data.m_dwRoleType, Info.m_chState);
        LevelLabel.text = colorStr + data.m_dwRoleLvl.ToString();
        NameLabel.text = colorStr + ConvertToString(data.m_szRoleName);
        // Rank is shown as a sprite named "armyrank_" plus the rank number, e.g. rank 3 gives
        // "armyrank_3", and the rank text label is hidden.
        RankSprite.spriteName = "armyrank_" + data.m_dwRank;
        RankLabel.enabled = false;
        ContributeLabel.text = colorStr + data.m_dwContribution.ToString();
        ReputationLabel.text = colorStr + data.m_dwReputation.ToString();
        PowerLabel.text = colorStr + data.m_dwCombat.ToString();
        Occupybel.text = colorStr + "-";
    }

    /// <summary>
    /// Decodes a UTF-8 name buffer; a null buffer yields null.
    /// </summary>
    public string ConvertToString(byte[] bytes)
    {
        string _str = null;
        if (bytes != null)
        {
            _str = System.Text.Encoding.UTF8.GetString(bytes);
        }
        return _str;
    }

    public void SwitchPosition(int position, byte state)
    {
        //字符串为白色[FFFFFF]， 离线为灰色[7F7F7F]
        string colorStr = "[FFFFFF]";
        if (Info.m_chState == 1)
        {
            colorStr = "[7F7F7F]";
        }
        // Role type 2 shows position_1, 1 shows position_2 and 0 shows position_3; other values
        // leave the label as it was.
        switch (position)
        {
            case 0:
                PositionLabel.text = colorStr + Localization.GetString("armygroup_position_3");
                break;
            case 1:
                PositionLabel.text = colorStr + Localization.GetString("armygroup_position_2");
                break;
            case 2:
                PositionLabel.text = colorStr + Localization.GetString("armygroup_position_1");
                break;
        }
    }

    /// <summary>
    /// 弹出选项
    /// </summary>
    private void OnClick()
    {
        _masterData = ArmyGroupManager.Instance.GetAGRoleData((int)ArmyGroupUIView.Instance.Master.GetRoleDBID());
        uint _roleID = ArmyGroupUIView.Instance.Master.GetRoleDBID();

        // Rows with no member data, and the viewer's own row, open no menu.
        if (Info == null || Info.m_dwRoleId == _roleID)
        {
            return;
        }

        // Each caption is paired with a string that matches the name of one of the OnFunction
        // methods below.
        string Func1Name = Localization.GetString("armygroup_position_leader");
        string _Func1 = "OnFunction1";

        string Func2Name = Localization.GetString("armygroup_position_elite");
        string _Func2 = "OnFunction2";

        string Func3Name = Localization.GetString("armygroup_position_normal");
        string _Func3 = "OnFunction3";

        string Func4Name = Localization.GetString("armygroup_position_4");
        string _Func4 = "OnFunction4";

        string Func5Name = Localization.GetString("armygroup_position_5");
        string _Func5 = "OnFunction5";

        string Func6Name = Localization.GetString("armygroup_position_6");
        string _Func6 = "OnFunction6";

        // Role type 2 gets all six actions; anyone else gets only view info (4) and add friend
        // (6).
        if (_masterData.m_dwRoleType == 2)
        {
            //设置成帮主， 设置成精英  设置成普通成员  查看信息  将成员开除   添加好友
            UIRelationshipTip.Instance.Show(this.gameObject, Func1Name, _Func1, Func2Name, _Func2, Func3Name, _Func3, Func4Name, _Func4, Func5Name, _Func5, Func6Name, _Func6, null, null);
        }
        else
        {
            // 查看信息， 添加好友
            UIRelationshipTip.Instance.Show(this.gameObject, Func4Name, _Func4, Func6Name, _Func6, null, null, null, null, null, null, null, null, null, null);
        }
        // Marks this row as the current member in the army group view so it is highlighted.
        HLItem();
    }

    /// <summary>
    /// 选项1 添加帮主
    /// </summary>
    private void OnFunction1()
    {
        string _name = ArmyGroupManager.Instance.ConvertToString(Info.m_szRoleName);
        // Transfer requires a decodable name and a viewer with role type 2; otherwise a cancel
        // warning is shown.
        if (!string.IsNullOrEmpty(_name) && _masterData.m_dwRoleType == 2)
        {
            UIMsgCenter.MsgBox(string.Format(Localization.GetString("armygroup_transfer_tips1"), _name), UIMsgBox.ButtonType.YESNO, EnsureTransfer);
        }
        else
        {
            UIMsgCenter.Warning(Localization.GetString("armygroup_transfer_cancel"));
        }

    }

    /// <summary>
    /// 选项2 添加精英
    /// </summary>
    private void OnFunction2()
    {
        string _name = ArmyGroupManager.Instance.ConvertToString(Info.m_szRoleName);
        if (!string.IsNullOrEmpty(_name) && _masterData.m_dwRoleType == 2)
        {
            // Promotion is refused for a member who is already type 1.
            if (Info.m_dwRoleType == 1)
            {
                UIMsgCenter.Warning(Localization.GetString("armygroup_jingying_have"));
            }
            else
            {
                UIMsgCenter.MsgBox(string.Format(Localization.GetString("armygroup_transfer_tips2"), _name), UIMsgBox.ButtonType.YESNO, EnsurePromote);
            }
        }
    }

    /// <summary>
    /// 选项3 添加普通成员
    /// </summary>
    private void OnFunction3()
    {
        string _name = ArmyGroupManager.Instance.ConvertToString(Info.m_szRoleName);
        if (!string.IsNullOrEmpty(_name) && _masterData.m_dwRoleType == 2)
        {
            // Demotion is refused for a member who is already type 0.
            if (Info.m_dwRoleType == 0)
            {
                UIMsgCenter.Warning(Localization.GetString("armygroup_normal_have"));
            }
            else
            {
                UIMsgCenter.MsgBox(string.Format(Localization.GetString("armygroup_transfer_tips3"), _name), UIMsgBox.ButtonType.YESNO, EnsurePromote);
            }
        }
    }

    /// <summary>
    /// 选项4 查看信息
    /// </summary>
    private void OnFunction4()
    {
        string _name = ArmyGroupManager.Instance.ConvertToString(Info.m_szRoleName);
        // Requests player info only when the decoded name differs from the master's name; an equal
        // name does nothing.
        if (ArmyGroupUIView.Instance.Master.name == _name)
        {
        }
        else
        {
            RelationshipManager.Instance.RequestPlayerInfos(_name, ArmyGroupUIView.Instance.gameObject.name);
        }
    }

    /// <summary>
    /// 选项5 添加将成员开除
    /// </summary>
    private void OnFunction5()
    {
        string _name = ArmyGroupManager.Instance.ConvertToString(Info.m_szRoleName);
        // Expelling checks only the viewer's role type, not whether the name decoded.
        if (_masterData.m_dwRoleType == 2)
        {
            UIMsgCenter.MsgBox(string.Format(Localization.GetString("armygroup_transfer_tips4"), _name), UIMsgBox.ButtonType.YESNO, EnsureLeave);
        }
        else
        {
            UIMsgCenter.Warning(Localization.GetString("armygroup_transfer_cancel"));
        }
    }

    /// <summary>
    /// 选项6 添加好友
    /// </summary>
    private void OnFunction6()
    {
        string _name = ArmyGroupManager.Instance.ConvertToString(Info.m_szRoleName);
        UIMsgCenter.MsgBox(string.Format(Localization.GetString("armygroup_transfer_tips6"), _name), UIMsgBox.ButtonType.YESNO, EnsureFriend);
    }

    private void EnsureTransfer(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.YES)
        {
            ArmyGroupManager.Instance.SendTransferRequest(Info.m_dwRoleId);

        }
        else
        {
            // On NO, the position label is repainted from the stored role.
            SwitchPosition(Info.m_dwRoleType, Info.m_chState);
        }
    }

    private void EnsurePromote(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.YES)
        {
            // The new role follows from the current one: type 0 is sent as 1 and type 1 as 0,
            // while type 2 sends nothing.
            if (Info.m_dwRoleType == 0)
            {
                ArmyGroupManager.Instance.SendPromoteRequest(Info.m_dwRoleId, 1);
            }
            else if (Info.m_dwRoleType == 1)
            {
                ArmyGroupManager.Instance.SendPromoteRequest(Info.m_dwRoleId, 0);
            }
        }
        else
        {
            SwitchPosition(Info.m_dwRoleType, Info.m_chState);
        }
    }

    private void EnsureLeave(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.YES)
        {
            ArmyGroupManager.Instance.SendLeaveRequest(Info.m_dwRoleId);

        }
        else
        {
            SwitchPosition(Info.m_dwRoleType, Info.m_chState);
        }
    }

    private void EnsureFriend(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.YES)
        {
            string _name = ArmyGroupManager.Instance.ConvertToString(Info.m_szRoleName);
            // An empty or undecodable name shows a warning instead of sending a friend request.
            if (!string.IsNullOrEmpty(_name))
            {
                RelationshipManager.Instance.AddFriend(_name);
            }
            else
            {
                UIMsgCenter.Warning(Localization.GetString("armygroup_friend_false"));
            }
        }
        else
        {
            SwitchPosition(Info.m_dwRoleType, Info.m_chState);
        }
    }

    /// <summary>
    /// Does nothing when the army group view is absent.
    /// </summary>
    private void HLItem()
    {
        if (ArmyGroupUIView.Instance != null)
        {
            ArmyGroupUIView.Instance.CurrentMemItem = this;
            ArmyGroupUIView.Instance.HLMember();
        }
    }
}
