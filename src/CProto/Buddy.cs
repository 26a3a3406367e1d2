namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_BUDDY_TEAMCS = 14300, CMD_BUDDY_TEAMSC = 14300;
        public const int CMD_BUDDY_LEAVECS = 14301, CMD_BUDDY_LEAVESC = 14301;
    }

    /// <summary>Asks for the buddies (heroes) in the master's team.</summary>
    public class CMD_BUDDY_TEAMCS : CProtoBase
    {
    }

    public class CMD_BUDDY_TEAMSC : CProtoBase
    {
        public byte m_roles_arraylen;
        public RoleInfo[] m_roles;
    }

    /// <summary>A buddy leaves the team.</summary>
    public class CMD_BUDDY_LEAVECS : CProtoBase
    {
        public uint m_dwRoleID;
    }

    public class CMD_BUDDY_LEAVESC : CProtoBase
    {
        public byte m_bResult;
        public uint m_dwRoleID;
    }
}
