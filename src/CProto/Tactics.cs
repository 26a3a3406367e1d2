/*
 * Declares the tactics messages. A query by object id returns a short-counted list of TacticsBase.
 * An upgrade by tactic id is answered with a cooldown time and one TacticsBase. A cooldown request
 * states a gold cost. Requests and replies share ids 14000-14002, and MsgID repeats the request
 * ids.
 */
namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_TACTICS_INFOCS = 14000, CMD_TACTICS_INFOSC = 14000;
        public const int CMD_TACTICS_UPGRADECS = 14001, CMD_TACTICS_UPGRADESC = 14001;
        public const int CMD_TACTICS_COOLDOWNCS = 14002, CMD_TACTICS_COOLDOWNSC = 14002;
    }

    /// <summary>A tactic of the role: its level and what the next level asks.</summary>
    public class TacticsBase : CProtoBase
    {
        public uint m_dwTacticsID;
        public uint m_dwTacticsLevel;
        public uint m_dwNextFeat;
        public uint m_dwNextRoleLevel;
    }

    public class CMD_TACTICS_INFOCS : CProtoBase
    {
        public uint m_dwObjectID;
    }

    public class CMD_TACTICS_INFOSC : CProtoBase
    {
        public uint m_dwObjectID;
        /// <summary>
        /// This short count goes with m_astTactics, so one reply can list at most 32767 tactics.
        /// </summary>
        public short m_astTactics_arraylen;
        public TacticsBase[] m_astTactics;
    }

    public class CMD_TACTICS_UPGRADECS : CProtoBase
    {
        public uint m_dwTacticsID;
    }

    public class CMD_TACTICS_UPGRADESC : CProtoBase
    {
        public byte m_bResutl;
        public uint m_dwCoolDownTime;
        public TacticsBase m_stNextTactics;
    }

    public class CMD_TACTICS_COOLDOWNCS : CProtoBase
    {
        public uint m_dwCostGold;
    }

    public class CMD_TACTICS_COOLDOWNSC : CProtoBase
    {
        public byte m_bResult;
    }
}

namespace Assets.Core.Network
{
    public static partial class MsgID
    {
        public const int MSG_TACTICS_INFO = CProto.MSG.CMD_TACTICS_INFOCS;
        public const int MSG_TACTICS_UPGRADE = CProto.MSG.CMD_TACTICS_UPGRADECS;
        public const int MSG_TACTICS_COOLDOWN = CProto.MSG.CMD_TACTICS_COOLDOWNCS;
    }
}
