/*
 * Handles the step after an account signs in: it fetches the server list, picks and remembers a
 * server in PlayerPrefs, and enters it with the account's ticket. Each server answer arrives
 * through a handler that the constructor registers on the main connection. A login answer leads to
 * role creation, to a role-list request, or back to the login screen. The role list then moves the
 * game to InGameState.
 */
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using CProto;
using UnityEngine;

namespace Assets.GameLogic.GameModules.GameOnlineModule
{
    /// <summary>The server list, and entering the chosen server with an account: to role creation, or in game with its role.</summary>
    public class ServerManager
    {
        List<GameServer> _servers = new List<GameServer>();

        public GameServer CurrentServer { get; set; }

        public List<GameServer> Servers
        {
            get { return _servers; }
        }

        public ServerManager()
        {
            // These are registered for the manager's whole life, and nothing here unregisters
            // them.
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_SERVER_LISTSC, OnServerList);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_LOGINSC, OnLogin);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_ROLE_LISTSC, OnRoleList);
        }

        public void RequestServerList()
        {
            GameOnlineManager.MainConnection.SendMsg(new CMD_SERVER_LISTCS());
        }

        void OnServerList(ref byte[] data, int msgLen)
        {
            CMD_SERVER_LISTSC rsp = new CMD_SERVER_LISTSC();
            rsp.Decode(ref data, 0, msgLen);
            _servers.Clear();
            foreach (ServerInfo info in rsp.m_servers)
            {
                GameServer server = new GameServer();
                server.ID = info.m_dwID;
                server.Name = info.m_szName;
                server.BingAccount = info.m_bBingAccount;
                server.IP = info.m_szIP;
                server.GMAccount = info.m_bGMAccount;
                _servers.Add(server);
            }
            // With no saved ID, GetInt gives 0. For example, with servers 1 and 3, a saved 3 picks
            // server 3, while a saved 7 falls back to the first, server 1. An empty list leaves
            // CurrentServer null.
            uint recent = (uint)PlayerPrefs.GetInt("RecentServer");
            CurrentServer = _servers.Find(s => s.ID == recent) ?? (_servers.Count > 0 ? _servers[0] : null);
            Debug.Log("Servers: " + _servers.Count + ", current: " + (CurrentServer != null ? CurrentServer.Name : "none"));
        }

        /// <summary>Enters the current server with a signed-in account.</summary>
        public void LoginServer(GameAccount account)
        {
            // CurrentServer must already be set, e.g. by OnServerList. Its uint ID is saved as an
            // int and cast back on reading. The ticket comes from the account's earlier login.
            PlayerPrefs.SetInt("RecentServer", (int)CurrentServer.ID);
            CMD_LOGINCS cmd = new CMD_LOGINCS();
            cmd.m_szAccount = account.AccountName;
            cmd.m_szTicket = account.Ticket;
            cmd.m_dwServerID = CurrentServer.ID;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        void OnLogin(ref byte[] data, int msgLen)
        {
            CMD_LOGINSC rsp = new CMD_LOGINSC();
            rsp.Decode(ref data, 0, msgLen);
            if (rsp.m_nResult != 0)
            {
                // Any non-zero result shows the same AuthFailed text, login_error1, and returns
                // the login screen to its login state.
                UIMsgCenter.Warning(Localization.GetString("login_error" + (int)GameAccount.NetResult.AuthFailed));
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else if (rsp.m_bLoginType == (byte)CONSTANT.SC_NEW_ROLE)
            {
                StateManager.Instance.PushState("CreateRoleState");
            }
            else
            {
                // The role exists, so the role list is requested, and its answer arrives in
                // OnRoleList.
                GameOnlineManager.MainConnection.SendMsg(new CMD_ROLE_LISTCS());
            }
        }

        void OnRoleList(ref byte[] data, int msgLen)
        {
            CMD_ROLE_LISTSC rsp = new CMD_ROLE_LISTSC();
            rsp.Decode(ref data, 0, msgLen);
            if (rsp.m_roles_arraylen == 0)
            {
                // An empty role list leaves the game in its current state.
                return;
            }
            // Only the first role is used. The state stack is unwound to GameBaseState before
            // InGameState is pushed.
            Module<CharacterManager>.Instance.SetMasterRole(rsp.m_roles[0]);
            StateManager.Instance.PopToState("GameBaseState");
            StateManager.Instance.PushState("InGameState");
        }
    }
}
