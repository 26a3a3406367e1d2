/*
 * Opens the single connection to the game server and exposes it statically, so other modules
 * register handlers and send messages through it. Construction reads the address and connects,
 * then builds the account and server managers. Update calls the connection's Dispatch each frame,
 * and Dispose closes the connection. Logging out unwinds every state and restarts from the preload
 * state.
 */
using System;
using Assets.Core;
using Assets.Core.Network;
using UnityEngine;

namespace Assets.GameLogic.GameModules.GameOnlineModule
{
    /// <summary>The game's link to the game server: opens MainConnection and runs its handlers each frame.</summary>
    public class GameOnlineManager : IDisposable
    {
        public static NetConnection MainConnection;

        public static GameOnlineManager Instance
        {
            get { return Module<GameOnlineManager>.Instance; }
        }

        private GameOnlineManager()
        {
            string host;
            int port;
            ServerAddress(out host, out port);
            MainConnection = new NetConnection();
            MainConnection.Connect(host, port);
            AccountManager = new GameAccountManager();
            ServerManager = new ServerManager();
        }

        public GameAccountManager AccountManager { get; private set; }

        public ServerManager ServerManager { get; private set; }

        /// <summary>Leaves the server: back to the start, to log in again.</summary>
        public void LogoutServer()
        {
            StateManager.Instance.PopAllState();
            StateManager.Instance.PushState("PreloadState");
        }

        /// <summary>Tells why the game must leave the server; logs out once it is read when logout is set.</summary>
        public void LogoutMsgBox(string key, bool logout)
        {
            UIMsgCenter.Instance.MessageBox.Show(Localization.GetString(key), UIMsgBox.ButtonType.OK, delegate(UIMsgBox.Result result)
            {
                if (logout)
                {
                    // The button pressed is not checked; closing the box is enough to log out.
                    LogoutServer();
                }
            }, null);
        }

        public void NotifyLoginOut(string key, bool logout)
        {
            UIMsgCenter.Notify(Localization.GetString(key), false);
            if (logout)
            {
                // Logs out right after the notice is raised, without waiting for it to be read.
                LogoutServer();
            }
        }

        /// <summary>The server from Resources/Settings/Server ("key = value" lines); GAME_SERVER_PORT overrides the port.</summary>
        public static void ServerAddress(out string host, out int port)
        {
            // Without a host line, host stays null; without a port line or override, port stays 0.
            host = null;
            port = 0;
            TextAsset asset = ResourceMgr.Load("Settings/Server") as TextAsset;
            // Lines are split on '\n' and then on '='. A line with more than one '=' is ignored,
            // and a later host or port line replaces an earlier one.
            foreach (string line in asset.text.Split('\n'))
            {
                string[] kv = line.Split('=');
                if (kv.Length == 2 && kv[0].Trim() == "host")
                {
                    host = kv[1].Trim();
                }
                else if (kv.Length == 2 && kv[0].Trim() == "port")
                {
                    // The value is not trimmed, but int.Parse accepts surrounding whitespace, so
                    // "port = 7000\r" gives 7000; a non-number throws.
                    port = int.Parse(kv[1]);
                }
            }
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(env))
            {
                port = int.Parse(env);
            }
        }

        public void Update()
        {
            MainConnection.Dispatch();
        }

        public void Dispose()
        {
            MainConnection.Close();
        }
    }
}
