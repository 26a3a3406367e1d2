namespace Assets.GameLogic.GameModules.ChatModule
{
    /// <summary>A chat message: type, channel (CONSTANT.CHAT_CHANNEL_…), sender, text, target role and its extra content.</summary>
    public class ChatMessage
    {
        public byte Channel;
        public byte Type;
        public string Sender;
        public string Text;
        public long TargetID;
        public object Extra;

        public ChatMessage(byte type, byte channel, string sender, string text, long targetID, object extra)
        {
            Channel = channel;
            Type = type;
            Sender = sender;
            Text = text;
            TargetID = targetID;
            Extra = extra;
        }
    }
}
