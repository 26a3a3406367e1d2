namespace Assets.Core.PAL
{
    /// <summary>The UC SDK's calls on one platform (UCFunAndroid on Android).</summary>
    public interface UCFunction
    {
        void InitSDK();
        void Login();
        void Logout();
    }
}
