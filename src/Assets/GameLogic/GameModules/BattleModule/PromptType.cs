namespace Assets.GameLogic.GameModules.BattleModule
{
    /// <summary>The kind of advice shown after a lost battle (LostInfo).</summary>
    public enum PromptType
    {
    }
}
