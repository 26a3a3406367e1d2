/*
 * Wraps a second platform login SDK behind SDKInterface with the same login flow. OnLoginRsp
 * parses uid, token and username through DRAVEVANHelper, sets LoginStatus and invokes and clears
 * the pending login callback. When the online manager exists, it also makes the filled GameAccount
 * current. The switch-account prompt differs: both answers log out through OnLogout, which
 * replaces the current account with a blank one typed -1 that keeps only the previous New flag. NO
 * then returns to the Login panel with a not-logged-in notice; any other answer reopens the SDK
 * login.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core.Helper;

namespace Assets.Core.PAL
{
    #region class BaiduSDK

    public class BaiduSDK : SDKInterface
    {
        protected SDKInitCallBack _initCallBack;
        /// <summary>
        /// Stored by LoginSDKAccount and nulled once invoked, whether immediately or from
        /// OnLoginRsp.
        /// </summary>
        protected SDKLoginBack _loginCallBack;

        /// <summary>
        /// True from OnLoginRsp until OnLogout; drives GetGameAccount and the switch-account
        /// prompt.
        /// </summary>
        public bool LoginStatus = false;
        protected bool _bAlreadyInited = false;

        private string _uid;
        private string _nickName;
        private string _userName;
        private string _session;

        public BaiduSDK()
        {
        }

        public string GetSDKName() { return "baidu"; }

        /// <summary>
        /// Invokes the callback with success unconditionally; calling again just replaces the
        /// stored callback.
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
        /// Only a logged-in state writes uid, username and the account type; otherwise the account
        /// is left as is except nType, which becomes -1.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)	//已经登录
            {
				account.DisplayName = _userName;
				account.AccountName = _uid;
				account.Temp = false;
				account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_BAIDU;
				Debug.Log("BaiduSDK accName" + account.AccountName);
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
			// Hiding every panel before the switch leaves just the requested one visible.
			Debug.Log("baidu SetUIState" + state.ToString());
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
			// Opens the logout prompt or the login screen, then resets the UI to the Login state.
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
			default:
				break;
			}
		}
		
		public string GetUIN()
		{
			return _uid;
		}

		/// <summary>
		/// Parsed with DRAVEVANHelper; no nickname is read, so DisplayName later takes the
		/// username.
		/// </summary>
		private void SetMemberInfo(string infoStr)
		{
			_uid = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "uid");
			_session = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "token");
			_userName = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "username");
			Debug.Log("SetMemberInfo uid " + _uid
				+" userName " + _userName );
		}
		
		public void OnLoginRsp(string loginRsp)
		{
			// Parsing must precede setting LoginStatus so the account built below carries the new
			// uid.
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
				// A stored account with this uid is refilled if present; otherwise a new one is
				// made, and either becomes current.
				GameAccount account = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(_uid);
				if (account == null)
				{
					account = new GameAccount();
				}
				GetGameAccount(ref account);
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
			}
			
			_loginCallBack = null;
		}
		
        /// <summary>
        /// Completes at once when already logged in; otherwise keeps the callback for OnLoginRsp
        /// and shows the Login panel.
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
        /// No server call here: the account is marked done and successful, and the SDK token is
        /// used as the ticket.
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
		/// When logged out, the login screen is shown instead of the prompt.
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
				UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), btnType, new UIMsgBox.OnMsgBoxResult(OnSwitchAcc),
					                                     null, Localization.GetString("preload_switchacc"), Localization.GetString("preload_logout"), string.Empty);
			}
		}
		
		/// <summary>
		/// Both answers log out first. NO then returns to the Login panel; any other answer reopens
		/// the SDK login.
		/// </summary>
		private void OnSwitchAcc(UIMsgBox.Result result)
		{
			
			if (result.ResultID == UIMsgBox.ResultID.NO)
			{
				OnLogout();
				// OnLogout has just cleared LoginStatus, so this reaches the not-logged-in notice
				// before returning to Login.
				if (LoginStatus)
				{
					LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
				}
				else
				{
					UIMsgCenter.Notify(Localization.GetString("preload_unlogin"), false);
					LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
					
				}
			}
			else
			{
				OnLogout();
				ShowSDKLogin ();
			}
		}
		
		/// <summary>
		/// GetGameAccount runs after LoginStatus is false, so the new account only gets nType -1;
		/// the previous account's New flag is the one value carried over.
		/// </summary>
		public void OnLogout()
		{
			LoginStatus = false;
			GameAccount account = new GameAccount();
			GetGameAccount(ref account);
			if (Module<GameOnlineManager>.Instance != null)
			{
				account.New = Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount.New;
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
			}
		}
    }
    #endregion
}
