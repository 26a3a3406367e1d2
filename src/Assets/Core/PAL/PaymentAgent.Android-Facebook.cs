/*
 * Connects the FB SDK to the game's SDKInterface. Init passes PostInit and OnHideUnity to FB.Init.
 * PostInit reports success and, when FB already has a logged-in user and the online manager
 * exists, runs OnLogin, which makes the stored or a new account for FB.UserId current.
 * LoginSDKAccount calls FB.Login only when no session exists. GetGameAccount and LoginGameAccount
 * copy the user id and access token straight from FB, so they carry real values only after a
 * login.
 */
using UnityEngine;
using System.Text;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core.Helper;


namespace Assets.Core.PAL
{
    public class FacebookSDK : SDKInterface
    {
        private SDKInitCallBack _initcallback;
        public FacebookSDK()
        {
            Debug.Log("Facebook");
        }
        /// <summary>
        /// Given to FB.Init as the hide handler: a timeScale of 0 freezes time-scaled updates while
        /// the FB interface covers the game, and 1 resumes them.
        /// </summary>
        void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                // pause the game - we will need to hide
                Time.timeScale = 0;
            }
            else
            {
                // start the game back up - we're getting focus again
                Time.timeScale = 1;
            }
        }
        public void Init(SDKInitCallBack initcallback)
        {
            _initcallback = initcallback;
            FB.Init(PostInit, OnHideUnity, null);
        }

        /// <summary>
        /// Runs once FB.Init finishes. The init callback fires before the login check, so startup
        /// continues whether or not an FB session already exists.
        /// </summary>
        private void PostInit()
        {   
            // report to game exported cb.
            _initcallback.Invoke(true, string.Empty);
            if (FB.IsLoggedIn && GameOnlineManager.Instance != null)
            {
            OnLogin(null);
        }
            else
            {
                Debug.LogWarning("Facebook Start Login");
        }
        }

        /// <summary>
        /// The result argument is never read, which is why PostInit can pass null. The account is
        /// looked up by FB.UserId, reused if found, refreshed and made current.
        /// </summary>
        private void OnLogin(FBResult result)
        {
            Debug.LogWarning("FaLogin");
            Debug.LogWarning("Facebook Acc Name: " + FB.UserId);
            string accName = FB.UserId;
            GameAccount account = GameOnlineManager.Instance.AccountManager.GetAccountByName(accName);
            if (account == null)
            {
                account = new GameAccount();
            }
            GetGameAccount(ref account);
            GameOnlineManager.Instance.AccountManager.CurrentAccount = account;
            // Only an in-game or role-creation state triggers NotifyLoginOut, so a login change is
            // reported to a session already past the login screen.
            if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
            {
            GameOnlineManager.Instance.NotifyLoginOut("nd91sdk_loginstatuschange", true);
        }
        }

        public string GetSDKName()
        {
            return "common";
        }

        /// <summary>
        /// Nothing needs preparing, so success is reported immediately.
        /// </summary>
        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
            callback.Invoke(true, string.Empty);
        }

        /// <summary>
        /// Unlike the adapters that track LoginStatus, this one has no login check: AccountName is
        /// always FB.UserId, and DisplayName is not set.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            Debug.LogWarning("Facebook Acc Name: " + FB.UserId);
            account.AccountName = FB.UserId;
            account.Temp = false;
            account.nType = 2;
            Debug.Log("Facebook " + account.AccountName);
            account.RememberPW = true;
        }

        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("nd91 SetUIState" + state.ToString());
            LoginUI.Instance.MainLogin.ShowUI(false);
            LoginUI.Instance.ServerList.ShowUI(false);
            LoginUI.Instance.AccountList.ShowUI(false);
            LoginUI.Instance.AccountLogin.ShowUI(false);
            LoginUI.Instance.LoginState.ShowUI(false);

            switch (state)
            {
                case LoginUI.LoginUIState.Login:
                    LoginUI.Instance.MainLogin.ShowUI(true);
                    break;
                case LoginUI.LoginUIState.ServerList:
                    LoginUI.Instance.ServerList.ShowUI(true);
                    break;
                case LoginUI.LoginUIState.AccountList:
                    LoginUI.Instance.AccountList.ShowUI(true);
                    break;
                case LoginUI.LoginUIState.AccountLogin:
                    LoginUI.Instance.AccountLogin.ShowUI(true);
                    break;
                case LoginUI.LoginUIState.ShowState:
                    LoginUI.Instance.LoginState.ShowUI(true);
                    break;

                default:
                    break;
            }
        }
        
        /// <summary>
        /// Returns the device identifier, not the FB user id.
        /// </summary>
        public string GetUIN()
        {
            return DRAVEVANHelper.deviceUniqueIdentifier;
        }

        public void LoginGameAccount(ref GameAccount account)
        {   
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = FB.AccessToken;   
        }

        public void ShowSDKLogin()
        {
        }

        public void LoginSDKAccount(SDKLoginBack loginCallBack)
        {
            // With a session the callback succeeds at once. Otherwise FB.Login asks for the email
            // permission and the callback receives FB.IsLoggedIn when it finishes; the retry text
            // is passed even on success, so only the flag tells the outcome.
            if (FB.IsLoggedIn)
            {
                loginCallBack.Invoke(true, string.Empty);
            }
            else
            {
                FB.Login("email", result => loginCallBack.Invoke(FB.IsLoggedIn, Localization.GetString("preload_retry")));
            }
        }

        /// <summary>
        /// Encoding.Default is the platform's default encoding, so the bytes for non-ASCII tickets
        /// can differ between platforms; a null ticket makes GetBytes throw ArgumentNullException.
        /// </summary>
        public byte[] GetTicketBytes(string ticket)
        {
            return Encoding.Default.GetBytes(ticket);
        }
}
}
