namespace Assets.Core.PAL
{
    /// <summary>The 91 channel: signs in on the phone, answers through NineoneMessageReceiver; pays through its SDK.</summary>
    public class NineoneSDK : ChannelSDK
    {
        public NineoneSDK() : base("nineone", CProto.CONSTANT.ACC_TYPE_NINEONE)
        {
        }
    }
}
