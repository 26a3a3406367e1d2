/*
 * Moves tattoos between the 12-place bag Container and a role's TattooContainer. TattooOn and
 * TattooOff only send requests. The containers change only when the server's reply carries result
 * 0 for a role that ItemBag can find, and then the ItemBag container-change notice fires. Creating
 * this module also creates TattooModule, and Dispose destroys it, so the two live and die
 * together.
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
    /// <summary>The tattoo bag: the tattoos not worn, and wearing or taking off a role's tattoos.</summary>
    public class TattooBagModule : IDisposable
    {
        /// <summary>
        /// Fixed at 12 places; reply positions index into it directly.
        /// </summary>
        public PackObjContainer Container = new PackObjContainer(12);

        private TattooBagModule()
        {
            Module<TattooModule>.Create();
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_TATTOO_ONSC, OnTattooOn);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_TATTOO_OFFSC, OnTattooOff);
        }

        /// <summary>Wears the tattoo at bagPos on the role, in slot (-1: the first free slot).</summary>
        public void TattooOn(int bagPos, int slot, uint roleID)
        {
            Send(new CMD_TATTOO_ONCS(), MSG.CMD_TATTOO_ONCS, bagPos, slot, roleID);
        }

        /// <summary>Takes the tattoo in slot off the role into the bag (bagPos -1: the first empty place).</summary>
        public void TattooOff(int bagPos, int slot, uint roleID)
        {
            Send(new CMD_TATTOO_OFFCS(), MSG.CMD_TATTOO_OFFCS, bagPos, slot, roleID);
        }

        /// <summary>
        /// Both tattoo request types are passed in as CMD_EQUIP_ONCS, so one method fills the role,
        /// bag-position and wear-position fields for either.
        /// </summary>
        private void Send(CMD_EQUIP_ONCS msg, int cmd, int bagPos, int slot, uint roleID)
        {
            msg.Cmd = (ushort)cmd;
            msg.m_dwRoleID = roleID;
            // Positions are narrowed to short; -1 stays -1, leaving the choice of place to the
            // server.
            msg.m_nBagPos = (short)bagPos;
            msg.m_nWearPos = (short)slot;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnTattooOn(ref byte[] data, int msgLen)
        {
            CMD_TATTOO_ONSC msg = new CMD_TATTOO_ONSC();
            msg.Decode(ref data, 0, msgLen);
            Player role = ItemBag.GetRole(msg.m_dwRoleID);
            if (msg.m_bResult == 0 && role != null)
            {
                // A negative wear position in the reply means no slot was named, so the slot
                // GetEmptyPos returns for the role is used instead.
                int slot = msg.m_nWearPos >= 0 ? msg.m_nWearPos : role.TattooContainer.GetEmptyPos();
                // The tattoo already in that slot is kept so it can go into the bag place the new
                // one leaves, which makes wearing over a worn tattoo a swap.
                PackObject old = role.TattooContainer.GetObject(slot);
                role.TattooContainer.SetObject(slot, Container.GetObject(msg.m_nBagPos));
                Container.SetObject(msg.m_nBagPos, old);
                Module<ItemBag>.Instance.FireContainerChange();
            }
        }

        private void OnTattooOff(ref byte[] data, int msgLen)
        {
            CMD_TATTOO_OFFSC msg = new CMD_TATTOO_OFFSC();
            msg.Decode(ref data, 0, msgLen);
            Player role = ItemBag.GetRole(msg.m_dwRoleID);
            // The bag place is resolved before the result check. If the reply names none and the
            // bag has no empty place (a negative value), nothing changes even on success.
            int bagPos = msg.m_nBagPos >= 0 ? msg.m_nBagPos : Container.GetEmptyPos();
            if (msg.m_bResult == 0 && role != null && bagPos >= 0)
            {
                Container.SetObject(bagPos, role.TattooContainer.GetObject(msg.m_nWearPos));
                // The slot is cleared only after its tattoo has been copied into the bag; doing it
                // the other way round would lose the tattoo.
                role.TattooContainer.SetObject(msg.m_nWearPos, null);
                Module<ItemBag>.Instance.FireContainerChange();
            }
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_TATTOO_ONSC, OnTattooOn);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_TATTOO_OFFSC, OnTattooOff);
            // Destroyed here because this module's constructor created it.
            Module<TattooModule>.Destroy();
        }
    }
}
