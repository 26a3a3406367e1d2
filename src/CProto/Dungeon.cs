/*
 * Declares the dungeon messages' ids, which CMDDEFINE repeats under the same names, and their
 * layouts for CProtoBase's field-order codec. CMD_DUNGEON_REFRESHSC nests one structure for each
 * kind of refresh and carries all of them in every message, whatever m_bReason holds. Its size is
 * therefore fixed apart from its name arrays. RoleBase at the end holds a role's id and zone id.
 */
namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_MAPEVENT_LOADSC = 17900;
        public const int CMD_DUNGEON_REFRESHSC = 17901;
        public const int CMD_DUNGEON_QUICK_REVIVESC = 17902;
        public const int CMD_DELTMPROLE_SC = 12015;
    }

    /// <summary>The ids by the names that the dungeon module uses.</summary>
    public static partial class CMDDEFINE
    {
        /// <summary>
        /// Each of these is defined from its MSG value, so the two cannot differ.
        /// </summary>
        public const int CMD_MAPEVENT_LOADSC = MSG.CMD_MAPEVENT_LOADSC;
        public const int CMD_DUNGEON_REFRESHSC = MSG.CMD_DUNGEON_REFRESHSC;
        public const int CMD_DUNGEON_QUICK_REVIVESC = MSG.CMD_DUNGEON_QUICK_REVIVESC;
        public const int CMD_DELTMPROLE_SC = MSG.CMD_DELTMPROLE_SC;
    }

    /// <summary>An event standing on a node of the dungeon's links.</summary>
    public class MapEvent : CProtoBase
    {
        /// <summary>
        /// A MapEvent is four bytes: the node (1), the event id (2) and the state (1).
        /// </summary>
        public byte m_bNode;
        public ushort m_wEventID;
        public byte m_bState;
    }

    public class CMD_MAPEVENT_LOADSC : CProtoBase
    {
        public byte m_bType;
        public uint m_dwOwner;
        /// <summary>
        /// The count is one byte, so at most 255 events fit. Three events make the message 6 + 3 ×
        /// 4 = 18 bytes.
        /// </summary>
        public byte m_events_arraylen;
        public MapEvent[] m_events = new MapEvent[0];
    }

    public class TreasureEventResult : CProtoBase
    {
        /// <summary>
        /// Declarations with several names keep left-to-right order. The four ids come first, then
        /// the four counts, then the six uints, for 8 + 4 + 24 = 36 bytes. An item's id and count
        /// are therefore not adjacent on the wire.
        /// </summary>
        public ushort m_wBaseID0, m_wBaseID1, m_wBaseID2, m_wBaseID3;
        public byte m_bCount0, m_bCount1, m_bCount2, m_bCount3;
        public uint m_dwCopper, m_dwGold, m_dwExp, m_dwContribution, m_dwReputation, m_dwClover;
    }

    public class TreasureDungeonRefresh : CProtoBase
    {
        public byte m_bCount;
    }

    public class CrystalDungeonRefresh : CProtoBase
    {
        public ushort m_wConductID;
        public byte m_szName_arraylen;
        public byte[] m_szName = new byte[0];
    }

    public class WorldBossDungeonRefresh : CProtoBase
    {
        public byte m_bSettle;
        public uint m_dwGold;
        public uint m_dwExtraIncome;
        public byte m_szFinalStrike_arraylen;
        public byte[] m_szFinalStrike = new byte[0];
    }

    public class BattleFieldDungeonRefresh : CProtoBase
    {
        public byte m_bReason;
        public byte m_bWin;
        public byte m_bFortressState;
        public byte m_bCastleState;
        public uint m_dwGang;
        public ushort m_wProvision, m_wContribution1, m_wCopper1, m_wContribution2, m_wContribution3, m_wCopper3;
        public byte m_szName_arraylen;
        public byte[] m_szName = new byte[0];
    }

    /// <summary>A change in the dungeon; m_bReason (DungeonRefreshReason) says which of the fields count.</summary>
    public class CMD_DUNGEON_REFRESHSC : CProtoBase
    {
        /// <summary>
        /// With every name array empty, this message is 143 bytes, and each name byte adds one
        /// more.
        /// </summary>
        public byte m_bReason;
        public byte m_bState;
        public byte m_bSubState;
        public byte m_szInfo_arraylen;
        public byte[] m_szInfo = new byte[0];
        /// <summary>
        /// m_dwCoundown is read straight after the m_szInfo bytes, so a wrong info count shifts
        /// this field and everything after it.
        /// </summary>
        public uint m_dwCoundown;
        public byte m_bCoundownType;
        public byte m_bAwardResult;
        public byte m_szAwardHolder_arraylen;
        public byte[] m_szAwardHolder = new byte[0];
        public TreasureEventResult m_awardExtra = new TreasureEventResult();
        public ushort m_wStreak;
        public byte m_bNotify;
        public byte m_szGodName_arraylen;
        public byte[] m_szGodName = new byte[0];
        public byte m_bRecoverType;
        public uint m_dwTotalRecover;
        public byte m_bMinorItem, m_bMinorCost, m_bModerateItem, m_bModerateCost, m_bMajorItem, m_bMajorCost;
        /// <summary>
        /// Decode reads each nested refresh in full every time, whichever one m_bReason points to.
        /// </summary>
        public TreasureDungeonRefresh m_treasureRefresh = new TreasureDungeonRefresh();
        public CrystalDungeonRefresh m_crystalRefresh = new CrystalDungeonRefresh();
        public WorldBossDungeonRefresh m_worldbossRefresh = new WorldBossDungeonRefresh();
        /// <summary>
        /// This field reuses WorldBossDungeonRefresh, so it takes 10 bytes plus its name, like the
        /// field above.
        /// </summary>
        public WorldBossDungeonRefresh m_gangBossRefresh = new WorldBossDungeonRefresh();
        public BattleFieldDungeonRefresh m_battlefieldRefresh = new BattleFieldDungeonRefresh();
        public byte m_bLordBossNotify;
        public uint m_dwSceneOwner;
        public byte m_bReverseBiter;
        public byte m_szRDBiterName_arraylen;
        public byte[] m_szRDBiterName = new byte[0];
        public byte m_szRDSufferName_arraylen;
        public byte[] m_szRDSufferName = new byte[0];
        public uint m_dwReverseDamage, m_dwPhyAttackDamage, m_dwPhyDefenceDamage, m_dwMagicAttackDamage, m_dwMagicDefenceDamage, m_dwStuntAttackDamage, m_dwStuntDefenceDamage;
    }

    public class CMD_DUNGEON_QUICK_REVIVESC : CProtoBase
    {
        public uint m_dwObjectID;
        public byte m_bCount;
    }
}

namespace CProto
{
    /// <summary>The full record of a role.</summary>
    public class RoleBase : CProtoBase
    {
        /// <summary>
        /// This class is two uints, eight bytes in all: the id, then the zone id.
        /// </summary>
        public uint m_dwRoleID;
        public uint m_dwRoleZoneID;
    }
}
