/*
 * Names the kinds of dungeon refresh as byte values, so each one fits in a single byte.
 */
namespace Assets.GameLogic.GameModules.DungeonModule
{
    /// <summary>What a dungeon refresh from the server is about.</summary>
    public enum DungeonRefreshReason : byte
    {
        /// <summary>
        /// Numbering starts at 0 and rises by one in order, so DUNGEON_REFRESH_TREASURE is 3;
        /// reordering the names changes their values.
        /// </summary>
        DUNGEON_REFRESH_STATE = 0,
        DUNGEON_REFRESH_MESSAGE,
        DUNGEON_REFRESH_COUNTDOWN,
        DUNGEON_REFRESH_TREASURE,
        DUNGEON_REFRESH_STREAK,
        DUNGEON_REFRESH_RECOVER,
        DUNGEON_REFRESH_PVE_TREASURE,
        DUNGEON_REFRESH_CRYSTAL,
        DUNGEON_REFRESH_WORLDBOSS,
        DUNGEON_REFRESH_GANGBOSS,
        DUNGEON_REFRESH_BATTLEFIELD,
        DUNGEON_REFRESH_LORDBOSS,
        DUNGEON_REFRESH_OWNER,
        DUNGEON_REFRESH_REVERSEDAMAGE,
    }
}
