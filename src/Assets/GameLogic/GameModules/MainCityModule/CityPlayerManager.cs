namespace Assets.GameLogic.GameModules.MainCityModule
{
    /// <summary>How many other players the main city shows at most.</summary>
    public class CityPlayerManager
    {
        public int MaxShowPlayerCount = 20;
    }
}
