/*
 * Message numbers and payload classes for world map traffic: opening the map, warping, map state
 * pushes, stamina spent, auto battle (sweep), elite copies and a monster group challenge. A CS
 * class is what the client sends and an SC class is what the server sends. A request and its
 * answer share one number, so the direction tells them apart. Each array field follows a count
 * field named with _arraylen, and the width of that count sets the most entries the array can
 * hold.
 */
namespace CProto
{
    public static partial class MSG
    {
        /// <summary>
        /// Both names resolve to 17500; the same pattern holds for each CS/SC pair below.
        /// </summary>
        public const int CMD_WORLDMAP_INFOCS = 17500, CMD_WORLDMAP_INFOSC = 17500;
        public const int CMD_WORLDMAP_WARPCS = 17501, CMD_WORLDMAP_WARPSC = 17501;
        /// <summary>
        /// Open, unlock and sweepable exist only as SC numbers, so the server sends these without a
        /// client request.
        /// </summary>
        public const int CMD_WORLDMAP_OPENSC = 17502;
        public const int CMD_WORLDMAP_UNLOCKSC = 17503;
        public const int CMD_WORLDMAP_SWEEPABLESC = 17504;
        public const int CMD_WORLDMAP_AUTOBATTLECS = 17505, CMD_WORLDMAP_AUTOBATTLESC = 17505;
        public const int CMD_WORLDMAP_SPINFOSC = 17506;
        public const int CMD_WORLDMAP_ELITEINFOCS = 17507, CMD_WORLDMAP_ELITEINFOSC = 17507;
        public const int CMD_WORLDMAP_ELITE_RESETCS = 17508, CMD_WORLDMAP_ELITE_RESETSC = 17508;
        /// <summary>
        /// There is only a client-to-server number here; no answer number is declared.
        /// </summary>
        public const int CMD_CHALLENGE_MONSTERGROUPCS = 17509;
    }

    /// <summary>Asks for the world map: every map of the role, its main city and where it stands.</summary>
    public class CMD_WORLDMAP_INFOCS : CProtoBase
    {
        public byte m_bType;
    }

    public class CMD_WORLDMAP_INFOSC : CProtoBase
    {
        public uint m_dwMainCityID;
        public uint m_dwCurrentMapID;
        public uint m_dwCurrentNodeID;
        public uint m_dwActivityID;
        public uint m_dwRoomID;
        /// <summary>
        /// This is a ushort count, so the map list can hold up to 65535 tiles, more than the 255
        /// allowed by the byte counts elsewhere.
        /// </summary>
        public ushort m_maps_arraylen;
        public MapTile[] m_maps;
    }

    /// <summary>A map of the world map: type 1 main city, 2 dungeon, 3 PVP dungeon.</summary>
    public class MapTile : CProtoBase
    {
        public uint m_dwMapID;
        public byte m_bType;
        public uint m_dwSceneTemplateID;
        public byte m_bOpen;
        public byte m_bUnlock;
        public byte m_bSweepable;
        /// <summary>
        /// This byte count gives the number of ids in m_adjoinMaps, the ids of the maps next to
        /// this one.
        /// </summary>
        public byte m_adjoinMaps_arraylen;
        public uint[] m_adjoinMaps;
    }

    public class CMD_WORLDMAP_WARPCS : CProtoBase
    {
        public uint m_dwMapID;
        public uint m_dwNodeID;
        public uint m_dwActivityID;
        public uint m_dwRoomID;
    }

    public class CMD_WORLDMAP_WARPSC : CProtoBase
    {
        public byte m_bResult;
        public uint m_dwMapID;
        public uint m_dwNodeID;
    }

    /// <summary>Sent unasked: a map was opened, unlocked, made sweepable.</summary>
    public class CMD_WORLDMAP_OPENSC : CProtoBase
    {
        public uint m_dwMapID;
    }

    public class CMD_WORLDMAP_UNLOCKSC : CProtoBase
    {
        public uint m_dwMapID;
    }

    public class CMD_WORLDMAP_SWEEPABLESC : CProtoBase
    {
        public uint m_dwMapID;
    }

    /// <summary>Sent unasked: strength (SP) spent.</summary>
    public class CMD_WORLDMAP_SPINFOSC : CProtoBase
    {
        /// <summary>
        /// The field is a signed int despite its dw prefix.
        /// </summary>
        public int m_dwSPSub;
    }

    /// <summary>Auto battle (sweep) of up to 5 maps; m_bAction: WorldMapActionCode.</summary>
    public class CMD_WORLDMAP_AUTOBATTLECS : CProtoBase
    {
        public byte m_bAction;
        public byte m_bIsElite;
        /// <summary>
        /// Per the check box control, the UI offers 1, 6 or 12 rounds.
        /// </summary>
        public int m_dwRounds;
        public byte m_dwMapIds_arraylen;
        /// <summary>
        /// Map ids here are int, while MapTile and the warp messages use uint, so callers cast
        /// between the two.
        /// </summary>
        public int[] m_dwMapIds;
    }

    public class CMD_WORLDMAP_AUTOBATTLESC : CProtoBase
    {
        public byte m_bAction;
        public byte m_bResult;
        public byte m_bIsElite;
        public byte m_bIsRuning;
        public int m_dwMapID;
        public int m_dwCostTime;
        public int m_dwCostTimePerRound;
        public int m_dwGainMoney;
        public int m_dwGainClover;
        public int m_dwGainExp;
        public int m_dwGainContribution;
        public int m_dwGainPopularity;
        public byte m_dwAwardItem_arraylen;
        public Item[] m_dwAwardItem;
        public byte m_monsters_arraylen;
        public int[] m_monsters;
    }

    /// <summary>An item and its count.</summary>
    public class Item : CProtoBase
    {
        public ushort m_wBaseID;
        /// <summary>
        /// The count is a byte, so one entry holds 0 to 255 of an item.
        /// </summary>
        public byte m_bCount;
    }

    /// <summary>Asks which elite copies (by map id) are still to be fought today (m_dwStat 1).</summary>
    public class CMD_WORLDMAP_ELITEINFOCS : CProtoBase
    {
        public byte m_dwMapIds_arraylen;
        public int[] m_dwMapIds;
    }

    public class CMD_WORLDMAP_ELITEINFOSC : CProtoBase
    {
        public uint m_dwResetCount;
        public byte m_dwMapIds_arraylen;
        /// <summary>
        /// The map ids and their states come as two arrays, each with its own count.
        /// </summary>
        public int[] m_dwMapIds;
        public byte m_dwStat_arraylen;
        public byte[] m_dwStat;
    }

    public class CMD_WORLDMAP_ELITE_RESETCS : CProtoBase
    {
        public byte m_dwMapIds_arraylen;
        public int[] m_dwMapIds;
    }

    public class CMD_WORLDMAP_ELITE_RESETSC : CProtoBase
    {
        public byte m_bResult;
    }

    public class CMD_CHALLENGE_MONSTERGROUPCS : CProtoBase
    {
        public int m_monsterGrpID;
    }
}
