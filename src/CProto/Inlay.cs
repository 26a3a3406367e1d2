/*
 * Declares the wire messages for equipment refining and mosaic (stone) work: their ids in MSG,
 * shorter aliases in C2SPROTO, the container and result enums, and one class per message. A
 * request and its reply share one id in 14100-14108, so the direction of travel tells them apart,
 * and 14101 has only a server-to-client class. The classes hold public fields and no logic. Each
 * field's type sets the range of its value; a byte count, for example, tops out at 255.
 */
namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_EQUIP_REFINECS = 14100, CMD_EQUIP_REFINESC = 14100;
        public const int CMD_ROLE_MOSAICSC = 14101;
        public const int CMD_MOSAIC_AVAILCS = 14102, CMD_MOSAIC_AVAILSC = 14102;
        public const int CMD_MOSAIC_PLACECS = 14103, CMD_MOSAIC_PLACESC = 14103;
        public const int CMD_MOSAIC_UPGRADESTONECS = 14104, CMD_MOSAIC_UPGRADESTONESC = 14104;
        public const int CMD_MOSAIC_EXCHANGESTONECS = 14105, CMD_MOSAIC_EXCHANGESTONESC = 14105;
        public const int CMD_MOSAIC_LOCKCS = 14106, CMD_MOSAIC_LOCKSC = 14106;
        public const int CMD_ROB_GEM_CNTCS = 14107, CMD_ROB_GEM_CNTSC = 14107;
        public const int CMD_ROB_GEM_COMBINECS = 14108, CMD_ROB_GEM_COMBINESC = 14108;
    }

    public static partial class C2SPROTO
    {
        /// <summary>
        /// Each alias is the same compile-time constant as its MSG entry, so code may use either
        /// name and the value sent is identical.
        /// </summary>
        public const int EQUIP_REFINE_CS = MSG.CMD_EQUIP_REFINECS, EQUIP_REFINE_SC = MSG.CMD_EQUIP_REFINESC;
        public const int ROLE_MOSAIC_SC = MSG.CMD_ROLE_MOSAICSC;
        public const int MOSAIC_AVAIL_CS = MSG.CMD_MOSAIC_AVAILCS, MOSAIC_AVAIL_SC = MSG.CMD_MOSAIC_AVAILSC;
        public const int MOSAIC_PLACE_CS = MSG.CMD_MOSAIC_PLACECS, MOSAIC_PLACE_SC = MSG.CMD_MOSAIC_PLACESC;
        public const int MOSAIC_UPGRADESTONE_CS = MSG.CMD_MOSAIC_UPGRADESTONECS, MOSAIC_UPGRADESTONE_SC = MSG.CMD_MOSAIC_UPGRADESTONESC;
        /// <summary>
        /// For the exchange and lock messages only the request id has an alias here; their reply
        /// ids are reached through MSG.
        /// </summary>
        public const int MOSAIC_EXCHANGESTONE_CS = MSG.CMD_MOSAIC_EXCHANGESTONECS;
        public const int MOSAIC_LOCK_CS = MSG.CMD_MOSAIC_LOCKCS;
        public const int ROB_GEM_CNT_CS = MSG.CMD_ROB_GEM_CNTCS, ROB_GEM_CNT_SC = MSG.CMD_ROB_GEM_CNTSC;
        public const int ROB_GEM_COMBINE_CS = MSG.CMD_ROB_GEM_COMBINECS, ROB_GEM_COMBINE_SC = MSG.CMD_ROB_GEM_COMBINESC;
    }

    /// <summary>The containers: the item bag, a role's worn equipment, the tattoo bag, a role's worn tattoos.</summary>
    public enum CONTAINER_TYPE
    {
        /// <summary>
        /// No member has the value 0, so a default-initialized CONTAINER_TYPE, or a zero read into
        /// one, names no container.
        /// </summary>
        CONTAINER_TYPE_BODYWEAR = 1,
        CONTAINER_TYPE_ROLE_WEAR = 2,
        CONTAINER_TYPE_TATTOOBAG = 3,
        CONTAINER_TYPE_ROLE_TATTOO = 4
    }

    public enum ERROR_REFINESYS
    {
        REFINE_ITEMCOUNTER = 1,
        EXCEPTION = 2
    }

    public enum ERROR_MOSAICSYS
    {
        /// <summary>
        /// Several names share a value: 0 for the three OK codes and 1 for both error codes.
        /// Compare the number against the member meant for the reply at hand, because ToString on a
        /// shared value may return any of the names that carry it.
        /// </summary>
        AVAIL_OK = 0,
        AVAIL_ERROR = 1,
        PLACE_ERROR = 1,
        EXCHANGESTONE_OK = 0,
        UPGRADESTONE_OK = 0,
        UPGRADESTONE_NOSTONE = 1,
        UPGRADESTONE_NOSLOT = 2
    }

    public class CMD_EQUIP_REFINECS : CProtoBase
    {
        public uint m_dwObjectID;
        public byte m_bConType;
        public byte m_bConPos;
        public byte m_bUseRefineStone;
    }

    public class CMD_EQUIP_REFINESC : CProtoBase
    {
        public byte m_bResult;
    }

    /// <summary>Sent unasked after a refine: the perfect-refine count and its time.</summary>
    public class CMD_ROLE_MOSAICSC : CProtoBase
    {
        public byte m_cPerfectCnt;
        public byte m_cPerfectCycle;
        public uint m_dwPerfectLeftTime;
    }

    public class CMD_MOSAIC_AVAILCS : CProtoBase
    {
        public uint m_dwObjectID;
        public byte m_bConType;
        public byte m_bConPos;
    }

    public class CMD_MOSAIC_AVAILSC : CProtoBase
    {
        /// <summary>
        /// The reply echoes the request's object id and container type and position beside the
        /// result and count, so a reply can be matched to the item it answers.
        /// </summary>
        public byte m_cResult;
        public uint m_dwObjectID;
        public byte m_bConType;
        public byte m_bConPos;
        public byte m_availCount;
    }

    public class CMD_MOSAIC_PLACECS : CProtoBase
    {
        public uint m_dwObjectID;
        public byte m_bWearConPos;
        public byte m_bMosaicPos;
        public byte m_bBagConPos;
    }

    public class CMD_MOSAIC_PLACESC : CProtoBase
    {
        public byte m_cResult;
    }

    public class CMD_MOSAIC_UPGRADESTONECS : CProtoBase
    {
        public uint m_dwBaseID;
    }

    public class CMD_MOSAIC_UPGRADESTONESC : CProtoBase
    {
        public byte m_cResult;
    }

    public class CMD_MOSAIC_EXCHANGESTONECS : CProtoBase
    {
        public uint m_dwBaseID;
        public byte m_cFullExchange;
    }

    public class CMD_MOSAIC_EXCHANGESTONESC : CProtoBase
    {
        public byte m_cResult;
    }

    public class CMD_MOSAIC_LOCKCS : CProtoBase
    {
        public uint m_dwObjectID;
        public byte m_bConType;
        public byte m_bConPos;
        /// <summary>
        /// This short count goes with m_lock, following the _arraylen naming used across these
        /// classes. Set it from m_lock.Length when filling a request; as a short it cannot exceed
        /// 32767.
        /// </summary>
        public short m_lock_arraylen;
        public byte[] m_lock;
    }

    public class CMD_MOSAIC_LOCKSC : CProtoBase
    {
        public byte m_cResult;
    }

    public class CMD_ROB_GEM_CNTCS : CProtoBase
    {
        public uint m_dwRoleID;
    }

    public class CMD_ROB_GEM_CNTSC : CProtoBase
    {
        /// <summary>
        /// Six int counts, one per gem colour, in the same green-to-red order as the combine counts
        /// in CMD_ROB_INFOSC.
        /// </summary>
        public int m_dwGreenGemCnt;
        public int m_dwBlueGemCnt;
        public int m_dwPurpleGemCnt;
        public int m_dwGoldGemCnt;
        public int m_dwOrangeGemCnt;
        public int m_dwRedGemCnt;
    }

    public class CMD_ROB_GEM_COMBINECS : CProtoBase
    {
        public uint m_dwGemType;
    }

    public class CMD_ROB_GEM_COMBINESC : CProtoBase
    {
        public uint m_dwResult;
    }
}
