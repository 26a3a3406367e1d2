using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    public delegate void SDKInitCallBack(bool success, string message);

    public delegate void SDKPreLoginUICallBack(bool success, string message);

    public delegate void SDKLoginBack(bool success, string message);

    /// <summary>A publishing channel's SDK as the game sees it: init, sign-in and the login screen's panels.</summary>
    public interface SDKInterface
    {
        string GetSDKName();

        void Init(SDKInitCallBack initcallback);

        void PreLoginUI(SDKPreLoginUICallBack callback);

        void GetGameAccount(ref GameAccount account);

        void SetUIState(LoginUI.LoginUIState state);

        void LoginGameAccount(ref GameAccount account);

        void LoginSDKAccount(SDKLoginBack loginCallBack);
    }
}
