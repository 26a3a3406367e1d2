/*
 * Connects one login provider to SDKInterface. Init reports success at once. LoginSDKAccount
 * either answers a request right away from the cached LoginStatus or opens the login panel.
 * OnLoginRsp takes the provider's reply string, parses uid, token and username from it, completes
 * the waiting callback and installs a matching GameAccount as the manager's current account.
 * GetGameAccount, LoginGameAccount and GetUIN read the parsed fields and LoginStatus, so they
 * return real data only after OnLoginRsp has run. Switching accounts goes through a yes/no message
 * box that can log out and reopen the login panel.
 */
using System;
using UnityEngine;
using Assets.Core.Helper;
using ProtoBuf;
using System.Text;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
	public class CWSDK : SDKInterface
	{
		// auto init
		protected SDKInitCallBack _initCallBack;
		/// <summary>
		/// Stored by LoginSDKAccount while no login has arrived, then called and cleared by
		/// OnLoginRsp, so one request is answered at most once.
		/// </summary>
		protected SDKLoginBack _loginCallBack;
		
		/// <summary>
		/// Set by OnLoginRsp and cleared by OnLogout; GetGameAccount, LoginSDKAccount and
		/// ShowSwitchAccount branch on it.
		/// </summary>
		public bool LoginStatus = false;

		protected bool _bAlreadyInited = false;
		
		
		//uid	String(64)	厂商SDK登录时返回的userId
		string _uid;
		string _nickName;
		string _userName;
		string _session;
		
		public CWSDK()
		{
			
		}

        public string GetSDKName()
        {
            return "cw";
        }

        /// <summary>
        /// Reports success synchronously on every call, not only the first. The flag only records
        /// that a first call happened. A null callback would throw.
        /// </summary>
        public void Init(SDKInitCallBack initcallback)
        {
            _initCallBack = initcallback;
            if (!_bAlreadyInited)
            {
                _bAlreadyInited = true;
            }
            _initCallBack(true, string.Empty);
        }

        /// <summary>
        /// Does nothing, so the callback passed here is not called.
        /// </summary>
        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {

        }

        /// <summary>
        /// Fills the account only while logged in: the username becomes the display name and the
        /// provider uid the account name. When logged out it only sets nType to -1 and leaves every
        /// other field as it was, which OnLogout relies on to build a blank account.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                account.DisplayName = _userName;
                account.AccountName = _uid;
                account.Temp = false;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_CHANGWAN;
                Debug.Log("CWSDK accName" + account.AccountName);
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;
            }
          
        }
        /// <summary>
        /// Hides all five login panels first, so at most one is visible afterwards; an unlisted
        /// state leaves them all hidden. AccountList does not show the account list panel: it opens
        /// the switch-account prompt and then asks LoginUI for the Login state instead.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            UnityEngine.Debug.Log("cw SetUIState" + state.ToString());

            LoginUI.Instance.MainLogin.ShowUI(false);
            LoginUI.Instance.ServerList.ShowUI(false);
            LoginUI.Instance.AccountList.ShowUI(false);
            LoginUI.Instance.AccountLogin.ShowUI(false);
            LoginUI.Instance.LoginState.ShowUI(false);
            switch (state)
            {
                case LoginUI.LoginUIState.Login:
                    {
                        LoginUI.Instance.MainLogin.ShowUI(true);
                    }
                    break;
                case LoginUI.LoginUIState.ServerList:
                    {
                        LoginUI.Instance.ServerList.ShowUI(true);
                    }
                    break;
                case LoginUI.LoginUIState.AccountList:
                    {
                        // 切换帐号
                        ShowSwitchAccount();
                        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
                    }
                    break;
                case LoginUI.LoginUIState.AccountLogin:
                    {
                        LoginUI.Instance.AccountLogin.ShowUI(true);
                    }
                    break;
                case LoginUI.LoginUIState.ShowState:
                    {
                        LoginUI.Instance.LoginState.ShowUI(true);
                    }
                    break;
                default:
                    break;
            }
        }


        public string GetUIN()
        {
            return _uid;
        }

		/// <summary>
		/// Reads uid, token and username from the provider's reply; _nickName is not set here. The
		/// token later becomes the ticket in LoginGameAccount.
		/// </summary>
		private void SetMemberInfo(string infoStr)
		{
            _uid = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "uid"); 
            _session = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "token"); 
            _userName = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "username");
            UnityEngine.Debug.Log("SetMemberInfo"
                + " uid " + _uid 
                + " userName " + _userName
                );
		}

        /// <summary>
        /// 登录返回
        /// </summary>
        public void OnLoginRsp(string loginRsp)
        {
            // Parsing must come first, because GetGameAccount below reads the fields it sets.
            SetMemberInfo(loginRsp);
            LoginStatus = true;
            if (_loginCallBack != null)
            {
                if (LoginStatus)
                {
                    _loginCallBack(true, string.Empty);
                }
                else
                {
                    _loginCallBack(false, Localization.GetString("preload_retry"));
                }
            }

            // 同时自动帐号登录
            if (Module<GameOnlineManager>.Instance != null)
            {
                // Reuses a stored account with the same uid, so fields that GetGameAccount does
                // not set keep their stored values; otherwise a new account is filled in and made
                // current.
                GameAccount account = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(_uid);
                if (account == null)
                {
                    account = new GameAccount();
                }
                GetGameAccount(ref account);
                Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
            }
            // Cleared so that a later reply does not call the same request again.
            _loginCallBack = null;
        }
           
        /// <summary>
        /// 注册SDK登录回调
        /// </summary>
		public void LoginSDKAccount(SDKLoginBack loginCallBack)
		{
            // When already logged in, the callback is answered at once and dropped; otherwise it
            // waits here until OnLoginRsp.
            _loginCallBack = loginCallBack;
			if (LoginStatus)
			{
				if (_loginCallBack != null)
				{
					_loginCallBack(true, string.Empty);
				}
                _loginCallBack = null;
			}
			else
			{
				ShowSDKLogin();
			}
		}


        
        /// <summary>
        /// No network step here: the account is marked done and successful, and its ticket is the
        /// token from the last login reply.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = "1";
            account.Ticket = _session;
        }

		/// <summary>
		/// Only switches LoginUI to its Login state; if LoginUI has not been created yet, it logs
		/// and does nothing else.
		/// </summary>
		public void ShowSDKLogin()
		{
            if (LoginUI.Instance != null)
            {
                UnityEngine.Debug.Log("LoginUI.Instance not null");
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else
            {
                UnityEngine.Debug.Log("LoginUI.Instance null");
            }
		}


        /// <summary>
        /// When logged out there is nothing to switch from, so it goes straight to the login panel.
        /// </summary>
        private void ShowSwitchAccount()
        {
            // 显示切换帐号界面
            UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
            UIMsgBox.ButtonType buttonType = UIMsgBox.ButtonType.YESNO;
            if (LoginStatus)
                UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), buttonType, OnSwitchAcc, null,
                  Localization.GetString("preload_switchacc"), Localization.GetString("cancle"), string.Empty); //确认
            else
                ShowSDKLogin();
        }

        /// <summary>
        /// NO returns to the login panel; any other result logs out and then reopens the login
        /// panel.
        /// </summary>
        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            if (result.ResultID == UIMsgBox.ResultID.NO)
            {
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else
            {
                OnLogout();
                ShowSDKLogin();
            }
        }

        /// <summary>
        /// When the manager exists, a current account is required, because its New flag is copied
        /// into the replacement.
        /// </summary>
        public void OnLogout()
        {
            LoginStatus = false;

            // Filled after LoginStatus is cleared, so GetGameAccount only sets nType to -1 on this
            // fresh object.
            GameAccount account = new GameAccount();
            GetGameAccount(ref account);
            if (Module<GameOnlineManager>.Instance != null)
            {
                account.New = Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount.New;
                Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;

            }
        }
    }
}
