namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_ARENA_CDSC = 15040;
    }

    /// <summary>Sent by the server: the seconds until the arena can be entered again.</summary>
    public class CMD_ARENA_CDSC : CProtoBase
    {
        public uint m_dwLeftTime;
    }
}
