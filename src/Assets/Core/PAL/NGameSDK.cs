/*
 * Connects the NGame login platform to the game's SDKInterface, with a second path for the
 * Facebook login that LoginSub_AccountLogin.isCurrentFB selects. The platform hands back one
 * string that OnLoginRsp passes to SetMemberInfo, which splits it into a session token and a JSON
 * profile. OnLoginRsp then completes any callback left by LoginSDKAccount and installs the
 * matching GameAccount. GetGameAccount, GetUIN and LoginGameAccount each give different results
 * depending on the Facebook flag. The switch-account prompt and ShowSDKLogin drive the LoginUI
 * states, and OnLogout replaces the current account with a logged-out one.
 */
using System;
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core.Helper;

namespace Assets.Core.PAL
{
    public class NGameSDK : SDKInterface
    {
        protected SDKInitCallBack _initCallBack;
        protected SDKLoginBack _loginCallBack;
        /// <summary>
        /// Public flag, set by OnLoginRsp and cleared by OnLogout; GetGameAccount and
        /// LoginSDKAccount branch on it.
        /// </summary>
        public bool LoginStatus = false;
        /// <summary>
        /// Only records that Init has run; Init reports success whether or not the flag was already
        /// set.
        /// </summary>
        protected bool _bAlreadyInited = false;
        
        private string _uid;		
        private string _email;
        private string _userName;
        private string _session ;

        private string _expires;

        public NGameSDK()
        {
        }
        
        public string GetSDKName()
        {
            return "NGame";
        }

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
            callback(true, System.String.Empty);
        }

        /// <summary>
        /// On the Facebook path, only nType is set and the name fields are left untouched.
        /// Otherwise the profile name fills both AccountName and DisplayName. When not logged in,
        /// nType becomes -1.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                if (LoginSub_AccountLogin.isCurrentFB)
                {
                    account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_DRAVEVAN;
                }
                else
                {
                    account.DisplayName = _userName;
                    account.AccountName = _userName;
                    account.Temp = false;
                    account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_NGame;
                    Debug.Log("NGameSDK accName" + account.AccountName + " usrName " + _userName);
                    account.RememberPW = true;
                }
            }
            else
            {
                account.nType = -1;
            }
        }

        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("NGame SetUIState" + state.ToString());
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
        /// Off the Facebook path this returns the profile id that SetMemberInfo parsed; on the
        /// Facebook path it returns the device identifier instead.
        /// </summary>
        public string GetUIN()
        {
            if (!LoginSub_AccountLogin.isCurrentFB)
                return _uid;
            else
                return DRAVEVANHelper.deviceUniqueIdentifier;
        }

        /// <summary>
        /// Expects "session|json". For example, "abc|{"id":"7","name":"Ann"}" sets _session to abc,
        /// _uid to 7 and _userName to Ann. A string without '|' makes spliter[1] throw
        /// IndexOutOfRangeException.
        /// </summary>
        private void SetMemberInfo(string infoStr)
        {
			Debug.Log("SetMemberInfo <enter> " + infoStr);
            string[] spliter = infoStr.Split('|');
            _session = spliter[0];
            string fbMemberInfo = spliter[1];
			// Profiles of 10 characters or fewer, such as "{}", are not parsed, so _uid and
			// _userName keep their previous values. Email is read only when the field is present.
			if(fbMemberInfo.Length>10)
			{
				JSONObject FBMemberJson = new JSONObject(fbMemberInfo);
				_uid = FBMemberJson.GetField("id").str;
				_userName = FBMemberJson.GetField("name").str;
				if (FBMemberJson.HasField("email"))
					_email = FBMemberJson.GetField("email").str;
			}
			Debug.Log("SetMemberInfo infoStr " + infoStr + " uid " + _uid + " session " + _session + " usrName " + _userName);
        }
        
        /// <summary>
        /// SetMemberInfo runs before the status flag and the callback, so the callback already sees
        /// the new session and name.
        /// </summary>
        public void OnLoginRsp(string loginRsp)
        {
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
            if (GameOnlineManager.Instance != null)
            {
                // The lookup uses the user name because the non-Facebook branch of GetGameAccount
                // stores it as AccountName. Unlike the other adapters, no logout notice is sent
                // here.
                GameAccount account = GameOnlineManager.Instance.AccountManager.GetAccountByName(_userName);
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
        /// If already logged in, the callback fires at once and is dropped. Otherwise it is only
        /// stored and waits for OnLoginRsp; no login UI is opened from here.
        /// </summary>
        public void LoginSDKAccount(SDKLoginBack loginCallBack)
        {
            _loginCallBack = loginCallBack;
            if (LoginStatus)
            {
                if (_loginCallBack != null)
                {
                    _loginCallBack(true, string.Empty);
                }
                _loginCallBack = null;
            }
        }

        /// <summary>
        /// Off the Facebook path, the ticket is the session token from SetMemberInfo; on the
        /// Facebook path, the account runs its own LoginAccount.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = "1";
            if (!LoginSub_AccountLogin.isCurrentFB)
            {
                account.Ticket = _session;
            }
            else
            {
                account.LoginAccount();
            }
        }

        /// <summary>
        /// Offers a YES/NO box labelled switch-account and cancel; OnSwitchAcc handles the answer.
        /// </summary>
        private void ShowSwitchAccount()
        {
            UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
            UIMsgBox.ButtonType buttons = UIMsgBox.ButtonType.YESNO;
            UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), buttons, OnSwitchAcc, null, Localization.GetString("preload_switchacc"), Localization.GetString("cancle"), string.Empty);					
        }

        /// <summary>
        /// NO returns to the main Login panel; any other answer opens the account-login panel if
        /// LoginUI exists and otherwise only logs.
        /// </summary>
        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            if (result.ResultID == UIMsgBox.ResultID.NO)
            {
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else
            {
                if(LoginUI.Instance != null)
				{
					Debug.Log("LoginUI.Instance not null");
                	LoginUI.Instance.SetUIState(LoginUI.LoginUIState.AccountLogin);
				}
				else
				{
					Debug.Log("LoginUI.Instance null");
				}
            }   
        }

        /// <summary>
        /// Starts the native NGame login, then resets the screen to the Login state while the
        /// result arrives later through OnLoginRsp.
        /// </summary>
        public void ShowSDKLogin()
        {
            NGameInterface.U3DNGameLogin();
            LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
        }

        public void Logout()
        {
            
        }

        /// <summary>
        /// With LoginStatus already false, GetGameAccount sets only nType -1 on the new account.
        /// The New flag is copied from the current account so it survives the swap.
        /// </summary>
        public void OnLogout()
        {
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
