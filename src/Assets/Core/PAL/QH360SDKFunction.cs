namespace Assets.Core.PAL
{
    /// <summary>The 360 SDK's calls on one platform (QH360SDKAndroid on Android).</summary>
    public interface QH360SDKFunction
    {
        void InitSDK(bool bDebug);
        void Login();
        void Logout();
        QH360MemberInfo ReadMemberInfo();
        void SetMemberInfo(QH360MemberInfo memberInfo);
        string GetUin();
        string GetSession();
    }
}
