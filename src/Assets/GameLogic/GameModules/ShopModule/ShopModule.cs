/*
 * Keeps the goods list of the current shop and sends buy requests. RequestList asks for the shop
 * named by CurrentShopType. The list reply rebuilds the goods, pairing each item with a new
 * PackObject whose Data comes from the pack object manager, then hands the array to
 * refreshShopSaleListEventHandler. A buy reply only shows a localized result message. Handlers are
 * registered in the constructor and unregistered in Dispose.
 */
using System;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.PackModule;
using CProto;

namespace Assets.GameLogic.GameModules.ShopModule
{
    /// <summary>
    /// Each value is the trade-shop constant the server expects, so a cast to byte gives the wire
    /// value directly.
    /// </summary>
    public enum ShopType
    {
        CrystalShop = CONSTANT.TRADE_SHOP_SUPERMARKET,
        Repurchase = CONSTANT.TRADE_SHOP_REPURCHASE,
    }

    /// <summary>The shops: the goods of the current shop as the server lists them, and buying them.</summary>
    public class ShopModule : IDisposable
    {
        public delegate void RefreshShopSaleListHandler(Commodity[] comms);

        public event RefreshShopSaleListHandler refreshShopSaleListEventHandler;

        /// <summary>
        /// Starts empty rather than null, so GetCommodity returns null instead of throwing before
        /// any list has arrived.
        /// </summary>
        private Commodity[] _commodities = new Commodity[0];

        public ShopType CurrentShopType { get; set; }

        private ShopModule()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_TRADE_SHOP_LISTSC, OnList);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_TRADE_BUYSC, OnBuy);
        }

        public void RequestList()
        {
            CMD_TRADE_SHOP_LISTCS cmd = new CMD_TRADE_SHOP_LISTCS();
            cmd.Cmd = MSG.CMD_TRADE_SHOP_LISTCS;
            cmd.m_bShopType = (byte)CurrentShopType;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        private void OnList(ref byte[] data, int msgLen)
        {
            CMD_TRADE_SHOP_LISTSC info = new CMD_TRADE_SHOP_LISTSC();
            info.Decode(ref data, 0, msgLen);
            // The whole array is replaced on each list reply, so PackObjects from an earlier list
            // no longer match in GetCommodity.
            _commodities = new Commodity[info.m_oItems_arraylen];
            for (int i = 0; i < _commodities.Length; i++)
            {
                PackObject obj = new PackObject();
                obj.Data = Module<PackObjManager>.Instance.GetItemData((short)info.m_oItems[i].m_wItemID);
                _commodities[i] = new Commodity(info.m_oItems[i], obj);
            }
            if (refreshShopSaleListEventHandler != null)
            {
                refreshShopSaleListEventHandler(_commodities);
            }
        }

        public Commodity GetCommodity(PackObject obj)
        {
            // Matches by PackObject reference, so only objects taken from the latest list are
            // found; with no match, Array.Find returns null.
            return Array.Find(_commodities, c => c.Object == obj);
        }

        public void BuyOperation(Commodity comm)
        {
            CMD_TRADE_BUYCS cmd = new CMD_TRADE_BUYCS();
            cmd.Cmd = MSG.CMD_TRADE_BUYCS;
            cmd.m_bShopType = (byte)CurrentShopType;
            cmd.m_wItemID = comm.ItemID;
            // Each call buys exactly one unit in the shop that is current when it is sent.
            cmd.m_wCount = 1;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        private void OnBuy(ref byte[] data, int msgLen)
        {
            CMD_TRADE_BUYSC info = new CMD_TRADE_BUYSC();
            info.Decode(ref data, 0, msgLen);
            // The message key is "shop_buyresult" followed by the result number, so result 0 reads
            // the key "shop_buyresult0".
            UIMsgCenter.Notify(Localization.GetString("shop_buyresult" + info.m_bResult));
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_TRADE_SHOP_LISTSC, OnList);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_TRADE_BUYSC, OnBuy);
        }
    }
}
