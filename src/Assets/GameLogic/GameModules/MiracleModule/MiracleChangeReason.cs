namespace Assets.GameLogic.GameModules.MiracleModule
{
    /// <summary>Why a wing or pet changed (MiracleMgr.MiracleChange).</summary>
    public enum MiracleChangeReason
    {
        Info,
        PreStrengthen,
        Strengthen,
        PreUpgrade,
        Upgrade,
        CurWinID,
        Level,
        MoneyChanged,
        Wing,
    }
}
