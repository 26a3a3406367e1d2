namespace Assets.Core.PAL
{
    /// <summary>A YingYongBao payment: the order's extra data, the crystals and the price.</summary>
    public class UserPayInfo
    {
        public string extend;
        public string amt;
        public string price;
    }
}
