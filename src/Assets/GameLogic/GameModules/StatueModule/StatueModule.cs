/*
 * Requests and keeps the arena statue shown in the main city. RequestStatue sends the master
 * player's role DB id. OnStatueInfo, registered in the constructor and unregistered in Dispose,
 * takes the first entry of the reply and asks MainCityManager to build the statue from it.
 */
using Assets.Core;
using Assets.Core.Network;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;
using System;

namespace Assets.GameLogic.GameModules.StatueModule
{
    public class StatueModule : IDisposable
    {
        private Player _master;
        private CProto.SimpleRoleBase _currentArenaInfo;
        public CProto.SimpleRoleBase CurrentArenaInfo
        {
            get
            {
                return _currentArenaInfo;
            }
        }
        private StatueModule()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_STATUE_INFO, this.OnStatueInfo);
            // The master player is captured once at construction, and RequestStatue uses this
            // reference for the role DB id.
            _master = Module<CharacterManager>.Instance.MasterPlayer();
        }
        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_STATUE_INFO, this.OnStatueInfo);
        }
        public void OnStatueInfo(ref byte[] data, int msgLen)
        {
            CMD_STATUE_INFOSC msg = new CMD_STATUE_INFOSC();
            msg.Decode(ref data, 0, msgLen);
            // Acts only when the first entry exists, is non-null, has type 0 and a nonzero base
            // ID. Otherwise _currentArenaInfo keeps its previous value and no statue is created.
            if (msg.m_infos_arraylen > 0 && msg.m_infos[0] != null && msg.m_infos[0].m_dwType == 0 && msg.m_infos[0].m_info.m_dwBaseID != 0)
            {
                _currentArenaInfo = msg.m_infos[0].m_info;
                MainCityManager.Instance.CreateArenaStatue(_currentArenaInfo);
            }
        }
        public void RequestStatue()
        {
            UnityEngine.Debug.Log("send update");
            CMD_STATUE_INFOCS msg = new CMD_STATUE_INFOCS();
            msg.m_dwRoleId = _master.GetRoleDBID();
            msg.Cmd = (ushort)MsgID.MSG_STATUE_INFO;

            GameOnlineManager.MainConnection.SendMsg(msg);
        }
        public void CreaterStatues()
        {
        }
    }
}
