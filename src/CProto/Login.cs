namespace CProto
{
    /// <summary>Ids of the account login, the server list, the role list and role creation (login range 12100-12119; 12004/12005/12009 fixed).</summary>
    public static partial class MSG
    {
        /// <summary>
        /// A request and its answer share an id, so the CS and SC constants are the same number.
        /// NetConnection matches answers by that id.
        /// </summary>
        public const int CMD_NEWROLECS = 12004, CMD_NEWROLESC = 12004;
        public const int CMD_CHOOSE_COUNTRYCS = 12005, CMD_CHOOSE_COUNTRYSC = 12005;
        public const int CMD_RAND_ROLE_NAMECS = 12009, CMD_RAND_ROLE_NAMESC = 12009;
        public const int CMD_ACCOUNT_LOGINCS = 12100, CMD_ACCOUNT_LOGINSC = 12100;
        public const int CMD_ACCOUNT_REGISTERCS = 12101, CMD_ACCOUNT_REGISTERSC = 12101;
        /// <summary>
        /// The server list answer carries at most 255 servers, as its count is a byte.
        /// </summary>
        public const int CMD_SERVER_LISTCS = 12102, CMD_SERVER_LISTSC = 12102;
        public const int CMD_LOGINCS = 12103, CMD_LOGINSC = 12103;
        public const int CMD_ROLE_LISTCS = 12104, CMD_ROLE_LISTSC = 12104;
    }

    /// <summary>Signs an account in; the answer carries the ticket for the game server.</summary>
    public class CMD_ACCOUNT_LOGINCS : CProtoBase
    {
        public string m_szAccount;
        public string m_szPassword;
        public int m_nType;

        public CMD_ACCOUNT_LOGINCS()
        {
            Cmd = MSG.CMD_ACCOUNT_LOGINCS;
        }
    }

    public class CMD_ACCOUNT_LOGINSC : CProtoBase
    {
        public int m_nResult;
        public string m_szTicket;
    }

    /// <summary>
    /// Sends the same account, password and type fields as a login. Only the id differs.
    /// </summary>
    public class CMD_ACCOUNT_REGISTERCS : CMD_ACCOUNT_LOGINCS
    {
        public CMD_ACCOUNT_REGISTERCS()
        {
            Cmd = MSG.CMD_ACCOUNT_REGISTERCS;
        }
    }

    /// <summary>
    /// Has the same shape as the login answer: a result and a ticket.
    /// </summary>
    public class CMD_ACCOUNT_REGISTERSC : CMD_ACCOUNT_LOGINSC
    {
    }

    public class CMD_SERVER_LISTCS : CProtoBase
    {
        public CMD_SERVER_LISTCS()
        {
            Cmd = MSG.CMD_SERVER_LISTCS;
        }
    }

    public class CMD_SERVER_LISTSC : CProtoBase
    {
        /// <summary>
        /// The count is a byte, so a list holds at most 255 servers.
        /// </summary>
        public byte m_servers_arraylen;
        public ServerInfo[] m_servers;
    }

    public class ServerInfo : CProtoBase
    {
        public uint m_dwID;
        public string m_szName;
        public byte m_bBingAccount;
        public string m_szIP;
        public byte m_bGMAccount;
    }

    /// <summary>Enters a game server with the account's ticket; m_bLoginType is SC_NEW_ROLE or SC_EXIST_ROLE.</summary>
    public class CMD_LOGINCS : CProtoBase
    {
        public string m_szAccount;
        public string m_szTicket;
        public uint m_dwServerID;

        public CMD_LOGINCS()
        {
            Cmd = MSG.CMD_LOGINCS;
        }
    }

    public class CMD_LOGINSC : CProtoBase
    {
        public int m_nResult;
        /// <summary>
        /// Compared with CONSTANT.SC_NEW_ROLE. Any other value goes on to the role list.
        /// </summary>
        public byte m_bLoginType;
    }

    /// <summary>The account's roles on the server; also sent unasked once a new role has chosen its nation.</summary>
    public class CMD_ROLE_LISTCS : CProtoBase
    {
        public CMD_ROLE_LISTCS()
        {
            Cmd = MSG.CMD_ROLE_LISTCS;
        }
    }

    public class CMD_ROLE_LISTSC : CProtoBase
    {
        /// <summary>
        /// A byte count caps the list at 255 roles. ServerManager does nothing when it is zero.
        /// </summary>
        public byte m_roles_arraylen;
        public RoleInfo[] m_roles;
    }

    /// <summary>A role of the account: what others see of it, and its attributes indexed by CONSTANT.LIFEATT_*.</summary>
    public class RoleInfo : CProtoBase
    {
        public SimpleRoleBase m_base;
        public byte m_atts_arraylen;
        /// <summary>
        /// Indexed by CONSTANT.LIFEATT_* values, so a role's list must be long enough for the index
        /// read.
        /// </summary>
        public uint[] m_atts;
    }

    public class CMD_RAND_ROLE_NAMECS : CProtoBase
    {
        public byte m_bSex;
    }

    public class CMD_RAND_ROLE_NAMESC : CProtoBase
    {
        public byte m_szName_arraylen;
        /// <summary>
        /// The name is raw bytes with its own length, not a string field.
        /// </summary>
        public byte[] m_szName;
    }

    public class CMD_NEWROLECS : CProtoBase
    {
        public uint m_dwRoleBaseID;
        public byte m_szName_arraylen;
        public byte[] m_szName;

        /// <summary>Whether the body is encrypted; not a field on the wire.</summary>
        public byte Crypted { get; set; }
    }

    public class CMD_NEWROLESC : CProtoBase
    {
        public int m_nResult;
    }

    public class CMD_CHOOSE_COUNTRYCS : CProtoBase
    {
        public uint m_dwCountryID;
    }

    public class CMD_CHOOSE_COUNTRYSC : CProtoBase
    {
        public int m_nResult;
    }
}
