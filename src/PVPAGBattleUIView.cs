/*
 * Pops the army-group battlefield's settlement. The static call activates the awakened panel and
 * formats the refresh's provision, contribution and copper into its label; with no panel awakened
 * it does nothing.
 */
using UnityEngine;

/// <summary>The settlement panel of an army-group battlefield.</summary>
public class PVPAGBattleUIView : MonoBehaviour
{
    static PVPAGBattleUIView _instance;

    public UILabel settleLabel;

    void Awake()
    {
        _instance = this;
    }

    public static void PopSettleInfo(CProto.BattleFieldDungeonRefresh info)
    {
        if (_instance != null)
        {
            _instance.gameObject.SetActive(true);
            _instance.settleLabel.text = string.Format(Localization.GetString("dungeon_pvp_bf_settle"), info.m_wProvision, info.m_wContribution1, info.m_wCopper1);
        }
    }
}
