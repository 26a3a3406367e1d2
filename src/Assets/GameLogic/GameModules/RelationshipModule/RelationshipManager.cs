using System;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

namespace Assets.GameLogic.GameModules.RelationshipModule
{
    public class RelationshipManager : IDisposable
    {
        public static RelationshipManager Instance
        {
            get { return Module<RelationshipManager>.Instance; }
        }

        private RelationshipManager()
        {
        }

        /// <summary>Asks the server for an operation (0: add) on list type with the player of that name.</summary>
        public void SendOp(byte op, string name, byte type)
        {
            CMD_RELATIONSHIP_OPCS msg = new CMD_RELATIONSHIP_OPCS();
            msg.Cmd = MSG.CMD_RELATIONSHIP_OPCS;
            msg.m_bOp = op;
            msg.m_szName = name;
            msg.m_bType = type;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void Dispose()
        {
        }
    }
}
