using Assets.Core.Network;
using CProto;

namespace Assets.GameLogic.GameModules.GameOnlineModule
{
    /// <summary>An account of the game: its name and password, and its sign-in with the server (its ticket).</summary>
    public class GameAccount
    {
        public enum NetState
        {
            Idle,
            Registering,
            Logining,
            Done
        }

        /// <summary>The outcome of a register or login; the login screen shows login_error + its number.</summary>
        public enum NetResult
        {
            OK = 0,
            Success = 0,
            AuthFailed = 1,
            RegisteDuplicated = 2,
            EmptyAccount = 3,
            EmptyPassword = 4,
            NetFailed = 5
        }

        public string AccountName = string.Empty;
        public string Password = string.Empty;
        public string DisplayName = string.Empty;
        public string Ticket = string.Empty;
        public bool RememberPW;
        public bool BindToTemp;
        /// <summary>A guest account made by the game; New: made on this device.</summary>
        public bool Temp;
        public bool New;
        public int nType;
        /// <summary>A channel user's id (Taiwan SDK); the server last entered (UC, Thailand SDKs).</summary>
        public string Uin;
        public uint RecentServer;

        public NetState State;
        public NetResult LastResult;

        CMD_ACCOUNT_LOGINSC _answer;

        public void RegisterAccount()
        {
            Send(new CMD_ACCOUNT_REGISTERCS(), NetState.Registering);
        }

        public void LoginAccount()
        {
            Send(new CMD_ACCOUNT_LOGINCS(), NetState.Logining);
        }

        void Send(CMD_ACCOUNT_LOGINCS msg, NetState state)
        {
            if (AccountName.Length == 0 || Password.Length == 0)
            {
                LastResult = AccountName.Length == 0 ? NetResult.EmptyAccount : NetResult.EmptyPassword;
                State = NetState.Done;
                return;
            }
            State = state;
            msg.m_szAccount = AccountName;
            msg.m_szPassword = Password;
            msg.m_nType = nType;
            GameOnlineManager.MainConnection.RegisterMsg(msg.Cmd, OnAnswer);
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        void OnAnswer(ref byte[] data, int msgLen)
        {
            int id = State == NetState.Registering ? MSG.CMD_ACCOUNT_REGISTERSC : MSG.CMD_ACCOUNT_LOGINSC;
            GameOnlineManager.MainConnection.UnregisterMsg(id, OnAnswer);
            _answer = new CMD_ACCOUNT_LOGINSC();
            _answer.Decode(ref data, 0, msgLen);
        }

        /// <summary>Called each frame while registering or logging in: takes the server's answer once it is in, or fails when the server cannot be reached.</summary>
        public void Update()
        {
            if (_answer == null)
            {
                NetConnection.ConnState net = GameOnlineManager.MainConnection.State;
                if (net == NetConnection.ConnState.Failed || net == NetConnection.ConnState.Lost)
                {
                    GameOnlineManager.MainConnection.UnregisterMsg(State == NetState.Registering ? MSG.CMD_ACCOUNT_REGISTERSC : MSG.CMD_ACCOUNT_LOGINSC, OnAnswer);
                    LastResult = NetResult.NetFailed;
                    State = NetState.Done;
                }
                return;
            }
            LastResult = (NetResult)_answer.m_nResult;
            Ticket = _answer.m_szTicket;
            _answer = null;
            State = NetState.Done;
        }
    }
}
