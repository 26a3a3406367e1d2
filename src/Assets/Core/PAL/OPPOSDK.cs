using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    /// <summary>The OPPO channel: signs in as the default does, pays through OPPO's SDK at PayUrl.</summary>
    public class OPPOSDK : DefaultSDK, SDKInterface
    {
        public string PayUrl = "http://interface.game-portal.example/oppo/lp_oppo.php";

        public new void GetGameAccount(ref GameAccount account)
        {
            account.nType = (int)CProto.CONSTANT.ACC_TYPE_OPPO;
        }
    }
}
