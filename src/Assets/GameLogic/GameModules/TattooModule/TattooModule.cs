/*
 * Swaps tattoos between two wear slots of a role. DoMoveTattoo only sends the from, to and role
 * request. OnMoveTattoo, registered in the constructor, applies the swap to the role's
 * TattooContainer when the reply has result 0 and ItemBag knows the role, then fires the
 * container-change notice.
 */
using System;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.PackModule;
using CProto;

namespace Assets.GameLogic.GameModules.TattooModule
{
    /// <summary>The tattoo system: the tattoo bag and moving the tattoos a role wears.</summary>
    public class TattooModule : IDisposable
    {
        private TattooModule()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_TATTOO_MOVESC, OnMoveTattoo);
        }

        public TattooBagModule TattooBag
        {
            // Returns the bag module's shared instance; this module does not create it, since
            // TattooBagModule creates this one.
            get { return Module<TattooBagModule>.Instance; }
        }

        /// <summary>Moves the role's tattoo from one slot to another (swapping with what is there).</summary>
        public void DoMoveTattoo(byte from, byte to, uint roleID)
        {
            CMD_TATTOO_MOVECS msg = new CMD_TATTOO_MOVECS();
            msg.Cmd = MSG.CMD_TATTOO_MOVECS;
            msg.m_dwRoleID = roleID;
            msg.m_bFrom = from;
            msg.m_bTo = to;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnMoveTattoo(ref byte[] data, int msgLen)
        {
            CMD_TATTOO_MOVESC msg = new CMD_TATTOO_MOVESC();
            msg.Decode(ref data, 0, msgLen);
            Player role = ItemBag.GetRole(msg.m_dwRoleID);
            if (msg.m_bResult == 0 && role != null)
            {
                // The from tattoo is held before from is overwritten. With from 2 and to 5, slots
                // 2 and 5 exchange; if slot 5 is empty, the tattoo simply moves.
                PackObject moved = role.TattooContainer.GetObject(msg.m_bFrom);
                role.TattooContainer.SetObject(msg.m_bFrom, role.TattooContainer.GetObject(msg.m_bTo));
                role.TattooContainer.SetObject(msg.m_bTo, moved);
                Module<ItemBag>.Instance.FireContainerChange();
            }
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_TATTOO_MOVESC, OnMoveTattoo);
        }
    }
}
