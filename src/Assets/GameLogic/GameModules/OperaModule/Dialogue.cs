namespace Assets.GameLogic.GameModules.OperaModule
{
    /// <summary>A line of talk of a drama: the TalkMessageData it shows.</summary>
    public class Dialogue
    {
        public short messageID;
    }
}
