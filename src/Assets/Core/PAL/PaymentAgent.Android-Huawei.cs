/*
 * Connects another account SDK to SDKInterface. LoginSDKAccount keeps a callback or answers at
 * once. OnLoginRsp parses the SDK's response with this class's own ParseUrlParaByKey, sets
 * LoginStatus, answers and clears the callback, and installs a matching GameAccount as current.
 * Logout goes straight to OnLogout, which clears LoginStatus and installs an empty account. The
 * AccountList UI state both shows the account list panel and raises the switch-or-logout prompt.
 */
using UnityEngine;
using System;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core;


namespace Assets.Core.PAL
{
    public class HuaweiSDK : SDKInterface
    {
        protected SDKInitCallBack _initCallBack;
        /// <summary>
        /// Stored by LoginSDKAccount and invoked and nulled by OnLoginRsp; a second LoginSDKAccount
        /// before the response overwrites it.
        /// </summary>
        protected SDKLoginBack _loginCallBack;
		/// <summary>
		/// Set by OnLoginRsp and cleared by OnLogout; GetGameAccount, LoginSDKAccount and
		/// ShowSwitchAccount branch on it.
		/// </summary>
		public bool LoginStatus = false;

        protected bool _bAlreadyInited = false;


		/// <summary>
		/// Filled from the response by SetMemberInfo; _nickName is never assigned in this class,
		/// and _session becomes the ticket in LoginGameAccount.
		/// </summary>
		private string _uid;
		private string _nickName;
		private string _userName;
		private string _session;

        public HuaweiSDK()
        {
        }

        public string GetSDKName()
        {
            return "huawei";
        }

        /// <summary>
        /// The flag only marks the first call; the callback reports success every time.
        /// </summary>
        public void Init(SDKInitCallBack initcallback)
        {
            _initCallBack = initcallback;
            if (!_bAlreadyInited)
            {
                _bAlreadyInited = true;
            }
            this._initCallBack.Invoke(true, string.Empty);
        }

        public void PreLoginUI( SDKPreLoginUICallBack callback )
        {
        }

        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus) // login ok
            {
                string accName = _uid;
                // When no user name came back, the uid is shown instead; for example, uid "123"
                // with an empty username gives DisplayName "123".
                account.DisplayName = string.IsNullOrEmpty(_userName) ? accName : _userName;
                account.AccountName = accName;
                account.Temp = false;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_HUAWEI;
                Debug.Log("HuaweiSDK accName" + account.AccountName);
                account.RememberPW = true;
            }
            else
            {
                // Not logged in: only nType is set to -1, and the name fields keep whatever the
                // passed account held.
                account.nType = -1;
            }
        }

        /// <summary>
        /// All panels are hidden first, so the switch below decides which, if any, is visible.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("huawei SetUIState" + state.ToString());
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
		                // The account list panel is shown before the prompt, and then LoginUI is
		                // asked for the Login state.
		                LoginUI.Instance.AccountList.ShowUI(true);
                    ShowSwitchAccount();
                    LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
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

				public string GetUIN()
				{
						return _uid;
				}

				/// <summary>
				/// Uses the local parser below, so the response must use '&amp;' between pairs and
				/// '^' between key and value.
				/// </summary>
				private void SetMemberInfo( string infoStr )
				{
            _uid = ParseUrlParaByKey(infoStr, "uid");
            _session = ParseUrlParaByKey(infoStr, "token");
            _userName = ParseUrlParaByKey(infoStr, "username");

            UnityEngine.Debug.Log("SetMemberInfo uid " + _uid + " userName " + _userName);
				}
        /// <summary>
        /// Splits on '&amp;', then each item on '^', and returns the trimmed value of the first
        /// item whose trimmed key matches exactly and case-sensitively. For example,
        /// "uid^123&amp;token^ab" with key "token" skips "uid^123" and returns "ab". Items without
        /// exactly one '^' are skipped, a missing key gives null, and a null strParam throws
        /// NullReferenceException at Split.
        /// </summary>
        public static string ParseUrlParaByKey(string strParam, string key)
        {
            string ret = null;
            string[] paras = strParam.Split('&');
            foreach (string item in paras)
            {
                string[] pair = item.Split('^');
                if (pair.Length == 2 && key == pair[0].Trim())
                {
                    ret = pair[1].Trim();
                    break;
                }
            }
            return ret;
        }

				/// <summary>
				/// SetMemberInfo runs first because the lookup uses _uid and GetGameAccount reads
				/// the new fields; LoginStatus must be true before GetGameAccount, or the account
				/// would get nType -1.
				/// </summary>
				public void OnLoginRsp(string loginRsp)
				{
						SetMemberInfo(loginRsp);
						LoginStatus = true;
						if (_loginCallBack != null)
						{
								if (LoginStatus)
								{
										_loginCallBack.Invoke(true, string.Empty);
								}
								else
								{
										//login failed.
										_loginCallBack.Invoke(false, Localization.GetString("preload_retry"));
								}
						}
						if (GameOnlineManager.Instance != null)
						{
								// An account already stored under this uid is reused so its
								// settings carry over; otherwise a new one is built, refreshed and
								// made current.
								GameAccount account = GameOnlineManager.Instance.AccountManager.GetAccountByName(_uid);
								if (account == null)
								{
										account = new GameAccount();
								}
								GetGameAccount(ref account);
								GameOnlineManager.Instance.AccountManager.CurrentAccount = account;
						}
						_loginCallBack = null;
				}

        /// <summary>
        /// Logged in: success is reported immediately and the callback is dropped. Otherwise the
        /// login screen is shown and the callback waits for OnLoginRsp.
        /// </summary>
        public void LoginSDKAccount( SDKLoginBack loginCallBack)
        {
            _loginCallBack = loginCallBack;
            if (LoginStatus)
            {
                if (_loginCallBack != null)
                {
                    _loginCallBack.Invoke(true, string.Empty);
                }
                _loginCallBack = null;
            }
            else
            {
                ShowSDKLogin();
            }
        }

        /// <summary>
        /// Marks the game login done and successful without a network call; the ticket ends up as
        /// the response's token.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = "1"; // default valude
            account.Ticket = _session;
        }

				public void ShowSDKLogin( )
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

				private void ShowSwitchAccount()
				{
						UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
						UIMsgBox.ButtonType type = UIMsgBox.ButtonType.YESNO;
						// Not logged in: the login screen replaces the prompt. Logged in: a yes/no
						// box is shown, and its result goes to OnSwitchAcc.
						if (!LoginStatus)
						{
								// if not login
								ShowSDKLogin();
								return;
						}
						UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), type, OnSwitchAcc, null, Localization.GetString("preload_switchacc"), Localization.GetString("preload_logout"), string.Empty);
				}

				private void OnSwitchAcc(UIMsgBox.Result result)
				{
					// NO logs out; any other result reopens the login screen.
					if (result.ResultID == UIMsgBox.ResultID.NO)
					{
						//logout
						Logout();
					}
					else
					{
						//switch
						ShowSDKLogin();
					}
				}

				public void Logout()
				{
              // Logout has no SDK call of its own here; it performs the same local reset as an
              // SDK-driven logout.
              OnLogout();

				}

				// fire by sdk onLogout message.
				public void OnLogout()
				{
					// LoginStatus is cleared first so GetGameAccount gives the fresh account nType
					// -1 and no names. The current account's New flag is copied before that
					// account is replaced.
					LoginStatus = false;
					GameAccount account = new GameAccount();
					GetGameAccount(ref account);
					if (GameOnlineManager.Instance != null)
					{
						account.New = GameOnlineManager.Instance.AccountManager.CurrentAccount.New;
						GameOnlineManager.Instance.AccountManager.CurrentAccount = account;
				}
       }

    }
}
