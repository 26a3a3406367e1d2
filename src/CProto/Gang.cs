/*
 * Declares the ids and layouts of the army group messages for CProtoBase's field-order codec.
 * GangRole, GangSimpleData and GangBriefData are nested structures that several messages carry
 * whole, with no flag for absence. A null one is written as a freshly constructed default, and
 * each decode reads one in full. Names and texts are byte arrays that follow signed 16-bit counts.
 */
namespace CProto
{
    public static partial class MSG
    {
        /// <summary>
        /// Requests and replies share each id. 16001 and 16006 have only one side here.
        /// </summary>
        public const int CMD_SSID_GANG_LISTCS = 16000, CMD_SSID_GANG_LISTSC = 16000;
        public const int CMD_SSID_GANG_LIST_ENDSC = 16001;
        public const int CMD_SSID_GANG_CREATECS = 16002, CMD_SSID_GANG_CREATESC = 16002;
        public const int CMD_SSID_GANG_LEAVECS = 16003, CMD_SSID_GANG_LEAVESC = 16003;
        public const int CMD_SSID_GANG_TRANSFERCS = 16004, CMD_SSID_GANG_TRANSFERSC = 16004;
        public const int CMD_SSID_GANG_PROMOTECS = 16005, CMD_SSID_GANG_PROMOTESC = 16005;
        public const int CMD_SSID_GANG_JOINCS = 16006;
        public const int CMD_SSID_GANG_JOIN_ACCEPTCS = 16007, CMD_SSID_GANG_JOIN_ACCEPTSC = 16007;
        public const int CMD_SSID_GANG_DONATECS = 16008, CMD_SSID_GANG_DONATESC = 16008;
        public const int CMD_SSID_GANG_INFOCS = 16009, CMD_SSID_GANG_INFOSC = 16009;
        public const int CMD_SSID_GANG_MODIFYCS = 16010, CMD_SSID_GANG_MODIFYSC = 16010;
        public const int CMD_SSID_GANG_DISTRIBUTIONCS = 16011, CMD_SSID_GANG_DISTRIBUTIONSC = 16011;
        public const int CMD_SSID_GANG_INVITECS = 16012, CMD_SSID_GANG_INVITESC = 16012;
        public const int CMD_SSID_GANG_INVITE_RSPCS = 16013, CMD_SSID_GANG_INVITE_RSPSC = 16013;
    }

    /// <summary>A member (or applicant) of an army group.</summary>
    public class GangRole : CProtoBase
    {
        /// <summary>
        /// A GangRole with an n-byte name encodes to 35 + n bytes: four ints (16), the count (2),
        /// the name, the state byte (1) and four more ints (16).
        /// </summary>
        public uint m_dwRoleId;
        public int m_dwRoleLvl;
        public int m_dwRoleProfession;
        public int m_dwRoleType;
        /// <summary>
        /// The count is signed, so a negative value read back makes Decode throw.
        /// </summary>
        public short m_szRoleName_arraylen;
        public byte[] m_szRoleName;
        public byte m_chState;
        public int m_dwRank;
        public int m_dwContribution;
        public int m_dwReputation;
        public int m_dwCombat;
    }

    /// <summary>An army group of the list.</summary>
    public class GangSimpleData : CProtoBase
    {
        /// <summary>
        /// The id is an int here but a uint in the requests. The bytes are the same, so an id above
        /// int.MaxValue reads back negative in this field.
        /// </summary>
        public int m_dwGangId;
        public int m_dwFlagId;
        public int m_dwFlagColor;
        public int m_dwLvl;
        public int m_dwAreaCnt;
        public int m_dwReputation;
        public int m_dwRoleCnt;
        /// <summary>
        /// GangSimpleData is 32 bytes plus its two names.
        /// </summary>
        public short m_szGangName_arraylen;
        public byte[] m_szGangName;
        public short m_szLeaderName_arraylen;
        public byte[] m_szLeaderName;
    }

    /// <summary>An army group in full: its texts, its lands, its members and applicants.</summary>
    public class GangBriefData : CProtoBase
    {
        public int m_dwFounderId;
        public int m_dwFlagId;
        public int m_dwFlagColor;
        public int m_dwLvl;
        public int m_dwAreaCnt;
        public int m_dwReputation;
        public int m_dwDaDi;
        public int m_dwJulong;
        public short m_szGangName_arraylen;
        public byte[] m_szGangName;
        public short m_szLeaderName_arraylen;
        public byte[] m_szLeaderName;
        public short m_szDeclaration_arraylen;
        public byte[] m_szDeclaration;
        public short m_szAnnouncement_arraylen;
        public byte[] m_szAnnouncement;
        /// <summary>
        /// The member list and the applicant list each have their own count. Each GangRole in them
        /// varies in size with its name, so an entry's offset depends on all the names before it.
        /// </summary>
        public short m_dwRoleList_arraylen;
        public GangRole[] m_dwRoleList;
        public short m_dwJoinList_arraylen;
        public GangRole[] m_dwJoinList;
    }

    public class CMD_SSID_GANG_LISTCS : CProtoBase
    {
        public uint m_dwId;
    }

    public class CMD_SSID_GANG_LISTSC : CProtoBase
    {
        public short m_stGangList_arraylen;
        public GangSimpleData[] m_stGangList;
    }

    /// <summary>
    /// This message has no fields, so it encodes to zero bytes and Decode returns 0.
    /// </summary>
    public class CMD_SSID_GANG_LIST_ENDSC : CProtoBase
    {
    }

    public class CMD_SSID_GANG_CREATECS : CProtoBase
    {
        public int m_dwFlagId;
        public int m_dwFlagColor;
        /// <summary>
        /// This field has no initialiser. If it is left null, Encode writes a default GangRole of
        /// 35 bytes with an empty name, and Decode builds a new one.
        /// </summary>
        public GangRole m_dwFounder;
        public short m_szGangName_arraylen;
        public byte[] m_szGangName;
        public short m_szDeclaration_arraylen;
        public byte[] m_szDeclaration;
    }

    public class CMD_SSID_GANG_CREATESC : CProtoBase
    {
        public int m_dwResult;
        /// <summary>
        /// Decode reads a whole GangBriefData after the four-byte result, so a reply that ends
        /// after m_dwResult throws ArgumentException.
        /// </summary>
        public GangBriefData m_stGang;
    }

    public class CMD_SSID_GANG_LEAVECS : CProtoBase
    {
        public uint m_dwGangId;
        public uint m_dwRoleId;
    }

    public class CMD_SSID_GANG_LEAVESC : CProtoBase
    {
        public int m_dwResult;
        public uint m_dwRoleId;
    }

    public class CMD_SSID_GANG_TRANSFERCS : CProtoBase
    {
        public uint m_dwGangId;
        public uint m_dwOldRoleId;
        public uint m_dwNewRoleId;
    }

    public class CMD_SSID_GANG_TRANSFERSC : CProtoBase
    {
        public int m_dwResult;
    }

    public class CMD_SSID_GANG_PROMOTECS : CProtoBase
    {
        public uint m_dwGangId;
        public uint m_dwRoleId;
        public int m_dwRoleType;
    }

    public class CMD_SSID_GANG_PROMOTESC : CProtoBase
    {
        public int m_dwResult;
    }

    public class CMD_SSID_GANG_JOINCS : CProtoBase
    {
        public uint m_dwGangId;
        /// <summary>
        /// The same rule as the founder in CMD_SSID_GANG_CREATECS applies: a null GangRole still
        /// takes 35 bytes.
        /// </summary>
        public GangRole m_dwRoleInfo;
    }

    public class CMD_SSID_GANG_JOIN_ACCEPTCS : CProtoBase
    {
        public uint m_dwGangId;
        public uint m_dwRoleId;
        public uint m_dwAccept;
    }

    public class CMD_SSID_GANG_JOIN_ACCEPTSC : CProtoBase
    {
        public int m_dwResult;
        public uint m_dwAccept;
    }

    public class CMD_SSID_GANG_DONATECS : CProtoBase
    {
        public uint m_dwGangId;
        public uint m_dwRoleId;
        /// <summary>
        /// The amount is a signed int, and the codec sends whatever value is set, negatives
        /// included.
        /// </summary>
        public int m_dwJulonglin;
    }

    public class CMD_SSID_GANG_DONATESC : CProtoBase
    {
        public int m_dwResult;
    }

    public class CMD_SSID_GANG_INFOCS : CProtoBase
    {
        public uint m_dwGangId;
    }

    public class CMD_SSID_GANG_INFOSC : CProtoBase
    {
        /// <summary>
        /// The whole reply is one GangBriefData. With empty texts and lists it is 44 bytes: 32 for
        /// the ints and 12 for the six counts. Each member or applicant with an n-byte name adds 35
        /// + n.
        /// </summary>
        public GangBriefData m_stGang;
    }

    public class CMD_SSID_GANG_MODIFYCS : CProtoBase
    {
        public uint m_dwGangId;
        public int m_dwFlagId;
        public int m_dwFlagColor;
        public int m_dwChangeFlag;
        public short m_szDeclaration_arraylen;
        public byte[] m_szDeclaration;
        public short m_szAnnouncement_arraylen;
        public byte[] m_szAnnouncement;
    }

    public class CMD_SSID_GANG_MODIFYSC : CProtoBase
    {
        public int m_dwResult;
    }

    public class CMD_SSID_GANG_DISTRIBUTIONCS : CProtoBase
    {
        public uint m_dwGangId;
        public uint m_dwRoleId;
        public uint m_dwDstRoleId;
        public int m_dwDadi;
    }

    public class CMD_SSID_GANG_DISTRIBUTIONSC : CProtoBase
    {
        public int m_dwResult;
        public uint m_dwDstRoleId;
        public int m_dwDadi;
    }

    public class CMD_SSID_GANG_INVITECS : CProtoBase
    {
        public uint m_dwRoleId;
        public uint m_dwTargetRoleId;
        public short m_szGangName_arraylen;
        public byte[] m_szGangName;
        public short m_szInviteName_arraylen;
        public byte[] m_szInviteName;
    }

    public class CMD_SSID_GANG_INVITESC : CProtoBase
    {
        public uint m_dwRoleId;
        public uint m_dwGangId;
        public uint m_dwTargetRoleId;
        /// <summary>
        /// This reply carries the same two names as the request, after an m_dwGangId that the
        /// request does not have.
        /// </summary>
        public short m_szGangName_arraylen;
        public byte[] m_szGangName;
        public short m_szInviteName_arraylen;
        public byte[] m_szInviteName;
    }

    public class CMD_SSID_GANG_INVITE_RSPCS : CProtoBase
    {
        public int m_dwAgree;
        public uint m_dwInviteRoleId;
        public short m_szInviteName_arraylen;
        public byte[] m_szInviteName;
    }

    public class CMD_SSID_GANG_INVITE_RSPSC : CProtoBase
    {
        public int m_dwAgree;
        public short m_szInviteName_arraylen;
        public byte[] m_szInviteName;
    }
}
