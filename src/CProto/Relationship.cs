namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_RELATIONSHIP_OPCS = 18900, CMD_RELATIONSHIP_OPSC = 18900;
    }

    /// <summary>An operation on the relationship lists (m_bOp 0: add) with the player of that name; m_bType: which list.</summary>
    public class CMD_RELATIONSHIP_OPCS : CProtoBase
    {
        public byte m_bOp;
        public string m_szName;
        public byte m_bType;
    }

    public class CMD_RELATIONSHIP_OPSC : CProtoBase
    {
        public byte m_bResult;
        public byte m_bOp;
        public string m_szName;
        public byte m_bType;
    }
}
