namespace Assets.GameLogic.GameModules.ArmyGroupModule
{
    /// <summary>The colours of an army group's flag (its ColorID), from 1.</summary>
    public enum CColorType
    {
        Red = 1,
        Yellow,
        Green,
        Cyan,
        Blue,
        Purple,
        Magenta,
        WHITE,
        Silvery,
    }
}
