using Assets.GameLogic.GameModules.PackModule;
using CProto;

namespace Assets.GameLogic.GameModules.ShopModule
{
    /// <summary>Goods of a shop: the item (as a PackObject with its data), its price.</summary>
    public class Commodity
    {
        public Commodity(ShopItem item, PackObject obj)
        {
            ItemID = item.m_wItemID;
            Price = item.m_dwPrice;
            Object = obj;
        }

        public ushort ItemID { get; private set; }
        public int Price { get; private set; }
        public PackObject Object { get; private set; }
    }
}
