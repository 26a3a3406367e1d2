/*
 * Row in a member name list that shows a member's name and, for leaders, an enabled button. The
 * button hands that member to ArmyGroupBagView for goods distribution. ResetItem must run with a
 * non-null role before DistributeGoods, which reads the stored role.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;

/// <summary>
/// 姓名列表条目
/// </summary>
public class AGNameItem : MonoBehaviour
{
	public UILabel NameLabel;
    public UIDisableButton DisableBtn;

    private CProto.GangRole _roleData;
    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="role">单个玩家数据</param>
    /// <param name="isLeader">玩家是否为帮主</param>
    public void ResetItem(CProto.GangRole role, bool isLeader)
    {
        // A null role leaves the row and its stored role as they were.
        if (role == null)
        {
            return;
        }
        _roleData = role;
        // The button is enabled only when the list was built for a leader.
        if (isLeader)
        {
            DisableBtn.EnableButton(true, null);
        }
        else
        {
            DisableBtn.EnableButton(false, null);
        }
        NameLabel.text = ConvertToString(role.m_szRoleName);
    }

    private void DistributeGoods()
    {
        // Sets the target role and its name on the bag view before switching it to state true.
        ArmyGroupBagView.Instance.CurrentRole = _roleData;
        ArmyGroupBagView.Instance.NameLabel.text = ConvertToString(_roleData.m_szRoleName);
        ArmyGroupBagView.Instance.SwitchState(true);
    }

    public string ConvertToString(byte[] bytes)
    {
        string _str = null;
        if (bytes != null)
        {
            _str = System.Text.Encoding.UTF8.GetString(bytes);
        }
        return _str;
    }
}
