/*
 * Tracks the arena cooldown that the server sends. The constructor subscribes to CMD_ARENA_CDSC on
 * the main connection, and Dispose removes the same handler.
 */
using System;
using CProto;
using Assets.GameLogic.GameModules.GameOnlineModule;
using UnityEngine;

namespace Assets.GameLogic.GameModules.ArenaModule
{
    public class ArenaManager : IDisposable
    {
        /// <summary>The time (Time.realtimeSinceStartup) when the arena can be entered again.</summary>
        public double coolTime;

        private ArenaManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_ARENA_CDSC, OnCoolDown);
        }

        private void OnCoolDown(ref byte[] data, int msgLen)
        {
            CMD_ARENA_CDSC msg = new CMD_ARENA_CDSC();
            msg.Decode(ref data, 0, msgLen);
            // Adding the remaining time to the current realtime gives an absolute deadline: 30
            // left at time 100 gives 130.
            coolTime = Time.realtimeSinceStartup + msg.m_dwLeftTime;
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_ARENA_CDSC, OnCoolDown);
        }
    }
}
