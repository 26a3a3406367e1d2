/*
 * Declares two request and reply pairs. The first is for server-kept role settings, whose reply
 * holds a flag byte and a ushort-counted int list. The second is for role deletion, whose reply
 * echoes the role id beside a result byte.
 */
namespace CProto
{
    /// <summary>Ids of the role's settings kept by the server (12910-12919).</summary>
    public static partial class MSG
    {
        public const int CMD_ROLE_SETTINGCS = 12910, CMD_ROLE_SETTINGSC = 12910;
        public const int CMD_DELROLECS = 12911, CMD_DELROLESC = 12911;
    }

    public class CMD_ROLE_SETTINGCS : CProtoBase
    {
    }

    public class CMD_ROLE_SETTINGSC : CProtoBase
    {
        public byte m_bRegPhone;
        public ushort m_arrOpenFunction_arraylen;
        public int[] m_arrOpenFunction;
    }

    public class CMD_DELROLECS : CProtoBase
    {
        public uint m_dwRoleID;
    }

    public class CMD_DELROLESC : CProtoBase
    {
        public uint m_dwRoleID;
        public byte m_bResult;
    }
}
