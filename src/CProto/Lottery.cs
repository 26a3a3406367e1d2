namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_LOTTERY_INFOCS = 15030, CMD_LOTTERY_INFOSC = 15030;
        public const int CMD_LOTTERY_HUNTCS = 15031, CMD_LOTTERY_HUNTSC = 15031;
    }

    /// <summary>A prize on a lottery wheel.</summary>
    public class TreasureItem : CProtoBase
    {
        public uint m_dwItemId;
    }

    public class CMD_LOTTERY_INFOCS : CProtoBase
    {
    }

    /// <summary>The three lottery places (hero, dragon, god): the keys, the crystals a draw costs, the prizes.</summary>
    public class CMD_LOTTERY_INFOSC : CProtoBase
    {
        public uint m_dwHeroKeyID;
        public uint m_dwDragonKeyID;
        public uint m_dwCost1;
        public uint m_dwCost2;
        public uint m_dwCost3;
        public ushort m_arrItem1_arraylen;
        public TreasureItem[] m_arrItem1;
        public ushort m_arrItem2_arraylen;
        public TreasureItem[] m_arrItem2;
        public ushort m_arrItem3_arraylen;
        public TreasureItem[] m_arrItem3;
    }

    /// <summary>One draw at a place (1 hero, 2 dragon, 3 god).</summary>
    public class CMD_LOTTERY_HUNTCS : CProtoBase
    {
        public byte m_bPlace;
        public byte m_bType;
    }

    public class CMD_LOTTERY_HUNTSC : CProtoBase
    {
        public uint m_dwResult;
        public byte m_bPlace;
        public uint m_dwItemId;
    }
}
