/*
 * Connects one platform login SDK to the game's SDKInterface and keeps the login state in this
 * class. OnLoginRsp parses uid, username and token from a response string of key^value pairs
 * joined by '&'. It then sets LoginStatus, fires and clears any pending login callback and, when
 * the online manager exists, makes a filled GameAccount current. LoginSDKAccount answers at once
 * if already logged in; otherwise it shows the Login panel and leaves its callback for OnLoginRsp.
 * OnLogout clears LoginStatus and can ask the online manager to log out.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using System;

namespace Assets.Core.PAL
{
    #region class AnzhiSDK

    public class AnzhiSDK : SDKInterface
    {
        protected SDKInitCallBack _initCallBack;
        /// <summary>
        /// Pending login callback: stored by LoginSDKAccount and set back to null after it is
        /// invoked, so each stored callback runs at most once.
        /// </summary>
        protected SDKLoginBack _loginCallBack;

        /// <summary>
        /// Set true by OnLoginRsp and false by OnLogout; GetGameAccount, LoginSDKAccount and
        /// ShowSwitchAccount branch on it.
        /// </summary>
        public bool LoginStatus = false;
        protected bool _bAlreadyInited = false;

        private string _uid;
        private string _nickName;
        private string _userName;
        /// <summary>
        /// Token from the login response, passed on as the account ticket by LoginGameAccount.
        /// </summary>
        private string _session;

        public AnzhiSDK()
        {
        }

        public string GetSDKName() { return "anzhi"; }

        /// <summary>
        /// Reports success to the callback on every call; the flag only records that Init has run
        /// at least once and does not skip anything.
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

        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
        }

        /// <summary>
        /// Fills the account from the fields parsed by SetMemberInfo only while logged in; when
        /// logged out only nType changes and the other fields keep their old values.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)	//已经登录
            {
				string nickName = _nickName;
			
				account.DisplayName = nickName;
				account.AccountName = _uid;
				account.Temp = false;
				account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_ANZHI;
				Debug.Log("AnzhiSDK accName" + account.AccountName + " nickName " + nickName);
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;    //与游戏账户类型区分
            }
        }
		
		// UI状态控制
		public void SetUIState(LoginUI.LoginUIState state)
		{
			// All panels are hidden first so that only the one chosen in the switch is shown
			// again.
			Debug.Log("anzhi SetUIState" + state.ToString());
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
				// AccountList has no panel here: it opens the switch-account prompt, or the login
				// screen when logged out, and then puts the login UI back in the Login state.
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
		/// Finds key in '&amp;'-separated pairs written as key^value. Pieces that do not split into
		/// exactly two parts are skipped, both sides are trimmed, the first match wins and null
		/// means not found. Example: "uid^42&amp;username^bob" with key "username" gives "bob",
		/// while a piece "a^b^c" is ignored.
		/// </summary>
		public static string ParseUrlParaByKey(string strParam,string key)
		{
			string valueReturn = null;
			string[] strSplit = strParam.Split('&');
			foreach (string strVariable in strSplit)
			{
				string[] strPair = strVariable.Split('^');
				if (strPair.Length == 2)
				{
					if(key == strPair[0].Trim())
					{
						valueReturn = strPair[1].Trim();
						break;
					}
				}
			}
			return valueReturn;
		}
		
		/// <summary>
		/// Overwrites all three fields on every login; a key missing from the string leaves its
		/// field null, and the nickname is just a copy of the username.
		/// </summary>
		private void SetMemberInfo(string infoStr)
		{
			_uid = ParseUrlParaByKey(infoStr, "uid");
			_userName = ParseUrlParaByKey(infoStr, "username");
			_session = ParseUrlParaByKey(infoStr, "token");
			_nickName = _userName;
			Debug.Log("SetMemberInfo uid " + _uid
				+" nickName " + _nickName+" userName " + _userName );
		}
		
		/// <summary>
		/// Entry point for the SDK's login response string. Parsing comes before setting
		/// LoginStatus so GetGameAccount below sees the new uid and name.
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
					_loginCallBack.Invoke(false, Localization.GetString("preload_retry"));
				}
			}
			
			if (Module<GameOnlineManager>.Instance != null)
			{
				// An account already stored under this uid is reused and refilled; otherwise a new
				// one is created before becoming current.
				GameAccount account = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(_uid);
				if (account == null)
				{
					account = new GameAccount();
				}
				GetGameAccount(ref account);
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
			}
			
			// Cleared so a later login response without a new LoginSDKAccount call cannot fire the
			// old callback.
			_loginCallBack = null;
		}
		
        /// <summary>
        /// If already logged in, the callback gets success at once and is dropped; otherwise it is
        /// kept, the Login panel is shown, and OnLoginRsp completes it later.
        /// </summary>
        public void LoginSDKAccount(SDKLoginBack loginCallBack)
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
        /// Marks the game-side login as done and successful without any request here; the SDK
        /// session token becomes the ticket.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
			account.Ticket = "1";
			account.Ticket = _session;
        }
		
		public void ShowSDKLogin()
		{
			// Logs and does nothing when no LoginUI exists yet.
			if (LoginUI.Instance != null)
			{
				Debug.Log("LoginUI.Instance not null");
				LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
			}
			else
			{
				Debug.Log("LoginUI.Instance null");
			}
		}
		
		/// <summary>
		/// Logged-out users go straight to the login screen; logged-in users get a yes/no box whose
		/// answer goes to OnSwitchAcc.
		/// </summary>
		private void ShowSwitchAccount ()
		{
			UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
			UIMsgBox.ButtonType btnType = UIMsgBox.ButtonType.YESNO;
			if (!LoginStatus)
			{
				ShowSDKLogin ();
			}
			else
			{
				UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_iflogout"), btnType, new UIMsgBox.OnMsgBoxResult(OnSwitchAcc),
					                                     null, Localization.GetString("no"), Localization.GetString("yes"), string.Empty);
			}
		}
		
		private void OnSwitchAcc(UIMsgBox.Result result)
		{
			
			// Only a NO result leads to Logout; any other result leaves the session unchanged.
			if (result.ResultID == UIMsgBox.ResultID.NO)
			{
				Logout();
			}
		}
		public void Logout()
		{
		}
		
		/// <summary>
		/// Resets the login flag and marks the current account's type as -1. The online manager is
		/// asked to log out only while an InGameState or CreateRoleState exists, so on the login
		/// screens nothing more happens.
		/// </summary>
		public void OnLogout()
		{
			LoginStatus = false;
			if (Module<GameOnlineManager>.Instance != null)
			{
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount.nType = -1;
				if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
				{
					Module<GameOnlineManager>.Instance.NotifyLoginOut("dksdk_logout",true);
				}
			}
		}
    }
    #endregion
}
