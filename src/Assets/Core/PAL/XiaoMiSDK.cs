namespace Assets.Core.PAL
{
    /// <summary>The Xiaomi channel: signs in on the phone, answers through XiaoMiMessageReceiver; pays through its SDK.</summary>
    public class XiaoMiSDK : ChannelSDK
    {
        public XiaoMiSDK() : base("xiaomi", CProto.CONSTANT.ACC_TYPE_XIAOMI)
        {
        }
    }
}
