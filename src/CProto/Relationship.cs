namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_RELATIONSHIP_OPCS = 18900, CMD_RELATIONSHIP_OPSC = 18900;
        public const int CMD_RELATIONSHIP_QUERYCS = 18901, CMD_RELATIONSHIP_QUERYSC = 18901;
        public const int CMD_RELATIONSHIP_ONLINECS = 18902, CMD_RELATIONSHIP_ONLINESC = 18902;
        public const int CMD_RELATIONSHIP_MOODCS = 18903, CMD_RELATIONSHIP_MOODSC = 18903;
        public const int CMD_RELATIONSHIP_PLAYERINFOCS = 18904, CMD_RELATIONSHIP_PLAYERINFOSC = 18904;
        public const int CMD_CHAT_SENDCS = 18905, CMD_CHAT_SENDSC = 18905;
    }

    /// <summary>An operation on the relationship lists (m_bOp 0: add, 1: remove) with the player of that name; m_bType: which list.</summary>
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

    /// <summary>A player on a relationship list (m_bType 0: friend, 2: blacklist, 4: enemy, else recent contact).</summary>
    public class RelationshipPlayer : CProtoBase
    {
        public string m_szName;
        public byte m_bType;
        public byte m_bOnline;
        public string m_szMood;
    }

    public class CMD_RELATIONSHIP_QUERYCS : CProtoBase
    {
    }

    /// <summary>All the role's relationship lists and its own mood.</summary>
    public class CMD_RELATIONSHIP_QUERYSC : CProtoBase
    {
        public string m_szMood;
        public short m_arrPlayers_arraylen;
        public RelationshipPlayer[] m_arrPlayers;
    }

    public class CMD_RELATIONSHIP_ONLINECS : CProtoBase
    {
    }

    /// <summary>The online state of the players on the lists.</summary>
    public class CMD_RELATIONSHIP_ONLINESC : CProtoBase
    {
        public short m_arrPlayers_arraylen;
        public RelationshipPlayer[] m_arrPlayers;
    }

    public class CMD_RELATIONSHIP_MOODCS : CProtoBase
    {
        public string m_szMood;
    }

    public class CMD_RELATIONSHIP_MOODSC : CProtoBase
    {
        public byte m_bResult;
        public string m_szMood;
    }

    public class CMD_RELATIONSHIP_PLAYERINFOCS : CProtoBase
    {
        public string m_szName;
    }

    /// <summary>The named player's roles, as the role list carries roles (m_bResult not 0: no such player).</summary>
    public class CMD_RELATIONSHIP_PLAYERINFOSC : CProtoBase
    {
        public byte m_bResult;
        public string m_szName;
        public byte m_roles_arraylen;
        public RoleInfo[] m_roles;
    }

    /// <summary>A chat message (m_bChannel, m_bType; feedback is channel 4, type 3) from the named sender.</summary>
    public class CMD_CHAT_SENDCS : CProtoBase
    {
        public byte m_bChannel;
        public byte m_bType;
        public string m_szSender;
        public string m_szText;
        public long m_llTargetID;
    }

    public class CMD_CHAT_SENDSC : CProtoBase
    {
        public byte m_bResult;
    }
}
