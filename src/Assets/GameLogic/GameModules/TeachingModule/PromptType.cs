namespace Assets.GameLogic.GameModules.TeachingModule
{
    /// <summary>Which teaching (tutorial) runs.</summary>
    public enum PromptType
    {
        _null = 0,
        _elite,
        _assemble,
        _miraclepet,
        _bag,
        _tattoo,
        _trainning,
        _formation,
        _activity,
        _arena,
        _weixin
    }

    /// <summary>Where the teaching hand stands against its target.</summary>
    public enum showMode
    {
        _left,
        _right,
        _top,
        _bottom
    }

    /// <summary>Which side of the teaching hand its arrow points from.</summary>
    public enum ArrowLocation
    {
        noSpecify
    }
}
