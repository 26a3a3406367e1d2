/*
 * Adapts a provider login to SDKInterface using a query-string style login response. OnLoginRsp
 * pulls uid and sid out of key=value pairs, marks the user logged in, reports to the pending
 * callback and installs a matching game account as current. LoginSDKAccount answers at once when
 * already logged in; otherwise it shows the Login screen and waits for OnLoginRsp. Choosing the
 * account list while logged in opens a prompt, where confirming logs out and returns to the login
 * screen. The uid serves as both the display name and the account name.
 */
using System;
using System.Runtime.CompilerServices;
using Assets.GameLogic.GameModules.GameOnlineModule;
namespace Assets.Core.PAL
{
	public class RuigaoSDK : SDKInterface
	{
		protected SDKInitCallBack _initCallBack;
		/// <summary>
		/// Pending login callback; it is set to null after being answered so it fires only once per
		/// stored request.
		/// </summary>
		protected SDKLoginBack _loginCallBack;
		public bool LoginStatus;
		protected bool _bAlreadyInited;
		private string _uid;
		private string _nickName;
		private string _userName;
		private string _session;
        public RuigaoSDK()
        {
        }
        public string GetSDKName()
        {
            return "ruigao";
        }

        /// <summary>
        /// Only sets the flag and reports success on every call, so the callback must not be null.
        /// </summary>
        public void Init(SDKInitCallBack initcallback)
		{
			this._initCallBack = initcallback;
			if (!this._bAlreadyInited)
			{
				this._bAlreadyInited = true;
			}
			this._initCallBack(true, string.Empty);
		}
		public void PreLoginUI(SDKPreLoginUICallBack callback)
		{

		}
		/// <summary>
		/// When logged in, the uid fills both the display name and the account name. When not
		/// logged in, only nType becomes -1.
		/// </summary>
		public void GetGameAccount(ref GameAccount account)
		{
			if (this.LoginStatus)
			{
				account.DisplayName = this._uid;
				account.AccountName = this._uid;
				account.Temp = false;
				account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_RUIGAO;
				UnityEngine.Debug.Log("RuigaoSDK accName" + account.AccountName);
				account.RememberPW = true;
			}
			else
			{
				account.nType = -1;
			}
		}
		/// <summary>
		/// Hides all five panels, then shows at most one. AccountList opens the switch prompt (or
		/// the login screen) and then requests the Login state.
		/// </summary>
		public void SetUIState(LoginUI.LoginUIState state)
		{
			UnityEngine.Debug.Log("ruigao SetUIState" + state.ToString());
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
				this.ShowSwitchAccount();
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
			return this._uid;
		}
		/// <summary>
		/// Splits on '&amp;', then splits each item on '='. Only items with exactly one '=' count,
		/// and the first one whose trimmed key matches exactly gives the trimmed value. Example:
		/// "uid=7 &amp; sid=ab" with key "sid" gives "ab", while a missing key or an item like
		/// "sid=a=b" gives null.
		/// </summary>
		public static string ParseUrlParaByKey(string strParam, string key)
		{
			string result = null;
			string[] items = strParam.Split(new char[]
			{
				'&'
			});
			for (int i = 0; i < items.Length; i++)
			{
				string[] pair = items[i].Split(new char[]
				{
					'='
				});
				if (pair.Length == 2 && key == pair[0].Trim())
				{
					result = pair[1].Trim();
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Either value is null when its key is absent, and it is stored as returned.
		/// </summary>
		private void SetMemberInfo(string infoStr)
		{
			this._uid = RuigaoSDK.ParseUrlParaByKey(infoStr, "uid");
			this._session = RuigaoSDK.ParseUrlParaByKey(infoStr, "sid");
			UnityEngine.Debug.Log(string.Concat(new string[]
			{
				"SetMemberInfo",
				" uid ",
				this._uid
			}));
		}
		public void OnLoginRsp(string loginRsp)
		{
			// No result code is read, so every response is treated as a successful login.
			this.SetMemberInfo(loginRsp);
			this.LoginStatus = true;
			if (this._loginCallBack != null)
			{
				if (this.LoginStatus)
				{
					this._loginCallBack(true, string.Empty);
				}
				else
				{
					this._loginCallBack(false, Localization.GetString("preload_retry"));
				}
			}
			if (Module<GameOnlineManager>.Instance != null)
			{
				// Reuses the stored account matching the uid, or creates a new one, before filling
				// it and making it current.
				GameAccount gameAccount = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(this._uid);
				if (gameAccount == null)
				{
					gameAccount = new GameAccount();
				}
				this.GetGameAccount(ref gameAccount);
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = gameAccount;
			}
			this._loginCallBack = null;
		}
		public void LoginSDKAccount(SDKLoginBack loginCallBack)
		{
			this._loginCallBack = loginCallBack;
			if (this.LoginStatus)
			{
				if (this._loginCallBack != null)
				{
					this._loginCallBack(true, string.Empty);
				}
				this._loginCallBack = null;
			}
			else
			{
				this.ShowSDKLogin();
			}
		}
		/// <summary>
		/// No request is made here: the state is set to done and successful, and the ticket ends up
		/// as the sid from the login response.
		/// </summary>
		public void LoginGameAccount(ref GameAccount account)
		{
			account.State = GameAccount.NetState.Done;
			account.LastResult = GameAccount.NetResult.Success;
			account.Ticket = "1";
			account.Ticket = this._session;
		}
		/// <summary>
		/// Only switches LoginUI to its Login state; completion waits for OnLoginRsp.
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
		/// When logged out, goes straight to the login screen. When logged in, a manually hidden
		/// yes/no prompt sends its answer to OnSwitchAcc.
		/// </summary>
		private void ShowSwitchAccount()
		{
			UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
			UIMsgBox.ButtonType btype = UIMsgBox.ButtonType.YESNO;
			if (!this.LoginStatus)
			{
				this.ShowSDKLogin();
			}
			else
			{
				UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), btype, new UIMsgBox.OnMsgBoxResult(this.OnSwitchAcc), null, new object[]
				{
					Localization.GetString("preload_switchacc"),
					Localization.GetString("cancle"),
					string.Empty
				});
			}
		}
		/// <summary>
		/// NO returns to the Login screen. Any other result, YES included, logs out and shows the
		/// login screen again.
		/// </summary>
		private void OnSwitchAcc(UIMsgBox.Result result)
		{
			if (result.ResultID == UIMsgBox.ResultID.NO)
			{
				LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
			}
			else
			{
				this.OnLogout();
				this.ShowSDKLogin();
			}
		}
		/// <summary>
		/// Builds a new account while LoginStatus is false, so only nType is set to -1. It carries
		/// over the previous current account's New flag before replacing it.
		/// </summary>
		public void OnLogout()
		{
			this.LoginStatus = false;
			GameAccount account = new GameAccount();
			this.GetGameAccount(ref account);
			if (Module<GameOnlineManager>.Instance != null)
			{
				account.New = Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount.New;
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
			}
		}
	}
}
