/*
 * Links the buddy team to the server. The constructor registers handlers for the team list and for
 * leave replies, and Dispose removes both. A team message replaces the whole team through
 * SetBuddys. LeaveTeam only sends a request. The buddy leaves BuddyTeam later, when a reply
 * arrives with result 0, and any other result leaves the team unchanged.
 */
using System;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

namespace Assets.GameLogic.GameModules.BuddyModule
{
    /// <summary>The master's buddies (heroes): the team as the server sends it, and a buddy leaving it.</summary>
    public class BuddyManager : IDisposable
    {
        public BuddyTeam BuddyTeam = new BuddyTeam();
        public Barrack Barrack = new Barrack();

        public static BuddyManager Instance
        {
            get { return Module<BuddyManager>.Instance; }
        }

        private BuddyManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_BUDDY_TEAMSC, OnBuddyTeam);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_BUDDY_LEAVESC, OnLeaveTeam);
        }

        public void Update()
        {
        }

        private void OnBuddyTeam(ref byte[] data, int msgLen)
        {
            CMD_BUDDY_TEAMSC msg = new CMD_BUDDY_TEAMSC();
            msg.Decode(ref data, 0, msgLen);
            // SetBuddys destroys the old buddy objects before building new ones, so earlier Player
            // references go stale.
            BuddyTeam.SetBuddys(msg.m_roles);
        }

        /// <summary>Asks the server to let the buddy leave the team.</summary>
        public void LeaveTeam(uint roleID)
        {
            CMD_BUDDY_LEAVECS msg = new CMD_BUDDY_LEAVECS();
            // The outgoing message's Cmd is set by hand before sending.
            msg.Cmd = MSG.CMD_BUDDY_LEAVECS;
            msg.m_dwRoleID = roleID;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnLeaveTeam(ref byte[] data, int msgLen)
        {
            CMD_BUDDY_LEAVESC msg = new CMD_BUDDY_LEAVESC();
            msg.Decode(ref data, 0, msgLen);
            if (msg.m_bResult == 0)
            {
                BuddyTeam.RemoveBuddy(msg.m_dwRoleID);
            }
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_BUDDY_TEAMSC, OnBuddyTeam);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_BUDDY_LEAVESC, OnLeaveTeam);
        }
    }
}
