/*
 * Adapts a provider login to SDKInterface by passing native calls and member storage to a
 * SINASDKFunction, here the Android implementation. The login response is a semicolon-separated
 * string that becomes a SINASDKMemberInfo. OnLoginRsp stores it, sets LoginStatus, reports success
 * to the pending callback and installs a matching game account as current. The account id and
 * session ticket are later read back from that stored info, so they need OnLoginRsp to have run
 * first.
 */
using System;
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
namespace Assets.Core.PAL
{
	/// <summary>
	/// Holds the name, id and token parsed from one login response string.
	/// </summary>
	public class SINASDKMemberInfo
	{
		public string name;
		public string id;
		public string Token;
		public SINASDKMemberInfo(string result)
		{
			Debug.Log("UserInfo received");
			this.GetInfo(result);
		}
		/// <summary>
		/// Splits on ';' and drops empty pieces, so the first three remaining parts become name, id
		/// and token in that order, each trimmed. Example: "Ann;;123; tok " gives name "Ann", id
		/// "123" and Token "tok". Extra parts are ignored, while fewer than three throw
		/// IndexOutOfRangeException.
		/// </summary>
		private void GetInfo(string infoStr)
		{
			char[] separator = new char[]
			{
				';'
			};
			string[] parts = infoStr.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			this.name = parts[0].Trim();
			this.id = parts[1].Trim();
			this.Token = parts[2].Trim();
		}
	}
	public class SINASDK : SDKInterface
	{
		protected SDKInitCallBack _initCallBack;
		protected SDKLoginBack _loginCallBack;
		public bool LoginStatus;
		protected bool _bAlreadyInited;
		protected SINASDKFunction _sinaSDKFunction;
		public SINASDK()
		{
			// The Android implementation is fixed here, and all native calls in this class go
			// through it.
			this._sinaSDKFunction = new SINASDKAndroid();
		}
		public string GetSDKName()
		{
			return "SINASDK";
		}
		/// <summary>
		/// Native init runs once, but the callback is invoked with success on every call and must
		/// not be null.
		/// </summary>
		public void Init(SDKInitCallBack initcallback)
		{
			this._initCallBack = initcallback;
			if (!this._bAlreadyInited)
			{
				this._sinaSDKFunction.InitSDK(false);
				this._bAlreadyInited = true;
			}
			this._initCallBack(true, string.Empty);
		}
		public void PreLoginUI(SDKPreLoginUICallBack callback)
		{
		}
		/// <summary>
		/// When logged in, the account name comes from the stored member id. When not logged in,
		/// only nType becomes -1.
		/// </summary>
		public void GetGameAccount(ref GameAccount account)
		{
			if (this.LoginStatus)
			{
				account.AccountName = this.GetUIN();
				account.Temp = false;
				account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_SINA;
				Debug.Log("Sina SDK " + account.AccountName);
				account.RememberPW = true;
			}
			else
			{
				account.nType = -1;
			}
		}
		public string GetUIN()
		{
			return this._sinaSDKFunction.GetUin();
		}
		public SINASDKMemberInfo GetInfo()
		{
			return this._sinaSDKFunction.ReadMemberInfo();
		}
		/// <summary>
		/// The new member info replaces any earlier one held by the function object.
		/// </summary>
		public void SetMemberInfo(string infoStr)
		{
			SINASDKMemberInfo memberInfo = new SINASDKMemberInfo(infoStr);
			this._sinaSDKFunction.SetMemberInfo(memberInfo);
			Debug.Log(string.Concat(new string[]
			{
				"sinasdkSetMemberInfo",
				" memberInfo ",
				memberInfo.ToString()
			}));
		}
		/// <summary>
		/// Hides all five panels, then shows at most one. AccountList starts the provider login
		/// instead of showing the account list.
		/// </summary>
		public void SetUIState(LoginUI.LoginUIState state)
		{
			Debug.Log("sinasdk SetUIState" + state.ToString());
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
				this.ShowSDKLogin();
				break;
			case LoginUI.LoginUIState.AccountLogin:
				LoginUI.Instance.AccountLogin.ShowUI(true);
				break;
			case LoginUI.LoginUIState.ShowState:
				LoginUI.Instance.LoginState.ShowUI(true);
				break;
			}
		}
		/// <summary>
		/// Starts the native login and returns LoginUI to Login. The result arrives through
		/// OnLoginRsp.
		/// </summary>
		public void ShowSDKLogin()
		{
			this._sinaSDKFunction.Login();
			LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
		}
		/// <summary>
		/// When already logged in, answers at once. Otherwise it keeps the callback and starts the
		/// native login without touching the UI.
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
				this._sinaSDKFunction.Login();
			}
		}
		/// <summary>
		/// No request is made here: the ticket ends up as the Token from the stored member info.
		/// </summary>
		public void LoginGameAccount(ref GameAccount account)
		{
			account.State = GameAccount.NetState.Done;
			account.LastResult = GameAccount.NetResult.Success;
			account.Ticket = "1";
			account.Ticket = this._sinaSDKFunction.GetSession();
		}
		public void OnLoginRsp(string loginRsp)
		{
			// No result check is made, so any response with at least three parts sets LoginStatus
			// and reports success.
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
				// accName starts empty, so it is always taken from the stored member id.
				string accName = string.Empty;
				if (string.IsNullOrEmpty(accName))
				{
					accName = this._sinaSDKFunction.GetUin();
				}
				GameAccount gameAccount = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(accName);
				if (gameAccount == null)
				{
					gameAccount = new GameAccount();
				}
				this.GetGameAccount(ref gameAccount);
				Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = gameAccount;
			}
			this._loginCallBack = null;
		}
		/// <summary>
		/// Two-button prompt. A YES answer asks native code to switch account; other answers do
		/// nothing here.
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
					Localization.GetString("preload_logout"),
					string.Empty
				});
			}
		}
		private void OnSwitchAcc(UIMsgBox.Result result)
		{
			if (result.ResultID == UIMsgBox.ResultID.YES)
			{
				SINASDKInterface.SINASwitchAccount();
			}
		}
		/// <summary>
		/// Asks native code to quit. LoginStatus is cleared only by OnLogout.
		/// </summary>
		public void Logout()
		{
			this._sinaSDKFunction.Logout();
		}
		/// <summary>
		/// Builds a new account while logged out, so only nType (-1) is set. It keeps the previous
		/// current account's New flag before replacing it.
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
