namespace Assets.Core.PAL
{
    /// <summary>The MelveRo SDK's calls on one platform (MelveRoFunAndroid on Android).</summary>
    public interface MelveRoFunction
    {
        void Login();
        void Logout();
        bool IsLogin();
        void SetMemberInfo(MelveRoMemberInfo memberInfo);
        string GetUin();
        string GetUserName();
        string GetSession();
    }
}
