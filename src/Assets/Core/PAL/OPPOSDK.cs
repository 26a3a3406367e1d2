using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    /// <summary>The OPPO channel: signs in on the phone (the answer through OPPOSDKMessageReceiver), pays through OPPO's SDK at PayUrl.</summary>
    public class OPPOSDK : ChannelSDK, SDKInterface
    {
        public string PayUrl = "http://interface.game-portal.example/oppo/lp_oppo.php";

        public OPPOSDK() : base("oppo", CProto.CONSTANT.ACC_TYPE_OPPO)
        {
        }

        /// <summary>
        /// Hides the base method rather than overriding it. Calls through a ChannelSDK reference do
        /// not run this version.
        /// </summary>
        public new void GetGameAccount(ref GameAccount account)
        {
            base.GetGameAccount(ref account);
            if (LoginStatus)
                account.nType = (int)CProto.CONSTANT.ACC_TYPE_OPPO;
        }
    }
}
