namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_PACK_INFOCS = 14200, CMD_PACK_INFOSC = 14200;
        public const int CMD_EQUIP_ONCS = 14201, CMD_EQUIP_ONSC = 14201;
        public const int CMD_EQUIP_OFFCS = 14202, CMD_EQUIP_OFFSC = 14202;
        public const int CMD_TATTOO_ONCS = 14203, CMD_TATTOO_ONSC = 14203;
        public const int CMD_TATTOO_OFFCS = 14204, CMD_TATTOO_OFFSC = 14204;
        public const int CMD_TATTOO_MOVECS = 14205, CMD_TATTOO_MOVESC = 14205;
    }

    /// <summary>A thing in a container: whose (role id, 0 for the bags), which container (CONTAINER_TYPE), where, what.</summary>
    public class PackItem : CProtoBase
    {
        public uint m_dwRoleID;
        public byte m_bConType;
        public byte m_bPos;
        public ushort m_wBaseID;
        public byte m_bLevel;
    }

    /// <summary>Asks for the contents of the bags and of the roles' worn containers.</summary>
    public class CMD_PACK_INFOCS : CProtoBase
    {
        public uint m_dwRoleID;
    }

    public class CMD_PACK_INFOSC : CProtoBase
    {
        public short m_items_arraylen;
        public PackItem[] m_items;
    }

    /// <summary>Moves a thing between a bag (m_nBagPos) and a role's worn container (m_nWearPos); -1: the fitting place.</summary>
    public class CMD_EQUIP_ONCS : CProtoBase
    {
        public uint m_dwRoleID;
        public short m_nBagPos;
        public short m_nWearPos;
    }

    public class CMD_EQUIP_ONSC : CProtoBase
    {
        public byte m_bResult;
        public uint m_dwRoleID;
        public short m_nBagPos;
        public short m_nWearPos;
    }

    public class CMD_EQUIP_OFFCS : CMD_EQUIP_ONCS
    {
    }

    public class CMD_EQUIP_OFFSC : CMD_EQUIP_ONSC
    {
    }

    public class CMD_TATTOO_ONCS : CMD_EQUIP_ONCS
    {
    }

    public class CMD_TATTOO_ONSC : CMD_EQUIP_ONSC
    {
    }

    public class CMD_TATTOO_OFFCS : CMD_EQUIP_ONCS
    {
    }

    public class CMD_TATTOO_OFFSC : CMD_EQUIP_ONSC
    {
    }

    /// <summary>Moves a worn tattoo from one slot to another.</summary>
    public class CMD_TATTOO_MOVECS : CProtoBase
    {
        public uint m_dwRoleID;
        public byte m_bFrom;
        public byte m_bTo;
    }

    public class CMD_TATTOO_MOVESC : CProtoBase
    {
        public byte m_bResult;
        public uint m_dwRoleID;
        public byte m_bFrom;
        public byte m_bTo;
    }
}
