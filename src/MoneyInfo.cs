/*
 * Shows the master's LIFEATT_GOLD attribute, shortened, in CrystalLabel each time RefreshView is
 * called; the master player must exist by then, and nothing refreshes it otherwise.
 */
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.CharacterModule;
using CProto;
using UnityEngine;

/// <summary>The player's money shown over the shops: the crystals.</summary>
public class MoneyInfo : MonoBehaviour
{
    public static MoneyInfo Instance;
    public UILabel CrystalLabel;

    void Awake()
    {
        Instance = this;
    }

    public void RefreshView()
    {
        Player master = Module<CharacterManager>.Instance.MasterPlayer();
        CrystalLabel.text = DRAVEVANHelper.ShortenNumberString(master.GetAttribute(CONSTANT.LIFEATT_GOLD));
    }
}
