/*
 * Row component for the army group manor list that shows a member's name, decoded from UTF-8.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.Core;

/// <summary>
/// 军团日常管理
/// </summary>
public class AGManorItem : MonoBehaviour
{
	public UILabel NameLabel;           //玩家名称
    public UILabel DefendLabel;         //玩家防御值
    public UILabel TaxLabel;            //该玩家积攒税收

    public UIDisableButton FixDisableBtn;
    public UIDisableButton GetDisableBtn;

    private CProto.GangRole _roleData;

    /// <summary>
    /// Fills only the name label; isLeader and the defense and tax labels are not touched here.
    /// </summary>
    public void ResetItem(CProto.GangRole role, bool isLeader)
    {
        NameLabel.text = ConvertToString(role.m_szRoleName);
    }

    private void GetTax()
    {

    }

    private void FixDefend()
    {

    }
    /// <summary>
    /// UTF-8 decode; a null buffer yields null.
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
}
