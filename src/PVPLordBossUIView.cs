/*
 * The static call activates the awakened panel and shows the win text when notify is true, else
 * the settlement text; with no panel awakened it does nothing.
 */
using UnityEngine;

/// <summary>The settlement panel of the lord boss fight.</summary>
public class PVPLordBossUIView : MonoBehaviour
{
    static PVPLordBossUIView _instance;

    public UILabel settleLabel;

    void Awake()
    {
        _instance = this;
    }

    public static void PopSettleInfo(bool notify)
    {
        if (_instance != null)
        {
            _instance.gameObject.SetActive(true);
            _instance.settleLabel.text = Localization.GetString(notify ? "dungeon_pvp_lordboss_win" : "dungeon_pvp_lordboss_settle");
        }
    }
}
