/*
 * Connects the KuaiYong login platform to the game's SDKInterface so the login screen can drive it
 * the same way as the other channel adapters. Init and PreLoginUI report success straight away.
 * The platform reports a finished login through OnLoginRsp, which caches the uid, user name and
 * token, completes any callback left by LoginSDKAccount, and installs the matching GameAccount as
 * the current account. GetGameAccount and LoginGameAccount then turn that cached state into
 * account fields and a login ticket, and OnLogout clears the status and strips the SDK type from
 * the current account.
 */
using System;
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core.Helper;

namespace Assets.Core.PAL
{
    public class KuaiYongSDK : SDKInterface
    {
        private string _uid;
        private string _userName;
        private string _tokenKey;
        /// <summary>
        /// Set by OnLoginRsp and cleared by OnLogout; GetGameAccount and LoginSDKAccount both
        /// branch on it.
        /// </summary>
        private bool _loginStatus = false;
        private SDKInitCallBack _initcallback = null;
        /// <summary>
        /// Callback kept by LoginSDKAccount while a login is pending; OnLoginRsp invokes it once
        /// and then clears it.
        /// </summary>
        private SDKLoginBack _loginCallBack = null;

        public KuaiYongSDK()
        {
        }
        
        public void Init(SDKInitCallBack initcallback)
        {
            _initcallback = initcallback;
            _initcallback(true, string.Empty);
        }

        public string GetSDKName()
        {
            return "kuaiyong";
        }

        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
            callback(true, System.String.Empty);
        }

        /// <summary>
        /// When logged in, the cached uid becomes AccountName and the user name becomes
        /// DisplayName. Before any login, or after OnLogout, only nType is set to -1 and every
        /// other field keeps its old value.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (_loginStatus)
            {
                account.DisplayName = _userName;
                account.AccountName = _uid;
                account.Temp = false;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_KUAIYONG;
                Debug.Log("KuaiYong GetGameAccount  " + account.AccountName);
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;
            }
        }

        /// <summary>
        /// Status and identity are stored before the callback runs, so a callback that calls GetUIN
        /// or GetGameAccount already sees the new uid.
        /// </summary>
        public void OnLoginRsp(string uid, string userName, string tokenKey)
        {
            _loginStatus = true;
            _uid = uid;
            _userName = userName;
            _tokenKey = tokenKey;
            if (_loginCallBack != null)
            {
                if (_loginStatus)
                {
                    _loginCallBack(true, string.Empty);
                }
                else
                {
                    _loginCallBack(false, Localization.GetString("preload_retry"));
                }
            }
            if (GameOnlineManager.Instance != null)
            {
                // The lookup uses the uid because GetGameAccount writes the uid into AccountName,
                // so a returning player gets back the same stored account; if none is found, a new
                // one is filled in.
                GameAccount account = GameOnlineManager.Instance.AccountManager.GetAccountByName(_uid);
                if (account == null)
                {
                    account = new GameAccount();
                }
                GetGameAccount(ref account);

                GameOnlineManager.Instance.AccountManager.CurrentAccount = account;

                // A login that arrives while the player is in game or creating a role sends the
                // shared logout notice, so play does not continue under a stale account.
                if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                {
                    GameOnlineManager.Instance.NotifyLoginOut("sdk_loginstatuschange", true);
                }
            }
            _loginCallBack = null;
        }

        /// <summary>
        /// Hides all five login panels first so the requested state starts from a blank screen.
        /// AccountList shows no panel of its own; it opens the platform login and then asks LoginUI
        /// to switch to the Login state.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("kuaiyong SetUIState" + state.ToString());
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
                    ShowSwitchAccount();
                    LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
                    break;
                case LoginUI.LoginUIState.AccountLogin:
                    LoginUI.Instance.AccountLogin.ShowUI(true);
                    break;
                case LoginUI.LoginUIState.ShowState:
                    LoginUI.Instance.LoginState.ShowUI(true);
                    break;
            }			
        }

        public string GetUIN()
        {
            return _uid;
        }

        /// <summary>
        /// The ticket is the MD5 of the uid cached by the last OnLoginRsp with a fixed suffix
        /// appended, so it changes only when the uid changes.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = "1";
            account.Ticket = DRAVEVANHelper.Md5Sum(_uid + "YOUR_SDK_MD5_KEY");
        }

        public void ShowSDKLogin()
        {
        }

        /// <summary>
        /// If already logged in, the callback fires at once with success and is not kept; otherwise
        /// it waits in _loginCallBack until OnLoginRsp delivers the result.
        /// </summary>
        public void LoginSDKAccount(SDKLoginBack loginCallBack)
        {
            _loginCallBack = loginCallBack;
            if (_loginStatus)
            {
                if (loginCallBack != null)
                {
                    loginCallBack(true, string.Empty);
                }
                _loginCallBack = null;
            }
            else
            {
                ShowSDKLogin();
            }
        }

        public void Logout()
        {

        }

        /// <summary>
        /// Only nType on the current account is reset to -1; the name and other fields stay. A
        /// player in game or in role creation gets the same logout notice as on a new login.
        /// </summary>
        public void OnLogout()
        {
            _loginStatus = false;
            if (GameOnlineManager.Instance != null)
            {
                var account = GameOnlineManager.Instance.AccountManager.CurrentAccount;
                account.nType = -1;
                GameOnlineManager.Instance.AccountManager.CurrentAccount = account;	
                if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                {
                    GameOnlineManager.Instance.NotifyLoginOut("sdk_loginstatuschange", true);
                }
            }
        }


        private void ShowSwitchAccount()
        {
            ShowSDKLogin();
        }
    }
}
