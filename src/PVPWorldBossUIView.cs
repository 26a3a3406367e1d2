/*
 * The static call activates the awakened panel and formats the refresh's gold and extra income
 * into its label; when no panel has awakened, the call does nothing.
 */
using UnityEngine;

/// <summary>The settlement panel of a world boss or army-group boss fight.</summary>
public class PVPWorldBossUIView : MonoBehaviour
{
    static PVPWorldBossUIView _instance;

    public UILabel settleLabel;

    void Awake()
    {
        _instance = this;
    }

    public static void PopSettleInfo(CProto.WorldBossDungeonRefresh info)
    {
        if (_instance != null)
        {
            _instance.gameObject.SetActive(true);
            _instance.settleLabel.text = string.Format(Localization.GetString("dungeon_pvp_worldboss_settle"), info.m_dwGold, info.m_dwExtraIncome);
        }
    }
}
