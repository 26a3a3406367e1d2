/*
 * Declares message ids and payload classes for the daily liveness quests, the activity board and
 * new rewards. Most request (CS) and reply (SC) pairs share one id, so sending a request and
 * registering for its reply use the same number. Each array field is preceded by a ushort
 * _arraylen count. ProtoID repeats the new-reward ids from MSG.
 */
namespace CProto
{
    public static partial class MSG
    {
        /// <summary>
        /// Request and reply share id 19010; the CS or SC suffix is the only thing that tells them
        /// apart.
        /// </summary>
        public const int CMD_ENLIVEN_QUEST_QUERYCS = 19010, CMD_ENLIVEN_QUEST_QUERYSC = 19010;
        /// <summary>
        /// Has no request partner, so this message arrives only from the server.
        /// </summary>
        public const int CMD_ENLIVEN_QUEST_COMPLETESC = 19011;
        public const int CMD_ENLIVEN_GET_AWARDCS = 19012, CMD_ENLIVEN_GET_AWARDSC = 19012;
        public const int CMD_ACTIVITYBOARD_LISTCS = 19013, CMD_ACTIVITYBOARD_LISTSC = 19013;
        public const int CMD_ACTIVITYBOARD_DETAILCS = 19014, CMD_ACTIVITYBOARD_DETAILSC = 19014;
        public const int CMD_ACTIVITYBOARD_GET_AWARDCS = 19015, CMD_ACTIVITYBOARD_GET_AWARDSC = 19015;
        /// <summary>
        /// Also has no request partner: a server-only message on 19016.
        /// </summary>
        public const int CMD_ACTIVITYBOARD_AWARD_SPLASHSC = 19016;
        public const int CMD_ACTIVITYBOARD_TEXTCS = 19019, CMD_ACTIVITYBOARD_TEXTSC = 19019;
        /// <summary>
        /// The new-reward ids sit in the 15000 range, apart from the 19000 range of the other
        /// messages here.
        /// </summary>
        public const int CMD_NEW_REWARD_INFOCS = 15020, CMD_NEW_REWARD_INFOSC = 15020;
        public const int CMD_NEW_REWARD_GETCS = 15021, CMD_NEW_REWARD_GETSC = 15021;
    }

    public static partial class ProtoID
    {
        /// <summary>
        /// These alias the MSG constants, so changing an id in MSG changes it here as well.
        /// </summary>
        public const int CMD_NEW_REWARD_INFOCS = MSG.CMD_NEW_REWARD_INFOCS, CMD_NEW_REWARD_INFOSC = MSG.CMD_NEW_REWARD_INFOSC;
        public const int CMD_NEW_REWARD_GETCS = MSG.CMD_NEW_REWARD_GETCS, CMD_NEW_REWARD_GETSC = MSG.CMD_NEW_REWARD_GETSC;
    }

    public enum ErrorCode
    {
        SUCC = 0,
    }

    /// <summary>
    /// Board results: 0 is success, 1 is full and 2 is a failed award.
    /// </summary>
    public enum ActivityBoardCode
    {
        SUCC = 0,
        FULL = 1,
        AWARD_FAIL = 2,
    }

    /// <summary>
    /// Silver is the only NewReward.m_bType value that has a name.
    /// </summary>
    public enum NewRewardType
    {
        Silver = 2,
    }

    /// <summary>What a new-reward request came back with (0: no more rewards).</summary>
    public enum resultType
    {
        /// <summary>
        /// Here 0 means failure, unlike ErrorCode and ActivityBoardCode, where 0 is success.
        /// </summary>
        Fail = 0,
        Success = 1,
        Full = 2,
    }

    public enum REWRADBAG_TYPE
    {
        I = 1,
    }

    public class SDailyQuest : CProtoBase
    {
        public uint m_uiID;
        public uint m_uiAvailable;
        public uint m_uiCompNums;
        public uint m_uiHasCompNums;
    }

    public class SDailyAward : CProtoBase
    {
        public uint m_uiID;
        public uint m_uiAwardValue;
        public uint m_uiAcceptFlag;
    }

    public class CMD_ENLIVEN_QUEST_QUERYCS : CProtoBase
    {
        public uint m_uiUid;
    }

    public class CMD_ENLIVEN_QUEST_QUERYSC : CProtoBase
    {
        public uint m_uiCurEnlivenValue;
        /// <summary>
        /// Because each count is a ushort, a list here can hold at most 65535 entries.
        /// </summary>
        public ushort m_aDailyQuestList_arraylen;
        public SDailyQuest[] m_aDailyQuestList;
        public ushort m_aDailyAwardList_arraylen;
        public SDailyAward[] m_aDailyAwardList;
    }

    /// <summary>Sent by the server when a daily quest makes progress.</summary>
    public class CMD_ENLIVEN_QUEST_COMPLETESC : CProtoBase
    {
        public uint m_uiQuestID;
        public uint m_uiNum;
        public uint m_uiCurToltalEnlivenVal;
    }

    public class CMD_ENLIVEN_GET_AWARDCS : CProtoBase
    {
        public uint m_uiAwardID;
    }

    /// <summary>
    /// The reply repeats the award id, so a handler can tell which award the result belongs to.
    /// </summary>
    public class CMD_ENLIVEN_GET_AWARDSC : CProtoBase
    {
        public uint m_uiResult;
        public uint m_uiAwardID;
    }

    public class ActivityBoardInfo : CProtoBase
    {
        public uint m_dwActivityID;
    }

    public class ActivityBoardBlock : CProtoBase
    {
        public uint m_dwBlockId;
    }

    public class CMD_ACTIVITYBOARD_LISTCS : CProtoBase
    {
        public uint m_dwRoleId;
    }

    public class CMD_ACTIVITYBOARD_LISTSC : CProtoBase
    {
        public uint m_dwResult;
        public ushort m_activityInfo_arraylen;
        public ActivityBoardInfo[] m_activityInfo;
    }

    public class CMD_ACTIVITYBOARD_DETAILCS : CProtoBase
    {
        public uint m_dwActivityID;
    }

    public class CMD_ACTIVITYBOARD_DETAILSC : CProtoBase
    {
        public uint m_dwResult;
        public ushort m_blocks_arraylen;
        public ActivityBoardBlock[] m_blocks;
    }

    /// <summary>
    /// An award is named by three ids: the activity, a block within it and an item.
    /// </summary>
    public class CMD_ACTIVITYBOARD_GET_AWARDCS : CProtoBase
    {
        public uint m_dwActivityID;
        public uint m_dwBlockId;
        public uint m_dwItemId;
    }

    public class CMD_ACTIVITYBOARD_GET_AWARDSC : CProtoBase
    {
        public uint m_dwResult;
    }

    /// <summary>Sent by the server: SUCC when an activity reward waits to be taken.</summary>
    public class CMD_ACTIVITYBOARD_AWARD_SPLASHSC : CProtoBase
    {
        public uint m_uiResult;
    }

    /// <summary>
    /// Carries no fields; the message id alone makes the request.
    /// </summary>
    public class CMD_ACTIVITYBOARD_TEXTCS : CProtoBase
    {
    }

    public class CMD_ACTIVITYBOARD_TEXTSC : CProtoBase
    {
        public string m_strText;
    }

    public class NewReward : CProtoBase
    {
        public byte m_bType;
        public uint m_nID;
        public uint m_nVal;
    }

    public class CMD_NEW_REWARD_INFOCS : CProtoBase
    {
        public int m_dwLevel;
    }

    /// <summary>
    /// Has the same fields, in the same order, as the get reply below, so both replies can be read
    /// the same way.
    /// </summary>
    public class CMD_NEW_REWARD_INFOSC : CProtoBase
    {
        public byte m_bResult;
        public ushort m_wLeftTime;
        public ushort m_astReward_arraylen;
        public NewReward[] m_astReward;
    }

    public class CMD_NEW_REWARD_GETCS : CProtoBase
    {
        public int m_dwLevel;
    }

    /// <summary>
    /// Returns the same result, time and reward list as the info reply.
    /// </summary>
    public class CMD_NEW_REWARD_GETSC : CProtoBase
    {
        public byte m_bResult;
        public ushort m_wLeftTime;
        public ushort m_astReward_arraylen;
        public NewReward[] m_astReward;
    }
}
