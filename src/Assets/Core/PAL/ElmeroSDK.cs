/*
 * Adapts a provider login to the SDKInterface contract that the login screens use. A JSON login
 * response gives it a user id, a display name and a session token. It reports the outcome through
 * the caller's login callback and writes the result into the current game account. LoginSDKAccount
 * either answers at once when already logged in or shows the main login screen, and OnLoginRsp
 * must arrive later to complete the flow. LoginStatus is set there and cleared by OnLogout, and it
 * decides what GetGameAccount fills in and whether the switch-account prompt appears. A separate
 * Facebook initialization path pauses game time while the game is hidden.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
namespace Assets.Core.PAL
{
	public class ElmeroSDK : SDKInterface
	{
		protected SDKInitCallBack _initCallBack;
		/// <summary>
		/// Pending login callback, stored by LoginSDKAccount. It is set to null once it has been
		/// answered, so a later response does not call it a second time.
		/// </summary>
		protected SDKLoginBack _loginCallBack;
		/// <summary>
		/// True between a successful OnLoginRsp and OnLogout. GetGameAccount, LoginSDKAccount and
		/// ShowSwitchAccount all branch on it.
		/// </summary>
		public bool LoginStatus;
		protected bool _bAlreadyInited;
		private string _uid;
		private string _nickName;
		private string _userName;
		private string _session;
        public ElmeroSDK()
        {
        }
        public string GetSDKName()
        {
            return "elmero";
        }

        /// <summary>
        /// Reports success synchronously on every call, so the callback must not be null. Apart
        /// from the flag, no initialization work happens here.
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
		/// <summary>
		/// Passed to FB.Init as its completion handler; it only logs whether a user is already
		/// logged in.
		/// </summary>
		private void OnInitComplete()
		{
            Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		}
		/// <summary>
		/// Passed to FB.Init as the hide handler. A timeScale of 0 freezes time-scaled updates
		/// while the game is hidden, and 1 restores normal speed.
		/// </summary>
		private void OnHideUnity(bool isGameShown)
		{
			if (!isGameShown)
			{
				Time.timeScale = 0f;
			}
			else
			{
				Time.timeScale = 1f;
			}
            Debug.Log("Is game showing? " + isGameShown);
		}
		/// <summary>
		/// Separate from Init: the Facebook SDK is set up only when a caller invokes this
		/// explicitly.
		/// </summary>
		public void InitFacebook()
		{
            FB.Init(OnInitComplete, OnHideUnity, null);
		}
		public void PreLoginUI(SDKPreLoginUICallBack callback)
		{

		}
		/// <summary>
		/// When logged in, the account's display name comes from the stored user name and its
		/// account name from the uid, and it is marked permanent with a remembered password. When
		/// not logged in, only nType becomes -1, and the other fields keep their previous values.
		/// </summary>
		public void GetGameAccount(ref GameAccount account)
		{
			if (this.LoginStatus)
			{
				account.DisplayName = this._userName;
				account.AccountName = this._uid;
				account.Temp = false;
				account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_ELMERO;
                Debug.Log("ElmeroSDK accName" + account.AccountName);
				account.RememberPW = true;
			}
			else
			{
				account.nType = -1;
			}
		}
		/// <summary>
		/// Hides all five login panels first, then shows at most one. The AccountList state never
		/// shows the account list panel: it opens the logout prompt (or the login screen) and then
		/// asks LoginUI for the Login state.
		/// </summary>
		public void SetUIState(LoginUI.LoginUIState state)
		{
            Debug.Log("elmero SetUIState" + state.ToString());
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
		/// Expects a JSON object whose content field holds the rkuid and token strings; rkaccount
		/// and nickname are optional. A non-empty nickname overrides rkaccount as _userName.
		/// Example: content {rkuid:"42", token:"t", rkaccount:"a", nickname:"N"} gives _uid "42",
		/// _session "t" and _userName "N".
		/// </summary>
		private void SetMemberInfo(string infoStr)
		{
			JSONObject json = new JSONObject(infoStr);
			JSONObject field = json.GetField("content");
			this._uid = field.GetField("rkuid").str;
			this._session = field.GetField("token").str;
			if (field.HasField("rkaccount"))
			{
				this._userName = field.GetField("rkaccount").str;
			}
			string nickName = null;
			if (field.HasField("nickname"))
			{
				if (!string.IsNullOrEmpty(nickName = field.GetField("nickname").str))
				{
					this._userName = nickName;
				}
			}
			Debug.Log(string.Concat(new string[]
			{
				"SetMemberInfo",
				" uid ",
				this._uid,
				" userName ",
				this._userName
			}));
		}
		public void OnLoginRsp(string loginRsp)
		{
			// Spaces are stripped before this parse, which only reads rc. SetMemberInfo later
			// parses the unmodified string.
			JSONObject json = new JSONObject(loginRsp.Replace(" ", string.Empty));
			string rc = json.GetField("rc").str;
			// Any rc other than the string "0" counts as failure. The callback then gets false
			// with a localized retry message, and LoginStatus keeps its previous value.
			if (rc != "0")
			{
				Debug.Log("login error " + loginRsp);
				if (this._loginCallBack != null)
				{
					this._loginCallBack(false, Localization.GetString("preload_retry"));
				}
				this._loginCallBack = null;
			}
			else
			{
				// Member fields are set before LoginStatus, so the GetGameAccount call below sees
				// the new uid and name.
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
				// Reuses a stored account matching the uid, or creates a new one, then overwrites
				// its identity fields and makes it the current account.
				if (Module<GameOnlineManager>.Instance != null)
				{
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
		}
		/// <summary>
		/// When already logged in, answers success at once and clears the callback. Otherwise it
		/// keeps the callback for OnLoginRsp and shows the login screen.
		/// </summary>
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
		/// Marks the account's network step as done and successful without any request here. The
		/// ticket ends up as the session token from the last login response.
		/// </summary>
		public void LoginGameAccount(ref GameAccount account)
		{
			account.State = GameAccount.NetState.Done;
			account.LastResult = GameAccount.NetResult.Success;
			account.Ticket = "1";
			account.Ticket = this._session;
		}
		/// <summary>
		/// Only switches LoginUI to its Login state. Completing the login depends on OnLoginRsp
		/// being called by other code.
		/// </summary>
		public void ShowSDKLogin()
		{
            if (LoginUI.Instance!=null)
            {
                Debug.Log("LoginUI.Instance not null");
				LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
			}
            else
            Debug.Log("LoginUI.Instance null");
		}
		/// <summary>
		/// The message box is set to manual hiding before the branch. When logged out, this goes
		/// straight to the login screen; when logged in, a yes/no prompt sends its answer to
		/// OnSwitchAcc.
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
				UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_iflogout"), btype, new UIMsgBox.OnMsgBoxResult(this.OnSwitchAcc), null, new object[]
				{
					Localization.GetString("preload_logout"),
					Localization.GetString("cancle"),
					string.Empty
				});
			}
		}
		/// <summary>
		/// Only a YES answer logs out; any other result leaves the session as it is.
		/// </summary>
		private void OnSwitchAcc(UIMsgBox.Result result)
		{
			if (result.ResultID == UIMsgBox.ResultID.YES)
			{
                OnLogout();
			}
		}
		/// <summary>
		/// Clears LoginStatus and sets the current account's nType to -1, then assigns it back as
		/// the current account. The stored uid, name and session are not cleared.
		/// </summary>
		public void OnLogout()
		{
			this.LoginStatus = false;
			if (Module<GameOnlineManager>.Instance != null)
			{
				GameAccount currentAccount = Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount;
				currentAccount.nType = -1;
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = currentAccount;
			}
		}
	}
}
