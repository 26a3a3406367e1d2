namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_FIGHT_MEMBERSC = 17903;
        public const int CMD_REQUEST_ENTER_BATTLECS = 17904;
        public const int CMD_FIGHT_FINSC = 17905;
        public const int CMD_GETBATTLEREPORTSC = 17906;
    }

    /// <summary>The battle's ids by the names its callers use.</summary>
    public enum BattleMsg
    {
        CMD_ADDFIGHTERINBATTLESC = MSG.CMD_FIGHT_MEMBERSC,
        CMD_REQUEST_ENTER_BATTLECS = MSG.CMD_REQUEST_ENTER_BATTLECS,
        CMD_GETBATTLEREPORTSC = MSG.CMD_GETBATTLEREPORTSC,
    }

    public enum MiracleMsg
    {
        CMD_ADDFIGHTERINBATTLESC = MSG.CMD_FIGHT_MEMBERSC,
    }

    public enum FightObjType
    {
        FIGHTOBJ_TYPE_MONSTER = 1,
        FIGHTOBJ_TYPE_PLAYER = 2,
        FIGHTOBJ_TYPE_PLAYEREX = 3,
    }

    public class FightMonster : CProtoBase
    {
        public ushort wBaseID;
    }

    public class FightPlayer : CProtoBase
    {
        public SimpleRoleBase simpleRoleBase = new SimpleRoleBase();
    }

    /// <summary>A fighter: a monster or a player (bType, FightObjType), its life and anger.</summary>
    public class FightObject : CProtoBase
    {
        public byte bType;
        public uint dwHP;
        public uint dwMaxHP;
        public uint dwAnger;
        public FightMonster monster = new FightMonster();
        public FightPlayer player = new FightPlayer();
    }

    public class CMD_REQUEST_ENTER_BATTLECS : CProtoBase
    {
        public byte m_bResult;
    }

    /// <summary>Both sides of a battle: defender (left, places 0-8) and attacker (right, places 9-17).</summary>
    public class CMD_FIGHT_MEMBERSC : CProtoBase
    {
        public byte bHpShowType;
        public ushort m_wDramaID;
        public int iDefendArmyRank;
        public int iAttackArmyRank;
        public byte m_cDefendLevel;
        public byte m_cAttackLevel;
        public byte m_szDefenceName_arraylen;
        public byte[] m_szDefenceName = new byte[0];
        public byte m_szAttackName_arraylen;
        public byte[] m_szAttackName = new byte[0];
        public byte astMemberList_arraylen;
        public FightObject[] astMemberList = new FightObject[0];
    }

    /// <summary>What an action did to one defender (its place): how it was hit (FIGHT_HIT_RESULT_*), its life and anger after.</summary>
    public class FightResult : CProtoBase
    {
        public byte bDefender;
        public byte bHitResult;
        public uint dwHP;
        public uint dwAnger;
    }

    /// <summary>One action of the battle report (FIGHT_ACTIONTYPE_*): the attacker's place and anger after, its defenders.</summary>
    public class FightAction : CProtoBase
    {
        public byte bActionType;
        public byte bAttacker;
        public uint dwAnger;
        public byte astResult_arraylen;
        public FightResult[] astResult = new FightResult[0];
    }

    /// <summary>The battle report: the actions in the order fought (at most MAX_BATTLE_ACTION_SIZE), sent between the members and the end.</summary>
    public class CMD_GETBATTLEREPORTSC : CProtoBase
    {
        public byte astAction_arraylen;
        public FightAction[] astAction = new FightAction[0];
    }

    /// <summary>The battle's end: m_bResult > 0 the left side won.</summary>
    public class CMD_FIGHT_FINSC : CProtoBase
    {
        public byte m_bResult;
    }
}
