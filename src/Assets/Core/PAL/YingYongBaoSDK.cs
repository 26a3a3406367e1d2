using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    /// <summary>The YingYongBao (Tencent) channel: signs in as the default does; its session keys pay through the Tencent SDK.</summary>
    public class YingYongBaoSDK : DefaultSDK, SDKInterface
    {
        public UserPayInfo userpayInfo;
        public string openId_ = string.Empty;
        public string accessToken_ = string.Empty;
        public string payToken_ = string.Empty;
        public string pf_ = string.Empty;
        public string pfKey_ = string.Empty;
        public bool LoginStatus;
        public bool isReLoginSDk;

        public new void GetGameAccount(ref GameAccount account)
        {
            account.nType = (int)CProto.CONSTANT.ACC_TYPE_YINGYONGBAO;
        }
    }
}
