namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_SSID_GANG_BID_MAPCS = 16900, CMD_SSID_GANG_BID_MAPSC = 16900;
        public const int CMD_SSID_GANG_BIDCS = 16901, CMD_SSID_GANG_BIDSC = 16901;
    }

    /// <summary>Asks for the army-group (PVP) maps: who holds and who challenges each.</summary>
    public class CMD_SSID_GANG_BID_MAPCS : CProtoBase
    {
        public uint m_dwGangId;
    }

    public class CMD_SSID_GANG_BID_MAPSC : CProtoBase
    {
        public BidMap m_stBidMap;
    }

    /// <summary>The PVP state (PVP_State), its time left and the maps.</summary>
    public class BidMap : CProtoBase
    {
        public int m_dwMapStat;
        public uint m_dwStatLastTime;
        public byte m_stMaps_arraylen;
        public MapData[] m_stMaps;
    }

    public class MapData : CProtoBase
    {
        public uint m_dwMapID;
        public uint m_dwOwnerGangID;
        public uint m_dwChallengeGangID;
    }

    /// <summary>A bid of the army group for a map; m_dwResult: ServerCProtoState.BID_*.</summary>
    public class CMD_SSID_GANG_BIDCS : CProtoBase
    {
        public uint m_dwGangId;
        public uint m_dwRoleId;
        public uint m_dwMapID;
        public int m_dwBids;
    }

    public class CMD_SSID_GANG_BIDSC : CProtoBase
    {
        public int m_dwResult;
    }
}
