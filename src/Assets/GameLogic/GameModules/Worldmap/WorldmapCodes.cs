/*
 * Gives the world map's message ids, result codes and callback signatures names of their own. Each
 * id member takes its value from a CProto.MSG constant, so the enums follow the wire ids wherever
 * those are defined. In CProto.MSG a request and its answer share one id, so a member named for
 * the CS side also equals its answer's id.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    /// <summary>The world map's message ids.</summary>
    public enum RequestCode
    {
        WorldmapInfo = CProto.MSG.CMD_WORLDMAP_INFOCS,
        WorldmapWarp = CProto.MSG.CMD_WORLDMAP_WARPCS,
        WorldmapOpen = CProto.MSG.CMD_WORLDMAP_OPENSC,
        WorldmapUnlock = CProto.MSG.CMD_WORLDMAP_UNLOCKSC,
        WorldmapSweepable = CProto.MSG.CMD_WORLDMAP_SWEEPABLESC,
        WorldmapAutobattle = CProto.MSG.CMD_WORLDMAP_AUTOBATTLECS,
        WorldmapElite = CProto.MSG.CMD_WORLDMAP_ELITEINFOCS,
        WorldmapSP = CProto.MSG.CMD_WORLDMAP_SPINFOSC,
        WorldmapEliteReset = CProto.MSG.CMD_WORLDMAP_ELITE_RESETCS,
        FuBenSweepOne = CProto.MSG.CMD_CHALLENGE_MONSTERGROUPCS
    }

    /// <summary>The army-group map bidding message ids.</summary>
    public enum ServerID
    {
        /// <summary>
        /// Each CS/SC pair here has the same value (16900 for the map list, 16901 for the bid), so
        /// casting a received id back to this enum can give either of the pair's names.
        /// </summary>
        IDLIST_SSID_GANG_BID_MAPCS = CProto.MSG.CMD_SSID_GANG_BID_MAPCS,
        IDLIST_SSID_GANG_BID_MAPSC = CProto.MSG.CMD_SSID_GANG_BID_MAPSC,
        IDLIST_SSID_GANG_BIDCS = CProto.MSG.CMD_SSID_GANG_BIDCS,
        IDLIST_SSID_GANG_BIDSC = CProto.MSG.CMD_SSID_GANG_BIDSC
    }

    public enum WorldmapWarpResult
    {
        SUCESS = 0,
        NODE = 1,
        MAP = 2
    }

    /// <summary>What an auto battle request asks (m_bAction).</summary>
    public enum WorldMapActionCode
    {
        Start = 0,
        Stop = 1,
        Gain = 2,
        Query = 3,
        Accelerate = 4,
        AutoStop = 5
    }

    public enum WorldMapResultCode
    {
        Success = 0,
        BagIsFull = 1
    }

    /// <summary>Answers to an army-group bid.</summary>
    public enum ServerCProtoState
    {
        /// <summary>
        /// A CMD_SSID_GANG_BIDSC answer carries this code in its int m_dwResult; casting a value
        /// that is not listed keeps the number, which then has no name.
        /// </summary>
        BID_SUCCESS = 0,
        BID_NOTENOUGH = 1,
        BID_EXIST = 2,
        BID_NOTENOUGH_LEVEL = 3,
        BID_NOT_BID = 4,
        BID_NUM_NOT_CHANGE = 5
    }

    /// <summary>The army-group PVP period: bidding (0), fighting (1), rest (2).</summary>
    public enum PVP_State
    {
        /// <summary>
        /// Cast from BidMap.m_dwMapStat; a value of 1 has no member here, so after the cast it
        /// stays an unnamed number.
        /// </summary>
        PVP_STAT_FRESHMEN = 0,
        PVP_STAT_END = 2
    }

    /// <summary>Which elite chapters a view shows (the old or the new world map's).</summary>
    public interface IEliteCopyDataModel
    {
        short GetValidChapterId(short _currentId);
        short GetPreChapterId(short validId);
        short GetNextChapterId(short validId);
        int IndexOf(short chapterId, out int totalCount);
    }

    public delegate void WarpHandle(int result, uint mapId);
    public delegate void OpenMapHandle(uint mapId);
    public delegate void SweepMapHandle(uint mapId);
    public delegate void OnAutoBattleStateChangeHandle(bool isAutoBattle);
}
