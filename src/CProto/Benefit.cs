/*
 * Declares the ids and field layouts of the benefit, share, invite and gift-code messages.
 * CProtoBase encodes and decodes every class here by putting its public fields on the wire in
 * declaration order, so the order of the fields below is the byte order of each message. Most
 * requests and replies share one id, and C2SPROTO and tagGCBenifit give some of those ids other
 * names. Each text is a byte array whose element count sits in the X_arraylen field declared just
 * before it.
 */
namespace CProto
{
    public static partial class MSG
    {
        /// <summary>
        /// Request (CS) and reply (SC) have the same number, so the id alone does not say which
        /// class to decode into; the receiving side has to know the direction. The same holds for
        /// each paired line below.
        /// </summary>
        public const int CMD_BENEFIT_INFOCS = 12300, CMD_BENEFIT_INFOSC = 12300;
        public const int CMD_BENEFIT_DETAILCS = 12301, CMD_BENEFIT_DETAILSC = 12301;
        public const int CMD_BENEFIT_GETCS = 12302, CMD_BENEFIT_GETSC = 12302;
        public const int CMD_BENEFIT_BUYSPCS = 12303, CMD_BENEFIT_BUYSPSC = 12303;
        public const int CMD_BENEFIT_GANG_SALARYSC = 12315;
        public const int CMD_BENEFIT_SHARECS = 12318, CMD_BENEFIT_SHARESC = 12318;
        public const int CMD_BENEFIT_GET_INVITE_CODECS = 15000, CMD_BENEFIT_GET_INVITE_CODESC = 15000;
        public const int CMD_BENEFIT_INVITE_LOGINCS = 15001, CMD_BENEFIT_INVITE_LOGINSC = 15001;
        public const int CMD_BENEFIT_INVITER_GIFTCS = 15002, CMD_BENEFIT_INVITER_GIFTSC = 15002;
        public const int CMD_BENEFIT_INVITECS = 15003, CMD_BENEFIT_INVITESC = 15003;
        public const int CMD_BENEFIT_GIFT_CODECS = 15004, CMD_BENEFIT_GIFT_CODESC = 15004;
    }

    public static partial class C2SPROTO
    {
        /// <summary>
        /// These are built from the MSG constants, so they cannot drift from them.
        /// </summary>
        public const int BENEFIT_GET_INVITE_CODE_CS = MSG.CMD_BENEFIT_GET_INVITE_CODECS, BENEFIT_GET_INVITE_CODE_SC = MSG.CMD_BENEFIT_GET_INVITE_CODESC;
        public const int BENEFIT_INVITE_LOGIN_CS = MSG.CMD_BENEFIT_INVITE_LOGINCS, BENEFIT_INVITE_LOGIN_SC = MSG.CMD_BENEFIT_INVITE_LOGINSC;
        public const int BENEFIT_INVITER_GIFT_CS = MSG.CMD_BENEFIT_INVITER_GIFTCS, BENEFIT_INVITER_GIFT_SC = MSG.CMD_BENEFIT_INVITER_GIFTSC;
    }

    public enum tagGCBenifit
    {
        /// <summary>
        /// The members take their values from the MSG ids, so casting one to int gives the id
        /// itself.
        /// </summary>
        BENEFIT_SHARECS = MSG.CMD_BENEFIT_SHARECS,
        BENEFIT_INVITECS = MSG.CMD_BENEFIT_INVITECS,
    }

    /// <summary>Indexes into GameSettingModule.OpenFunction.</summary>
    public enum Inter_Action_Type
    {
        Value_InviteCode = 2,
    }

    public enum Carrier_Invite_Login_ERROR
    {
        Result_Ok = 0,
        Result_NoInvite = 1,
        Result_Invited = 2,
        Result_Platform = 3,
    }

    public class CMD_BENEFIT_INFOCS : CProtoBase
    {
        public uint m_dwRoleID;
    }

    public class CMD_BENEFIT_INFOSC : CProtoBase
    {
        public byte m_bDailyStatus;
        public byte m_bLoginStatus;
        public byte m_bTreasureStatus;
        /// <summary>
        /// This field is declared uint despite its b prefix, so it takes four bytes on the wire,
        /// not one. Reading it as one byte would shift every later field.
        /// </summary>
        public uint m_bTreasureCount;
        public byte m_bSevendaysStatus;
        public uint m_dwBuySPCount;
    }

    public class CMD_BENEFIT_DETAILCS : CProtoBase
    {
        public byte m_bType;
    }

    public class CMD_BENEFIT_DETAILSC : CProtoBase
    {
        public byte m_bType;
        public byte m_bLoginDays;
    }

    public class CMD_BENEFIT_GETCS : CProtoBase
    {
        public byte m_bType;
    }

    public class CMD_BENEFIT_GETSC : CProtoBase
    {
        public byte m_bResult;
        public byte m_bType;
    }

    public class CMD_BENEFIT_BUYSPCS : CProtoBase
    {
        public uint m_dwCount;
    }

    public class CMD_BENEFIT_BUYSPSC : CProtoBase
    {
        public byte m_bResult;
        public uint m_dwCount;
    }

    /// <summary>Sent by the server: the army group's salary and whether it is taken.</summary>
    public class CMD_BENEFIT_GANG_SALARYSC : CProtoBase
    {
        public byte m_bSalaryStatus;
        /// <summary>
        /// This is a signed int despite the dw prefix, so the same four bytes read back negative
        /// above int.MaxValue.
        /// </summary>
        public int m_dwSalary;
    }

    /// <summary>Tells the server that a share was made.</summary>
    public class CMD_BENEFIT_SHARECS : CProtoBase
    {
        public byte m_bType;
        public byte m_bResult;
    }

    /// <summary>Sent by the server: something to share (UTF-8 texts).</summary>
    public class CMD_BENEFIT_SHARESC : CProtoBase
    {
        public byte m_bType;
        public ushort m_szName_arraylen;
        /// <summary>
        /// These arrays have no initialiser, so they stay null until set or decoded. When one is
        /// null, Encode writes m_szName_arraylen zero bytes in its place. Decode replaces it with a
        /// new array sized by the count read just before.
        /// </summary>
        public byte[] m_szName;
        public ushort m_szOfficialURL_arraylen;
        public byte[] m_szOfficialURL;
        public ushort m_szPictureURL_arraylen;
        public byte[] m_szPictureURL;
        public ushort m_szDesc_arraylen;
        public byte[] m_szDesc;
    }

    public class CMD_BENEFIT_INVITECS : CProtoBase
    {
        public uint m_count;
    }

    public class CMD_BENEFIT_GET_INVITE_CODECS : CProtoBase
    {
        public uint m_dwRoleID;
    }

    public class CMD_BENEFIT_GET_INVITE_CODESC : CProtoBase
    {
        public ushort m_szCode_arraylen;
        public byte[] m_szCode;
        public ushort m_arrGifts_arraylen;
        /// <summary>
        /// Each element takes four bytes, so two gifts give a count of 2 followed by 8 bytes.
        /// m_arrGiftCnt has its own count, and the codec does not tie it to this one.
        /// </summary>
        public int[] m_arrGifts;
        public ushort m_arrGiftCnt_arraylen;
        public int[] m_arrGiftCnt;
        public uint m_dwGiftFlag;
        public uint m_dwInviteCnt;
    }

    public class CMD_BENEFIT_INVITE_LOGINCS : CProtoBase
    {
        /// <summary>
        /// This count is signed. A negative value read off the wire makes Array.CreateInstance
        /// throw during Decode, and Encode writes no elements for it.
        /// </summary>
        public short m_szCode_arraylen;
        public byte[] m_szCode;
        public short m_szDeviceId_arraylen;
        public byte[] m_szDeviceId;
    }

    public class CMD_BENEFIT_INVITE_LOGINSC : CProtoBase
    {
        public uint m_dwResult;
        public uint m_dwGiftId;
    }

    public class CMD_BENEFIT_INVITER_GIFTCS : CProtoBase
    {
        public int m_dwGiftIndex;
    }

    public class CMD_BENEFIT_INVITER_GIFTSC : CProtoBase
    {
        public uint m_dwResult;
        public int m_dwGiftIndex;
    }

    /// <summary>A gift code typed by the player.</summary>
    public class CMD_BENEFIT_GIFT_CODECS : CProtoBase
    {
        public ushort m_szCode_arraylen;
        /// <summary>
        /// With m_szCode_arraylen set to 3, the message encodes to 5 bytes: 2 for the count and 3
        /// for the code.
        /// </summary>
        public byte[] m_szCode;
    }

    public class CMD_BENEFIT_GIFT_CODESC : CProtoBase
    {
        public uint m_dwResult;
    }
}
