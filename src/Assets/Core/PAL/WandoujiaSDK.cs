namespace Assets.Core.PAL
{
    /// <summary>The Wandoujia channel: signs in on the phone, answers through WandoujiaMessageReceiver; pays through its SDK.</summary>
    public class WandoujiaSDK : ChannelSDK
    {
        public WandoujiaSDK() : base("wandoujia", CProto.CONSTANT.ACC_TYPE_WANDOUJIA)
        {
        }
    }
}
