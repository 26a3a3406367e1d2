/*
 * Keeps the client's copy of the bag and moves items between it and the roles' wear slots as the
 * server's pack and equip answers arrive. EquipOn and EquipOff only send a request; the matching
 * handler changes the containers when the answer comes back with result 0. GetRole and
 * GetContainer map a server's role id and container type to the master or a buddy and to the
 * matching container. Each applied change raises ContainerChangeEvent.
 */
using System;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TattooModule;
using CProto;

namespace Assets.GameLogic.GameModules.ItemBagModule
{
    public class ItemBag : IDisposable
    {
        public PackObjContainer Container = new PackObjContainer(20);

        public delegate void ContainerChangeEventHandler();

        /// <summary>Something moved between the bags and the roles.</summary>
        public event ContainerChangeEventHandler ContainerChangeEvent;

        public static ItemBag Instance
        {
            get { return Module<ItemBag>.Instance; }
        }

        private ItemBag()
        {
            // Registered here and removed in Dispose; MainConnection must already exist.
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_PACK_INFOSC, OnPackInfo);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_EQUIP_ONSC, OnEquipOn);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_EQUIP_OFFSC, OnEquipOff);
        }

        /// <summary>The role of that id: the master or a buddy.</summary>
        public static Player GetRole(uint roleID)
        {
            Player master = Module<CharacterManager>.Instance.MasterPlayer();
            // The master is checked first; any other id goes to the buddy team, and callers treat
            // a null result as no role.
            return master.GetRoleID() == roleID ? master : Module<BuddyManager>.Instance.BuddyTeam.GetBuddyByRoleID(roleID);
        }

        /// <summary>The container that a server message names.</summary>
        public static PackObjContainer GetContainer(byte conType, uint roleID)
        {
            // The role is looked up for every type, though only the role containers use it.
            Player role = GetRole(roleID);
            switch ((CONTAINER_TYPE)conType)
            {
                case CONTAINER_TYPE.CONTAINER_TYPE_BODYWEAR:
                    return Instance.Container;
                case CONTAINER_TYPE.CONTAINER_TYPE_TATTOOBAG:
                    return Module<TattooBagModule>.Instance.Container;
                case CONTAINER_TYPE.CONTAINER_TYPE_ROLE_WEAR:
                    return role != null ? role.WearContainer : null;
                // Every type not listed above falls through to the role's tattoo container.
                default:
                    return role != null ? role.TattooContainer : null;
            }
        }

        private void OnPackInfo(ref byte[] data, int msgLen)
        {
            CMD_PACK_INFOSC msg = new CMD_PACK_INFOSC();
            msg.Decode(ref data, 0, msgLen);
            // Items whose container can't be resolved, such as one for a role that isn't found,
            // are skipped.
            foreach (PackItem item in msg.m_items)
            {
                PackObjContainer container = GetContainer(item.m_bConType, item.m_dwRoleID);
                if (container != null)
                {
                    // Each item is built with count 1 from its base id; only tattoos also take the
                    // level.
                    PackObject obj = Module<PackObjManager>.Instance.CreatePackObj((short)item.m_wBaseID, 1);
                    TattooObj tattoo = obj as TattooObj;
                    if (tattoo != null)
                    {
                        tattoo.Level = item.m_bLevel;
                    }
                    // Overwrites whatever the slot held.
                    container.SetObject(item.m_bPos, obj);
                }
            }
            // Raised once after all items, even when none were placed.
            FireContainerChange();
        }

        /// <summary>Wears the equipment at bagPos on the role (wearPos -1: the slot the equipment fits).</summary>
        public void EquipOn(int bagPos, int wearPos, uint roleID)
        {
            // Only sends the request; the containers change in OnEquipOn once the server answers.
            CMD_EQUIP_ONCS msg = new CMD_EQUIP_ONCS();
            msg.Cmd = MSG.CMD_EQUIP_ONCS;
            msg.m_dwRoleID = roleID;
            msg.m_nBagPos = (short)bagPos;
            msg.m_nWearPos = (short)wearPos;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        /// <summary>Takes off the equipment at wearPos into the bag (bagPos -1: the first empty place).</summary>
        public void EquipOff(int bagPos, int wearPos, uint roleID)
        {
            CMD_EQUIP_OFFCS msg = new CMD_EQUIP_OFFCS();
            msg.Cmd = MSG.CMD_EQUIP_OFFCS;
            msg.m_dwRoleID = roleID;
            msg.m_nBagPos = (short)bagPos;
            msg.m_nWearPos = (short)wearPos;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnEquipOn(ref byte[] data, int msgLen)
        {
            CMD_EQUIP_ONSC msg = new CMD_EQUIP_ONSC();
            msg.Decode(ref data, 0, msgLen);
            Player role = GetRole(msg.m_dwRoleID);
            // The item is taken from the bag position given in the answer; if that position is
            // empty, the swap is skipped.
            PackObject obj = Container.GetObject(msg.m_nBagPos);
            if (msg.m_bResult == 0 && role != null && obj != null)
            {
                // A negative wear position means the slot follows the item type: an item of type
                // ItemData.TypeEquip + 2 goes to slot 2.
                int wearPos = msg.m_nWearPos >= 0 ? msg.m_nWearPos : obj.Data.type - ItemData.TypeEquip;
                PackObject old = role.WearContainer.GetObject(wearPos);
                // Swap: the worn item, or null if the slot was empty, takes the bag position the
                // new item left.
                Container.SetObject(msg.m_nBagPos, old);
                role.WearContainer.SetObject(wearPos, obj);
                FireContainerChange();
            }
        }

        private void OnEquipOff(ref byte[] data, int msgLen)
        {
            CMD_EQUIP_OFFSC msg = new CMD_EQUIP_OFFSC();
            msg.Decode(ref data, 0, msgLen);
            Player role = GetRole(msg.m_dwRoleID);
            // A negative bag position takes the bag's first empty place; if GetEmptyPos gives a
            // negative value, nothing moves.
            int bagPos = msg.m_nBagPos >= 0 ? msg.m_nBagPos : Container.GetEmptyPos();
            if (msg.m_bResult == 0 && role != null && bagPos >= 0)
            {
                // The worn item is put in the bag before its slot is cleared; in the other order
                // the item would be lost.
                Container.SetObject(bagPos, role.WearContainer.GetObject(msg.m_nWearPos));
                role.WearContainer.SetObject(msg.m_nWearPos, null);
                FireContainerChange();
            }
        }

        public void FireContainerChange()
        {
            if (ContainerChangeEvent != null)
            {
                ContainerChangeEvent();
            }
        }

        /// <summary>The drawings in the bag.</summary>
        public List<ItemObj> GetDrawingDict()
        {
            List<ItemObj> drawings = new List<ItemObj>();
            foreach (PackObject obj in Container.Objects)
            {
                // Empty slots are null and are skipped.
                if (obj != null && obj.Data.type == ItemData.TypeDrawing)
                {
                    drawings.Add(obj as ItemObj);
                }
            }
            return drawings;
        }

        /// <summary>Whether a time-limited item has run out (items here carry no end time: never).</summary>
        public bool CheckItemTime(ItemObj item)
        {
            return false;
        }

        /// <summary>How many of the item the bag holds.</summary>
        public int GetItemCountByID(int id)
        {
            int count = 0;
            foreach (PackObject obj in Container.Objects)
            {
                if (obj != null && obj.Data.ID == id)
                {
                    // Stacks are summed: stacks of 5 and 3 with one id give 8.
                    count += obj.Count;
                }
            }
            return count;
        }

        public void Dispose()
        {
            // Must match the three registrations in the constructor, or the handlers would stay on
            // the shared connection.
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_PACK_INFOSC, OnPackInfo);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_EQUIP_ONSC, OnEquipOn);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_EQUIP_OFFSC, OnEquipOff);
        }
    }
}
