namespace Assets.GameLogic.GameModules.InlayModule
{
    /// <summary>The colours of gems and gem pieces (from 1; the server counts from 0).</summary>
    public enum DiamondType
    {
        GreenDiamond = 1,
        BlueDiamond,
        PurpleDiamond,
        GoldDiamond,
        OrangeDiamond,
        RedDiamond
    }
}
