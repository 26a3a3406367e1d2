/*
 * Routes wing and pet miracle traffic between the UI and the server. The constructor builds the
 * two sub-managers, places them in an array and registers four reply handlers on the main
 * connection. Each request method fills a client message and sends it. Each reply handler decodes
 * the server message and uses its m_bType byte as the index into that array. Dispose unregisters
 * the four handlers.
 */
using System;
using CProto;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.GameLogic.GameModules.MiracleModule
{
    /// <summary>The role's miracles: the wing (type 0) and the pet (type 1); sends their requests and hands the answers to them.</summary>
    public class MiracleMgr : IDisposable
    {
        /// <summary>
        /// The callback shape that listeners pass to the sub-managers' RegisterEvent, telling them
        /// why the data changed.
        /// </summary>
        public delegate void MiracleChange(MiracleChangeReason reason);

        private MiracleSubSystemInterface[] _subSystems;

        private MiracleMgr()
        {
            WingMgr = new MiracleWingMgr();
            PetMgr = new MiraclePetMgr();
            // The array order is the type index: swapping the entries would change which manager
            // each reply reaches.
            _subSystems = new MiracleSubSystemInterface[] { WingMgr, PetMgr };
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_MIRACLE_INFOSC, OnMiracleInfo);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_MIRACLE_WING_STRENGTHENSC, OnStrengthen);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_MIRACLE_WING_UPGRADESC, OnUpgrade);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_MIRACLE_PET_RENAMESC, OnRename);
        }

        public MiracleWingMgr WingMgr { get; private set; }

        public MiraclePetMgr PetMgr { get; private set; }

        public void StrengthenWing(CONSTANT type, byte curr, byte wingId, byte star)
        {
            CMD_MIRACLE_WING_STRENGTHENCS msg = new CMD_MIRACLE_WING_STRENGTHENCS();
            msg.Cmd = MSG.CMD_MIRACLE_WING_STRENGTHENCS;
            // The CONSTANT value is narrowed to byte for the message field.
            msg.m_bType = (byte)type;
            msg.m_bCurr = curr;
            msg.m_bWingID = wingId;
            msg.m_bStar = star;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void UpgradeWing(CONSTANT type, byte curr, byte wingId, byte merit)
        {
            CMD_MIRACLE_WING_UPGRADECS msg = new CMD_MIRACLE_WING_UPGRADECS();
            msg.Cmd = MSG.CMD_MIRACLE_WING_UPGRADECS;
            msg.m_bType = (byte)type;
            msg.m_bCurr = curr;
            msg.m_bWingID = wingId;
            // merit is a byte parameter, so callers can send at most 255 here.
            msg.m_wMerit = merit;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void RenamePet(CONSTANT type, byte curr, byte petId, string name)
        {
            CMD_MIRACLE_PET_RENAMECS msg = new CMD_MIRACLE_PET_RENAMECS();
            msg.Cmd = MSG.CMD_MIRACLE_PET_RENAMECS;
            msg.m_bType = (byte)type;
            msg.m_bCurr = curr;
            msg.m_bPetID = petId;
            msg.m_szName = name;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnMiracleInfo(ref byte[] data, int msgLen)
        {
            CMD_MIRACLE_INFOSC msg = new CMD_MIRACLE_INFOSC();
            msg.Decode(ref data, 0, msgLen);
            // A type other than 0 or 1 indexes past the two-entry array and throws
            // IndexOutOfRangeException.
            _subSystems[msg.m_bType].OnMiracleInfo(msg);
        }

        private void OnStrengthen(ref byte[] data, int msgLen)
        {
            CMD_MIRACLE_WING_STRENGTHENSC msg = new CMD_MIRACLE_WING_STRENGTHENSC();
            msg.Decode(ref data, 0, msgLen);
            // Strengthen replies go through the same type index, so a reply with type 1 reaches
            // PetMgr's OnStrengthenMsg.
            _subSystems[msg.m_bType].OnStrengthenMsg(msg);
        }

        private void OnUpgrade(ref byte[] data, int msgLen)
        {
            CMD_MIRACLE_WING_UPGRADESC msg = new CMD_MIRACLE_WING_UPGRADESC();
            msg.Decode(ref data, 0, msgLen);
            _subSystems[msg.m_bType].OnUpgradeMsg(msg);
        }

        private void OnRename(ref byte[] data, int msgLen)
        {
            CMD_MIRACLE_PET_RENAMESC msg = new CMD_MIRACLE_PET_RENAMESC();
            msg.Decode(ref data, 0, msgLen);
            // Rename replies are dispatched by type as well, so a reply with type 0 reaches
            // WingMgr.
            _subSystems[msg.m_bType].OnRenameMsg(msg);
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_MIRACLE_INFOSC, OnMiracleInfo);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_MIRACLE_WING_STRENGTHENSC, OnStrengthen);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_MIRACLE_WING_UPGRADESC, OnUpgrade);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_MIRACLE_PET_RENAMESC, OnRename);
        }
    }
}
