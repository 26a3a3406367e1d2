namespace Assets.GameLogic.GameModules.MiracleModule
{
    /// <summary>The pages of the miracle view.</summary>
    public enum MiraclePageType
    {
        Wing,
        Pet,
    }
}
