using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.VIPModule
{
    /// <summary>A product of the recharge list: the channel's product id and its data.</summary>
    public class RechargeShopProduct
    {
        public RechargeShopProduct(string productID, RechargeInfoData data, bool shen)
        {
            ProductID = productID;
            BaseData = data;
        }

        public string ProductID { get; private set; }
        public RechargeInfoData BaseData { get; private set; }
    }
}
