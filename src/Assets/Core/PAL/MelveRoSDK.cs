/*
 * Connects a login SDK whose account data is kept by a MelveRoFunction object rather than in this
 * class. A login response string is parsed into a MelveRoMemberInfo and handed to that object.
 * OnLoginRsp then sets LoginStatus, invokes and clears the pending callback and, when the online
 * manager exists, makes a GameAccount current. That account is named by the SDK's user name or, if
 * that is empty, its uin. Login and logout requests go straight to the function object, while
 * SetUIState and the switch-account prompt drive the login panels.
 */
using UnityEngine;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    #region class MelveRoMemberInfo

	/// <summary>
	/// Holds the fields of one login response, each read by its key with
	/// DRAVEVANHelper.ParseUrlParaByKey; nothing is validated or converted, so numeric-looking
	/// values such as level stay strings.
	/// </summary>
	public class MelveRoMemberInfo
	{
		public string userName;
		public string nickName;
		public string phoneNumber;
		public string token;
		public string memberId;
		public string code;
		public string msg;
		public string avatarUrl;
		public string level;
		public string gender;
		public string isBandNum;
		public string enterType;

		public MelveRoMemberInfo(string infoStr)
		{
			userName = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "userName");
			nickName = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "nickName");
			phoneNumber = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "phoneNumber");
			token = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "token");
			memberId = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "memberId");
			code = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "code");
			msg = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "msg");
			avatarUrl = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "avatarUrl");
			level = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "level");
			gender = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "gender");
			isBandNum = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "isBandNum");
			enterType = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "enterType");
		}

		/// <summary>
		/// Joins every field as "name: value" for logging; null fields appear as empty text because
		/// string concatenation treats null as empty.
		/// </summary>
		public string ToString()
		{
			return "userName: " + userName + " nickName: " + nickName + " phoneNumber: " + phoneNumber
				+ " token: " + token + " memberId: " + memberId + " code: " + code + " msg: " + msg
				+ " avatarUrl: " + avatarUrl + " level: " + level + " gender: " + gender + " isBandNum: " + isBandNum
				+ " enterType: " + enterType;
		}
	}

    #endregion
	
    #region class MelveRoSDK

    public class MelveRoSDK : SDKInterface
    {
        protected SDKInitCallBack _initCallBack;
        protected SDKLoginBack _loginCallBack;

        public bool LoginStatus = false;
        protected bool _bAlreadyInited = false;

        /// <summary>
        /// GetUIN, GetSession, GetUserName, IsLogin and the login and logout requests all go
        /// through this object.
        /// </summary>
        protected MelveRoFunction _c1wanfunction;
		
		/// <summary>
		/// The Android implementation is created unconditionally, whatever platform is running.
		/// </summary>
		public MelveRoSDK()
		{
			_c1wanfunction = new MelveRoFunAndroid();
		}
		
        public string GetSDKName() { return "melvero"; }

        /// <summary>
        /// Reports success to the callback on every call; the flag has no other effect here.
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
        /// The account name is the SDK user name, falling back to the uin when the name is null or
        /// empty; DisplayName is not set here. When logged out, only nType changes, to -1.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)	//已经登录
            {
				string accName = _c1wanfunction.GetUserName();
				if (string.IsNullOrEmpty(accName))
				{
					accName = _c1wanfunction.GetUin();
				}
				account.AccountName = accName;
				account.Temp = false;
				account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_MELVERO;
			
				Debug.Log("MelveRoSDK " + account.AccountName);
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
			// Every panel is switched off before the case below re-enables one.
			Debug.Log("melvero SetUIState" + state.ToString());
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
				// Shows the prompt or starts SDK login, then returns the login UI to the Login
				// state.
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
		
		/// <summary>
		/// Comes from the function object; this class keeps no uid of its own.
		/// </summary>
		public string GetUIN()
		{
			return _c1wanfunction.GetUin();
		}
		
		/// <summary>
		/// The parsed info is stored only in the function object; this method keeps no copy.
		/// </summary>
		public void SetMemberInfo(string infoStr)
		{
			MelveRoMemberInfo memberInfo = new MelveRoMemberInfo(infoStr);
			_c1wanfunction.SetMemberInfo(memberInfo);
			Debug.Log("SetMemberInfo memberId " + memberInfo.memberId + " userName " + memberInfo.userName);
		}
		
		public void OnLoginRsp(string loginRsp)
		{
			// Member info is stored before LoginStatus is set so the account lookup below reads
			// the new name.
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
				// Uses the same name GetGameAccount assigns (user name, or uin when empty), so a
				// previously stored account for this user is found and reused.
				string gameAccName = _c1wanfunction.GetUserName();
				if (string.IsNullOrEmpty(gameAccName))
				{
					gameAccName = _c1wanfunction.GetUin();
				}
				GameAccount account = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(gameAccName);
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
        /// Completes immediately when logged in; otherwise keeps the callback for OnLoginRsp and
        /// starts the SDK's own login.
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
                _c1wanfunction.Login();
            }
        }

        /// <summary>
        /// Marks the game login done and successful without a request; the ticket is the session
        /// from the function object.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
			account.Ticket = "1";
			account.Ticket = _c1wanfunction.GetSession();
        }
		
		public void OnLeaveMemberCenter()
		{
			if (_c1wanfunction.IsLogin ())
			{
			}
		}
		
		public void OnLoginGiveup()
		{
			if (_c1wanfunction.IsLogin ())
			{
			}
		}
		
		/// <summary>
		/// Starts the SDK login and also shows the Login panel.
		/// </summary>
		public void ShowSDKLogin()
		{
			_c1wanfunction.Login();
			LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
		}
		
		/// <summary>
		/// When logged in, shows a prompt with a single switch-account label and routes the answer
		/// to OnSwitchAcc; when logged out, starts login instead.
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
				UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), btnType,
					new UIMsgBox.OnMsgBoxResult(OnSwitchAcc), null, Localization.GetString("preload_switchacc"), string.Empty, string.Empty);
			}
		}

		/// <summary>
		/// NO asks the SDK to log out; any other answer starts SDK login again without logging out
		/// first.
		/// </summary>
		private void OnSwitchAcc(UIMsgBox.Result result)
		{

			if (result.ResultID == UIMsgBox.ResultID.NO)
			{
				_c1wanfunction.Logout();
			}
			else
			{
				ShowSDKLogin ();
			}
		}
		
		/// <summary>
		/// Only requests the logout from the SDK; local state is reset in OnLogout.
		/// </summary>
		public void Logout()
		{
			_c1wanfunction.Logout();
		}
		
        /// <summary>
        /// Clears the login flag, then builds a fresh account that GetGameAccount marks with nType
        /// -1. Only the previous account's New flag is copied over before the new account becomes
        /// current.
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
