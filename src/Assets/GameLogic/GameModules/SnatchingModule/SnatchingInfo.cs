using Assets.GameLogic.GameModules.InlayModule;

namespace Assets.GameLogic.GameModules.SnatchingModule
{
    /// <summary>What changed when SnatchingManager fires its RefreshEvent.</summary>
    public enum SnatchingRefreshReason
    {
        SnatchingInfo,
        CompetitorList,
        RecordList
    }

    /// <summary>A role (or a monster group, when IsFakePlayer) that holds pieces to snatch.</summary>
    public class SnatchingCompetitorInfo
    {
        public bool IsFakePlayer;
        public string Name;
        public int Level;
        public uint CombatAbility;
        public int SuRate;
        public uint ArmyRank;
        public int BaseID;
        public int RoleID;
    }

    /// <summary>Who snatched a piece of which gem from the role.</summary>
    public class SnatchingRecordInfo
    {
        public int RoleID;
        public string Name;
        public DiamondType PieceType;
    }
}
