namespace Assets.GameLogic.GameModules.RelationshipModule
{
    /// <summary>A player on one of the relationship lists: name, online state, mood.</summary>
    public class PlayerInfoFriend
    {
        public string Name;
        public byte Type;
        public bool Online;
        public string Mood;

        public PlayerInfoFriend(string name, byte type, bool online, string mood)
        {
            Name = name;
            Type = type;
            Online = online;
            Mood = mood;
        }
    }
}
