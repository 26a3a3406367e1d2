namespace Assets.GameLogic.GameModules.MiracleModule
{
    /// <summary>The server's answer (m_bResult) to strengthening, upgrading and renaming.</summary>
    public enum Result : byte
    {
        Success = 0,
        Lucky,
        NeedCrystal,
        NeedGold,
        NeedItem,
        UpgradeSuccess = 7,
        NeedBuyItem,
        BadWord,
        SameName,
    }
}
