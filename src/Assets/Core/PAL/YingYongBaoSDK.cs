using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    /// <summary>The YingYongBao (Tencent) channel: signs in on the phone (the answer through YingYongBaoMessageReceiver); its session keys pay through the Tencent SDK.</summary>
    public class YingYongBaoSDK : ChannelSDK, SDKInterface
    {
        public UserPayInfo userpayInfo;
        public string openId_ = string.Empty;
        public string accessToken_ = string.Empty;
        public string payToken_ = string.Empty;
        public string pf_ = string.Empty;
        public string pfKey_ = string.Empty;
        public bool isReLoginSDk;

        public YingYongBaoSDK() : base("yingyongbao", CProto.CONSTANT.ACC_TYPE_YINGYONGBAO)
        {
        }

        public new void GetGameAccount(ref GameAccount account)
        {
            base.GetGameAccount(ref account);
            account.nType = (int)CProto.CONSTANT.ACC_TYPE_YINGYONGBAO;
        }

        /// <summary>The Tencent user and its keys, once the account service gave the game's ticket.</summary>
        public void OnLonginRsp(string openId, string userId, string pf, string pfKey, string accessToken, string payToken, string ticket, string nickName)
        {
            openId_ = openId;
            pf_ = pf;
            pfKey_ = pfKey;
            accessToken_ = accessToken;
            payToken_ = payToken;
            SignedIn(userId, ticket);
        }
    }
}
