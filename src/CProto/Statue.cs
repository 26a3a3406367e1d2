namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_STATUE_INFOCS = 12900, CMD_STATUE_INFOSC = 12900;
    }

    /// <summary>Asks for the main city's statues; an entry of type 0 in the answer is the arena champion.</summary>
    public class CMD_STATUE_INFOCS : CProtoBase
    {
        public uint m_dwRoleId;
    }

    public class CMD_STATUE_INFOSC : CProtoBase
    {
        public ushort m_infos_arraylen;
        public StatueInfo[] m_infos;
    }

    public class StatueInfo : CProtoBase
    {
        public uint m_dwType;
        public SimpleRoleBase m_info;
    }
}

namespace Assets.Core.Network
{
    public static partial class MsgID
    {
        public const int MSG_STATUE_INFO = CProto.MSG.CMD_STATUE_INFOCS;
    }
}
