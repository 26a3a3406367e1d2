/*
 * Declares the purchase and benefit messages: store receipts, several order-creation pairs, a
 * two-step order and confirm exchange, VIP gift and salary requests, consumption pushes, the
 * in-game shop and buy pair, and attribute-change pushes. Ids run from 13000 to 13018, and a
 * request and its reply share one number. Ids 13001, 13007, 13013-13015 and 13018 have only
 * server-to-client classes. Text travels as byte arrays, each after a short count, rather than as
 * string.
 */
namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_TRADE_IAPCS = 13000, CMD_TRADE_IAPSC = 13000;
        public const int CMD_TRADE_IAP_INFOSC = 13001;
        public const int CMD_TRADE_91_ORDERCS = 13002, CMD_TRADE_91_ORDERSC = 13002;
        public const int CMD_TRADE_PP_ORDERCS = 13003, CMD_TRADE_PP_ORDERSC = 13003;
        public const int CMD_TRADE_IPAY_ORDERCS = 13004, CMD_TRADE_IPAY_ORDERSC = 13004;
        public const int CMD_TRADE_MELVERO_ORDERCS = 13005, CMD_TRADE_MELVERO_ORDERSC = 13005;
        public const int CMD_TRADE_COMMON_ORDERCS = 13006, CMD_TRADE_COMMON_ORDERSC = 13006;
        public const int CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC = 13007;
        public const int CMD_TRADE_GPLAY_ORDERCS = 13008, CMD_TRADE_GPLAY_ORDERSC = 13008;
        public const int CMD_TRADE_GPLAY_ORDER_CONFIRMCS = 13009, CMD_TRADE_GPLAY_ORDER_CONFIRMSC = 13009;
        public const int CMD_BENEFIT_GIFTCS = 13010, CMD_BENEFIT_GIFTSC = 13010;
        public const int CMD_BENEFIT_VIP_DAILYCS = 13011, CMD_BENEFIT_VIP_DAILYSC = 13011;
        public const int CMD_BENEFIT_SALARY_INFOCS = 13012, CMD_BENEFIT_SALARY_INFOSC = 13012;
        public const int CMD_CONSUMESTAT_CONSUMESC = 13013;
        public const int CMD_CONSUMESTAT_REWARDSC = 13014;
        public const int CMD_CONSUMESTAT_CHARGEOKSC = 13015;
        public const int CMD_TRADE_SHOP_LISTCS = 13016, CMD_TRADE_SHOP_LISTSC = 13016;
        public const int CMD_TRADE_BUYCS = 13017, CMD_TRADE_BUYSC = 13017;
        /// <summary>
        /// 13018 sits in this block but carries role attribute changes rather than a trade.
        /// </summary>
        public const int CMD_ROLE_ATT_CHANGESC = 13018;
    }

    /// <summary>
    /// m_wItemID is a ushort, while CMD_TRADE_IAPCS and CMD_TRADE_IAPSC carry the item id as uint.
    /// Copying it into a request therefore widens without a cast.
    /// </summary>
    public class IAPItem : CProtoBase
    {
        public ushort m_wItemID;
        public short m_szIAPId_arraylen;
        public byte[] m_szIAPId;
        public int m_dwPrice;
        public int m_dwGold;
        public short m_szDiscount_arraylen;
        public byte[] m_szDiscount;
        public short m_szItemName_arraylen;
        public byte[] m_szItemName;
        public short m_szIcon_arraylen;
        public byte[] m_szIcon;
        public int m_dwShenFlag;
    }

    public class CMD_TRADE_IAPCS : CProtoBase
    {
        /// <summary>
        /// CmdValue is a const and thus static. Read it as CMD_TRADE_IAPCS.CmdValue without an
        /// instance; it holds no per-message data. It equals the MSG entry, so either can be used.
        /// </summary>
        public const int CmdValue = MSG.CMD_TRADE_IAPCS;
        public uint m_dwItemId;
        public short m_szReceipt_arraylen;
        /// <summary>
        /// The receipt bytes follow their short count, so a receipt longer than 32767 bytes cannot
        /// be described by these fields.
        /// </summary>
        public byte[] m_szReceipt;
    }

    public class CMD_TRADE_IAPSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_IAPSC;
        public uint m_dwItemId;
    }

    public class CMD_TRADE_IAP_INFOSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_IAP_INFOSC;
        /// <summary>
        /// A short count of IAPItem entries, which caps one push at 32767 items.
        /// </summary>
        public short m_oItems_arraylen;
        public IAPItem[] m_oItems;
    }

    public class CMD_TRADE_91_ORDERCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_91_ORDERCS;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
    }

    public class CMD_TRADE_91_ORDERSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_91_ORDERSC;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
    }

    public class CMD_TRADE_PP_ORDERCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_PP_ORDERCS;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
    }

    public class CMD_TRADE_PP_ORDERSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_PP_ORDERSC;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        /// <summary>
        /// Unlike the other order replies, this one carries the order id as a uint rather than as
        /// bytes, together with the role and zone ids.
        /// </summary>
        public uint m_dwOrderId;
        public uint m_dwRoleId;
        public int m_dwZoneId;
    }

    public class CMD_TRADE_IPAY_ORDERCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_IPAY_ORDERCS;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
    }

    public class CMD_TRADE_IPAY_ORDERSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_IPAY_ORDERSC;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public short m_szInfo_arraylen;
        public byte[] m_szInfo;
        /// <summary>
        /// The amount is uint here but int in the other order replies, so code shared between them
        /// needs a conversion.
        /// </summary>
        public uint m_dwAmount;
    }

    public class CMD_TRADE_MELVERO_ORDERCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_MELVERO_ORDERCS;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
    }

    public class CMD_TRADE_MELVERO_ORDERSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_MELVERO_ORDERSC;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public int m_dwZoneId;
        public int m_dwRoleId;
        public int m_dwAmount;
    }

    public class CMD_TRADE_COMMON_ORDERCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_COMMON_ORDERCS;
        /// <summary>
        /// An int set in the request and echoed in the reply, so a reply can be matched to the
        /// request that named it.
        /// </summary>
        public int m_dwSDK;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
    }

    public class CMD_TRADE_COMMON_ORDERSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_COMMON_ORDERSC;
        public int m_dwSDK;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public short m_szThirdId_arraylen;
        public byte[] m_szThirdId;
        public int m_dwZoneId;
        public int m_dwRoleId;
        public uint m_dwGuid;
        public int m_dwAmount;
    }

    public class CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC;
        public int m_dwSDK;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public int m_dwZoneId;
        /// <summary>
        /// This push has no request class. It gives a crystal amount beside the money amount, both
        /// int, and carries the same SDK field as the common order messages.
        /// </summary>
        public int m_dwCrystal;
        public int m_dwAmount;
    }

    /// <summary>
    /// The order request sends product id, signed data, order id and signature, each as a counted
    /// byte array. The reply returns product id, order id, amount and an int status.
    /// CMD_TRADE_GPLAY_ORDER_CONFIRMCS then resends product id, order id and amount with a
    /// signature.
    /// </summary>
    public class CMD_TRADE_GPLAY_ORDERCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_GPLAY_ORDERCS;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szSignedData_arraylen;
        public byte[] m_szSignedData;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public short m_szSignature_arraylen;
        public byte[] m_szSignature;
    }

    public class CMD_TRADE_GPLAY_ORDERSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_GPLAY_ORDERSC;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public int m_dwAmount;
        public int m_iStatus;
    }

    public class CMD_TRADE_GPLAY_ORDER_CONFIRMCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_GPLAY_ORDER_CONFIRMCS;
        public short m_szProductId_arraylen;
        public byte[] m_szProductId;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public int m_dwAmount;
        public short m_szSignature_arraylen;
        public byte[] m_szSignature;
    }

    public class CMD_TRADE_GPLAY_ORDER_CONFIRMSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_TRADE_GPLAY_ORDER_CONFIRMSC;
        public int m_iStatus;
    }

    public class CMD_BENEFIT_GIFTCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_BENEFIT_GIFTCS;
        /// <summary>
        /// Each of the three benefit requests sends only a VIP level as an int, and each reply is a
        /// single byte.
        /// </summary>
        public int m_dwVipLvl;
    }

    public class CMD_BENEFIT_GIFTSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_BENEFIT_GIFTSC;
        public byte m_bResult;
    }

    public class CMD_BENEFIT_VIP_DAILYCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_BENEFIT_VIP_DAILYCS;
        public int m_dwVipLvl;
    }

    public class CMD_BENEFIT_VIP_DAILYSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_BENEFIT_VIP_DAILYSC;
        public byte m_bResult;
    }

    public class CMD_BENEFIT_SALARY_INFOCS : CProtoBase
    {
        public const int CmdValue = MSG.CMD_BENEFIT_SALARY_INFOCS;
        public int m_dwVipLvl;
    }

    public class CMD_BENEFIT_SALARY_INFOSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_BENEFIT_SALARY_INFOSC;
        public byte m_bVIPSalaryStatus;
    }

    /// <summary>
    /// The consumption messages have no request classes; each comes from the server and carries a
    /// byte-array consume point.
    /// </summary>
    public class CMD_CONSUMESTAT_CONSUMESC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_CONSUMESTAT_CONSUMESC;
        public short m_szConsumePoint_arraylen;
        public byte[] m_szConsumePoint;
        public int m_nCount;
        public int m_nPrice;
    }

    public class CMD_CONSUMESTAT_REWARDSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_CONSUMESTAT_REWARDSC;
        public short m_szConsumePoint_arraylen;
        public byte[] m_szConsumePoint;
        public int m_nAmount;
    }

    public class CMD_CONSUMESTAT_CHARGEOKSC : CProtoBase
    {
        public const int CmdValue = MSG.CMD_CONSUMESTAT_CHARGEOKSC;
        public short m_szOrderId_arraylen;
        public byte[] m_szOrderId;
        public short m_szItemName_arraylen;
        public byte[] m_szItemName;
        public short m_szPayType_arraylen;
        public byte[] m_szPayType;
        /// <summary>
        /// Currency and virtual currency arrive as separate ints, after the order id, item name and
        /// pay type as counted bytes.
        /// </summary>
        public int m_nCurrency;
        public int m_nVCurrency;
    }

    public class ShopItem : CProtoBase
    {
        public ushort m_wItemID;
        public byte m_bCurrency;
        public int m_dwPrice;
    }

    /// <summary>
    /// Unlike the trade classes above, the shop and buy messages have no CmdValue constant, so
    /// their ids are read from MSG directly.
    /// </summary>
    public class CMD_TRADE_SHOP_LISTCS : CProtoBase
    {
        public byte m_bShopType;
    }

    public class CMD_TRADE_SHOP_LISTSC : CProtoBase
    {
        public byte m_bShopType;
        public short m_oItems_arraylen;
        public ShopItem[] m_oItems;
    }

    public class CMD_TRADE_BUYCS : CProtoBase
    {
        public byte m_bShopType;
        /// <summary>
        /// Item id and count are ushort, so a single buy asks for at most 65535 items; the reply
        /// echoes the item id beside the result.
        /// </summary>
        public ushort m_wItemID;
        public ushort m_wCount;
    }

    public class CMD_TRADE_BUYSC : CProtoBase
    {
        public byte m_bResult;
        public ushort m_wItemID;
    }

    /// <summary>Sent unasked when the role's attributes change (a charge credits crystals and the VIP level).</summary>
    public class CMD_ROLE_ATT_CHANGESC : CProtoBase
    {
        /// <summary>
        /// A byte count, so one push carries at most 255 attribute entries, each an index byte with
        /// a uint value.
        /// </summary>
        public byte m_atts_arraylen;
        public RoleAtt[] m_atts;
    }

    public class RoleAtt : CProtoBase
    {
        public byte m_bIndex;
        public uint m_dwValue;
    }
}
