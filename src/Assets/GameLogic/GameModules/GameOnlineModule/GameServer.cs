namespace Assets.GameLogic.GameModules.GameOnlineModule
{
    /// <summary>A game server (zone) of the server list.</summary>
    public class GameServer
    {
        public uint ID;
        public string Name;
        public string IP;           // the channel SDKs (UC, Thailand) tell a chosen server by it
        public int GMAccount;       // 1: the account is a game master on this server
        public int BingAccount;     // 1: the account is bound (not a guest) on this server
    }
}
