/*
 * Declares the gem-snatching messages: listing the competitors who hold a gem type, starting a
 * fight, the server's fight result and status pushes, and the fight record list. Requests and
 * replies share ids 15010-15014, while 15012 and 15013 have only server-to-client classes. MsgID
 * repeats these ids under Assets.Core.Network names for code in that namespace.
 */
namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_ROB_REFRESH_LISTCS = 15010, CMD_ROB_REFRESH_LISTSC = 15010;
        public const int CMD_ROB_FIGHTCS = 15011, CMD_ROB_FIGHTSC = 15011;
        public const int CMD_ROB_FIGHT_RESULTSC = 15012;
        public const int CMD_ROB_INFOSC = 15013;
        public const int CMD_ROB_FIGHT_LISTCS = 15014, CMD_ROB_FIGHT_LISTSC = 15014;
    }

    /// <summary>Asks for the competitors who hold pieces of a gem type (0 = green).</summary>
    public class CMD_ROB_REFRESH_LISTCS : CProtoBase
    {
        public uint m_dwGemType;
    }

    public class CMD_ROB_REFRESH_LISTSC : CProtoBase
    {
        public uint m_dwGemType;
        public ushort m_arrList_arraylen;
        public RobRole[] m_arrList;
    }

    public class RobRole : CProtoBase
    {
        public int m_RoleID;
        /// <summary>
        /// The name arrives as raw bytes with a ushort count rather than as a string, so it must be
        /// decoded before display; no encoding is chosen in these classes.
        /// </summary>
        public ushort m_szName_arraylen;
        public byte[] m_szName;
        public byte m_bLevel;
        public uint m_baseID;
        public uint m_dwCombat;
        public uint m_dwArmyRank;
        public int m_nSuRate;
        public byte m_bFakePlayer;
    }

    public class CMD_ROB_FIGHTCS : CProtoBase
    {
        /// <summary>
        /// All four fields are int, whereas the gem type in the refresh messages is uint, so
        /// copying a gem type from there into this request needs an explicit cast.
        /// </summary>
        public int m_dwRoleID;
        public int m_dwFakeRole;
        public int m_dwRevenge;
        public int m_dwGemType;
    }

    public class CMD_ROB_FIGHTSC : CProtoBase
    {
        public uint m_dwResult;
        public int m_dwRoleID;
    }

    /// <summary>Sent by the server after a fight: won or lost and the piece taken.</summary>
    public class CMD_ROB_FIGHT_RESULTSC : CProtoBase
    {
        public uint m_dwResult;
        public uint m_dwGemType;
    }

    /// <summary>Sent by the server: snatches made, allowed, the minutes to the next one, pieces combined per gem.</summary>
    public class CMD_ROB_INFOSC : CProtoBase
    {
        public uint m_dwRobCnt;
        public uint m_dwRobMaxCnt;
        public uint m_dwAddMinite;
        public uint m_dwGemGreenCombine;
        public uint m_dwGemBlueCombine;
        public uint m_dwGemPurpleCombine;
        public uint m_dwGemGoldCombine;
        public uint m_dwGemOrangeCombine;
        public uint m_dwGemRedCombine;
    }

    public class CMD_ROB_FIGHT_LISTCS : CProtoBase
    {
        public uint m_dwID;
    }

    public class CMD_ROB_FIGHT_LISTSC : CProtoBase
    {
        public ushort m_arrList_arraylen;
        public RobRecord[] m_arrList;
    }

    public class RobRecord : CProtoBase
    {
        public int m_dwRoleId;
        public ushort m_szRoleName_arraylen;
        public byte[] m_szRoleName;
        public uint m_dwGemType;
    }
}

namespace Assets.Core.Network
{
    public static partial class MsgID
    {
        /// <summary>
        /// MSG_ROB_FIGHT_RESULT and MSG_ROB_INFO alias server-to-client ids and the rest alias
        /// request ids. Because each request and reply pair shares one number, either choice yields
        /// the same value.
        /// </summary>
        public const int MSG_ROB_REFRESH_LIST = CProto.MSG.CMD_ROB_REFRESH_LISTCS;
        public const int MSG_ROB_FIGHT = CProto.MSG.CMD_ROB_FIGHTCS;
        public const int MSG_ROB_FIGHT_RESULT = CProto.MSG.CMD_ROB_FIGHT_RESULTSC;
        public const int MSG_ROB_INFO = CProto.MSG.CMD_ROB_INFOSC;
        public const int MSG_ROB_FIGHT_LIST = CProto.MSG.CMD_ROB_FIGHT_LISTCS;
    }
}
