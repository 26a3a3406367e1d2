/*
 * The constructor registers for CMD_FORMATION_INFOSC. Each such message rebuilds the whole list,
 * then tells ChangeEvent subscribers with ChangeReason.Modify. Lookups by id or by the active flag
 * search the current list. They return null before the first message arrives or when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

namespace Assets.GameLogic.GameModules.BattleFormation
{
    /// <summary>The master's formations as the server sends them; ChangeEvent tells when they change.</summary>
    public class BattleFormationMgr : IDisposable
    {
        public event FormationChange ChangeEvent;

        /// <summary>
        /// Formations hands out this list itself, so callers see it refilled in place on every
        /// server update.
        /// </summary>
        private List<BattleFormation> _formations = new List<BattleFormation>();

        public static BattleFormationMgr Instance
        {
            get { return Module<BattleFormationMgr>.Instance; }
        }

        private BattleFormationMgr()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_FORMATION_INFOSC, OnFormationInfo);
        }

        public List<BattleFormation> Formations
        {
            get { return _formations; }
        }

        /// <summary>The formation used in battle.</summary>
        public BattleFormation ActiveFormation
        {
            // Find returns the first active formation, so if several are marked active, the later
            // ones are never returned.
            get { return _formations.Find(f => f.Active); }
        }

        public BattleFormation GetFormation(uint id)
        {
            return _formations.Find(f => f.ID == id);
        }

        public void Update()
        {
        }

        private void OnFormationInfo(ref byte[] data, int msgLen)
        {
            CMD_FORMATION_INFOSC msg = new CMD_FORMATION_INFOSC();
            msg.Decode(ref data, 0, msgLen);
            // Clearing first drops any formation that is missing from the new message.
            _formations.Clear();
            foreach (FormationInfo info in msg.m_formations)
            {
                BattleFormation formation = new BattleFormation();
                formation.ID = info.m_dwFormationID;
                formation.Active = info.m_bActive != 0;
                // The cell count comes from the message's array length, and each slot gets a fresh
                // cell.
                formation.Cells = new BattleFormationCell[info.m_cells_arraylen];
                for (int i = 0; i < formation.Cells.Length; i++)
                {
                    formation.Cells[i] = new BattleFormationCell();
                    formation.Cells[i].PlayerRoleID = info.m_cells[i].m_dwRoleID;
                    formation.Cells[i].Order = info.m_cells[i].m_bOrder;
                }
                _formations.Add(formation);
            }
            if (ChangeEvent != null)
            {
                ChangeEvent(ChangeReason.Modify);
            }
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_FORMATION_INFOSC, OnFormationInfo);
        }
    }
}
