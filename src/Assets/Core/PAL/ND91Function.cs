namespace Assets.Core.PAL
{
    /// <summary>A string the 91 SDK fills in (uin, nickname, session).</summary>
    public class StringInfo
    {
        public string stringValue;
    }

    /// <summary>The 91 SDK's calls on one platform (ND91FunAndroid on Android).</summary>
    public interface ND91Function
    {
        void InitSDK(bool bDebug);
        void Login();
        void CheckUpdate();
        void EnterAccountList();
        void CustomRegist();
        void Logout();
        void ShowPause();
        void U3dNdGetUin(ref StringInfo UinInfo);
        void U3dNdGetNickname(ref StringInfo NickInfo);
        void U3dNdGetSession(ref StringInfo sessionInfo);
    }
}
