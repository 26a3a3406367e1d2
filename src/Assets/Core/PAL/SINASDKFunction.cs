namespace Assets.Core.PAL
{
    /// <summary>The Sina SDK's calls on one platform (SINASDKAndroid on Android).</summary>
    public interface SINASDKFunction
    {
        void InitSDK(bool bDebug);
        void Login();
        void Logout();
        SINASDKMemberInfo ReadMemberInfo();
        void SetMemberInfo(SINASDKMemberInfo memberInfo);
        string GetUin();
        string GetSession();
    }
}
