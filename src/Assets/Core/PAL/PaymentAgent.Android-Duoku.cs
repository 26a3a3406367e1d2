/*
 * Connects another account SDK to SDKInterface in the same way. LoginSDKAccount stores a callback
 * and either answers at once or shows the login screen. OnLoginRsp later parses the SDK's response
 * into uid, session and user name, sets LoginStatus, answers and clears the callback, and makes a
 * matching GameAccount current. Both OnLoginRsp and OnLogout also raise the "dksdk_logout" box
 * through GameOnlineManager when an in-game or role-creation state is active, so a player already
 * past login is told the account changed.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core;


namespace Assets.Core.PAL
{
    public class DuoKuSDK : SDKInterface
    {
        protected SDKInitCallBack _initCallBack;
        /// <summary>
        /// Set by LoginSDKAccount and invoked and nulled by OnLoginRsp; a later LoginSDKAccount
        /// call before the response overwrites it.
        /// </summary>
        protected SDKLoginBack _loginCallBack;
				/// <summary>
				/// Set true by OnLoginRsp and false by OnLogout; decides whether GetGameAccount
				/// fills names and whether LoginSDKAccount can answer immediately.
				/// </summary>
				public bool LoginStatus = false;

        protected bool _bAlreadyInited = false;


				/// <summary>
				/// Response fields from SetMemberInfo: _uid keys the account lookup and is returned
				/// by GetUIN, _userName doubles as the display name, and _session becomes the login
				/// ticket.
				/// </summary>
				private string _uid;
				private string _userName;
				private string _session;

        public DuoKuSDK()
        {
        }

        public string GetSDKName()
        {
            return "duoku";
        }

        /// <summary>
        /// The flag only records that Init ran; the callback reports success on every call.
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

        /// <summary>
        /// While logged in, AccountName takes the uid and DisplayName the user name; otherwise only
        /// nType is set to -1 and the names are left unchanged.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus) // login ok
            {              
                string accName = _uid;
				string nickName = _userName;
                account.DisplayName = nickName;
                account.AccountName = accName;
                account.Temp = false;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_DUOKU;
                Debug.Log("DuoKuSDK accName" + account.AccountName + " nickName " + nickName);
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;
            }
        }

        /// <summary>
        /// All panels are hidden first, so at most the one chosen below is left visible.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("duoku SetUIState" + state.ToString());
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
                // AccountList shows no panel itself; it raises the switch-account prompt and asks
                // LoginUI for the Login state.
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
				/// Keys here are upper-case, so a response using lowercase names would leave the
				/// fields with whatever the helper returns for a missing key.
				/// </summary>
				private void SetMemberInfo(string infoStr)
				{
						_uid = Helper.DRAVEVANHelper.ParseUrlParaByKey(infoStr, "UID");
						_session = Helper.DRAVEVANHelper.ParseUrlParaByKey(infoStr, "SESSION");
						_userName = Helper.DRAVEVANHelper.ParseUrlParaByKey(infoStr, "USERNAME");
						UnityEngine.Debug.Log("SetMemberInfo uid " + _uid + " nickName " + _userName);
				}

				/// <summary>
				/// SetMemberInfo must run before LoginStatus is set and before the lookup:
				/// GetGameAccount copies names only when LoginStatus is true, and the lookup uses
				/// the new _uid.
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
								// An existing account with this uid is reused so its stored
								// settings survive; otherwise a new one is built, and
								// GetGameAccount then overwrites its identity fields.
								GameAccount account = GameOnlineManager.Instance.AccountManager.GetAccountByName(_uid);
								if (account == null)
								{
                    account = new GameAccount();
								}
								GetGameAccount(ref account);
								GameOnlineManager.Instance.AccountManager.CurrentAccount = account;
                // Only when the player is already in game or creating a role is the logout box
                // raised, because a login response at that point means the SDK account changed
                // under a running session.
                if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                {
						    GameOnlineManager.Instance.LogoutMsgBox("dksdk_logout", true);
					}
				}
						_loginCallBack = null;
				}

        /// <summary>
        /// Logged in: success is reported immediately and the callback is dropped. Otherwise the
        /// callback is kept for OnLoginRsp and the login screen is shown.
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
        /// Reports the game login as done and successful with no network call; the final ticket is
        /// the session value from the response.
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
						// Without a login the prompt is skipped and the login screen is shown
						// instead. With a login a yes/no box is shown, with empty strings for the
						// last three arguments, and OnSwitchAcc as its handler.
						if (!LoginStatus)
						{
								// if not login
								ShowSDKLogin();
								return;
						}
						UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_dk"), type, OnSwitchAcc, null, string.Empty, string.Empty, string.Empty);
				}

				private void OnSwitchAcc(UIMsgBox.Result result)
				{
				}

				public void Logout()
				{
				}

				// fire by sdk onLogout message.
				public void OnLogout()
				{
						// LoginStatus is cleared first so the fresh account gets nType -1 and no
						// names. The old current account's New flag is copied before that account
						// is replaced, and the logout box is raised in the same in-game states as
						// OnLoginRsp.
						LoginStatus = false;
						GameAccount account = new GameAccount();
						GetGameAccount(ref account);
						if (GameOnlineManager.Instance != null)
						{
								account.New = GameOnlineManager.Instance.AccountManager.CurrentAccount.New;
								GameOnlineManager.Instance.AccountManager.CurrentAccount = account;
                     if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                       {
							 GameOnlineManager.Instance.LogoutMsgBox("dksdk_logout", true);
							 }
						}
				}

}
}
