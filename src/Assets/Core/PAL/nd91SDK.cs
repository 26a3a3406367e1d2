/*
 * Connects the 91 platform to the game's SDKInterface. Nd91SDK keeps the login state and guest
 * flag and turns platform callbacks into game account changes, while every native call goes
 * through an ND91Function implementation. Init starts the native SDK, which reports back through
 * OnSDKInit and, when an update check is requested, through OnSDKCheckUpdate; both settle the
 * stored init callback. OnLoginRsp maps the platform's login result strings onto LoginStatus and
 * _bGuest, completes the pending login callback and installs the matching GameAccount.
 * ND91FunAndroid reaches the Java side through Unity's JNI bridge, and ND91FuniOS has the same
 * methods with empty bodies.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    public class Nd91SDK : SDKInterface
    {
        protected SDKInitCallBack _initCallBack;
        protected SDKLoginBack _loginCallBack;
        /// <summary>
        /// Set by the constructor, so it points at the most recently constructed instance.
        /// </summary>
        public static Nd91SDK Instance;
        /// <summary>
        /// When set, a successful init runs an update check first and clears the flag, so the check
        /// happens once; the init result then comes from OnSDKCheckUpdate.
        /// </summary>
        public bool _bNeedCheckUpdate = false;
        public bool LoginStatus = false;

        /// <summary>
        /// Login-state strings compared with the value passed to OnLeavePlatform; only the
        /// not-logged-in value is checked in this class.
        /// </summary>
        public static string ND_LOGIN_STATE_NOT_LOGIN = "0";
        public static string ND_LOGIN_STATE_GUEST_LOGIN = "1";		
        public static string ND_LOGIN_STATE_NORMAL_LOGIN = "2";
        protected bool _bAlreadyInited = false;

        /// <summary>
        /// Starts true and is rewritten by every OnLoginRsp; a guest login leaves it true, while
        /// every other result sets it false.
        /// </summary>
        protected bool _bGuest = true;
        public bool Guest
        {
            get { return _bGuest; }
            set { _bGuest = value; }
        }

        protected ND91Function _nd91function;

        public Nd91SDK()
        {
            // The Android bridge is always chosen here, whatever platform the game runs on.
            _nd91function = new ND91FunAndroid();
            Instance = this;
        }

        public string GetSDKName()
        {
            return "nd91";
        }

        /// <summary>
        /// The first call starts the native SDK, and the result arrives later through OnSDKInit.
        /// Any later call skips native init and goes straight to OnSDKInit("ok"), so the callback
        /// still fires.
        /// </summary>
        public void Init(SDKInitCallBack initcallback)
        {
            _initCallBack = initcallback;	
            if (!_bAlreadyInited)
            {		
                _nd91function.InitSDK(false);
                _bAlreadyInited = true;
            }
            else
            {
                OnSDKInit("ok");
            }
        }

        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
        }

        /// <summary>
        /// A guest gets an empty, temporary, new account with nType -1, the same type as when not
        /// logged in. A registered user is named by nickname, or by UIN when the nickname is null
        /// or empty.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                if (Guest)
                {
                    account.AccountName = string.Empty;
                    account.Temp = true;
                    account.New = true;
                    account.nType = -1;
                }
                else
                {				
                    StringInfo info = new StringInfo();
                    _nd91function.U3dNdGetNickname(ref info);
                    if (info.stringValue == string.Empty || info.stringValue == null)
                    {
                        _nd91function.U3dNdGetUin(ref info);
                    }
                    account.AccountName = info.stringValue;
                    account.Temp = false;
                    account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_91;
                    Debug.Log("ND91SDK " + account.AccountName);
                    account.RememberPW = true;
                }
            }
            else
            {
                account.nType = -1;
            }
        }

        /// <summary>
        /// Hides all five login panels before showing the one for the requested state. AccountList
        /// shows no panel itself and hands over to ShowSwitchAccount.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("nd91 SetUIState" + state.ToString());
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
        /// Returns whatever the native GetUIN call gives, with no check of LoginStatus.
        /// </summary>
        public string GetUIN()
        {
            StringInfo info = new StringInfo();			
            _nd91function.U3dNdGetUin(ref info);
            return info.stringValue;
        }
        
        /// <summary>
        /// Any string other than "ok" counts as failure: the init callback receives the localized
        /// retry message and is cleared.
        /// </summary>
        public void OnSDKInit(string strInitState)
        {
            if (strInitState == "ok")
            {
                if (_bNeedCheckUpdate)
                {
                    _nd91function.CheckUpdate();
                    _bNeedCheckUpdate = false;
                }
                else
                {
                    if(_initCallBack != null)
                        _initCallBack(true, string.Empty);
                }
            }
            else
            {
                _initCallBack(false, Localization.GetString("preload_retry"));
                _initCallBack = null;
            }
        }	

        /// <summary>
        /// The result string becomes the two flags: "guestOK"/"guestLogin" give a logged-in guest,
        /// "userOK"/"guestReg" give a logged-in user, and anything else, such as "guestUnLogin",
        /// gives logged out and not a guest.
        /// </summary>
        public void OnLoginRsp(string loginRsp)
        {
            Debug.Log("ND91SDK OnLoginRsp:" + loginRsp);
			
            if (loginRsp == "guestOK" || loginRsp == "guestLogin")
            {
                _bGuest = true;				
                LoginStatus = true;
            }
            else if (loginRsp == "userOK" || loginRsp == "guestReg" )
            {
                _bGuest = false;
                LoginStatus = true;
            }
            else if (loginRsp == "guestUnLogin")
            {
                _bGuest = false;
                LoginStatus = false;
            }
            else
            {//not login
                _bGuest = false;
                LoginStatus = false;
            }
			
            // Only a registered, non-guest login clears RechargeShopItem.bNeedRegist.
            if (LoginStatus && !_bGuest)
            {
                RechargeShopItem.bNeedRegist = false;
            }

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
            // The name for the lookup is built the same way as in GetGameAccount (nickname, then
            // UIN), so it matches the AccountName a logged-in user was stored under.
            if (GameOnlineManager.Instance != null)
            {
                var sName = string.Empty;
                StringInfo info = new StringInfo();
                _nd91function.U3dNdGetNickname(ref info);
                if (info.stringValue == string.Empty || info.stringValue == null)
                {
                    _nd91function.U3dNdGetUin(ref info);
                }
                sName = info.stringValue;
                GameAccount account = GameOnlineManager.Instance.AccountManager.GetAccountByName(sName);
                if(account == null)
                {
                    account = new GameAccount();
                }
                GetGameAccount(ref account);

                GameOnlineManager.Instance.AccountManager.CurrentAccount = account;

                // A login change while in game or in role creation shows the logout box keyed by
                // nd91sdk_loginstatuschange.
                if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                {
                    GameOnlineManager.Instance.LogoutMsgBox("nd91sdk_loginstatuschange", true);
                }
            }
            // Cleared on every response, so each LoginSDKAccount call gets at most one answer.
            _loginCallBack = null;
        }
        
        /// <summary>
        /// The state string is parsed as an integer and cast to NdCommplatform; a non-numeric
        /// string makes int.Parse throw FormatException. A forced update fails init, while the five
        /// listed non-blocking states report success. Any other value invokes no callback.
        /// </summary>
        public void OnSDKCheckUpdate(string strState)
        {
            NdCommplatform state = (NdCommplatform)(int.Parse(strState));
            switch (state)
            {
                case NdCommplatform.UPDATESTATUS_FORCES_LOADING:
                    _initCallBack(false, Localization.GetString("preload_retry"));
                    _initCallBack = null;
                    break;
                case NdCommplatform.UPDATESTATUS_NONE:
                case NdCommplatform.UPDATESTATUS_UNMOUNTED_SDCARD:
                case NdCommplatform.UPDATESTATUS_CANCEL_UPDATE:
                case NdCommplatform.UPDATESTATUS_CHECK_FAILURE:
                case NdCommplatform.UPDATESTATUS_RECOMMEND_LOADING:	
                    if(_initCallBack != null)
                        _initCallBack(true, string.Empty);
                    break;
            }
        }
        //=====================login===============

        private void ShowSwitchAccount()
        {
            UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
            UIMsgBox.ButtonType buttons = UIMsgBox.ButtonType.YESNO;
            // Guests are sent to registration, and logged-out users to the native login. Only a
            // logged-in registered user sees the box offering to switch account or log out.
            if(_bGuest)
            {   				
                _nd91function.CustomRegist();
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else if (!LoginStatus)
            {
                _nd91function.Login();
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else
            {
                UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account"), buttons, OnSwitchAcc, null, Localization.GetString("preload_switchacc"), Localization.GetString("preload_logout"), string.Empty);	
            }
        }

        /// <summary>
        /// YES opens the native account list; the other answer logs out and starts a fresh login.
        /// Either way the screen returns to the Login state.
        /// </summary>
        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            if (result.ResultID == UIMsgBox.ResultID.YES)
            {
                _nd91function.EnterAccountList();
            }
            else
            {
                _nd91function.Logout();
                _nd91function.Login();
            }
            LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);            
        }

        /// <summary>
        /// If already logged in, the callback fires at once and is dropped; otherwise the native
        /// login starts and the callback waits for OnLoginRsp.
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
            else
            {
                _nd91function.Login();
            }
        }

        /// <summary>
        /// The ticket is the session string read from the native side at the moment of the call.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = "1";
            StringInfo sessionInfo = new StringInfo();			
            _nd91function.U3dNdGetSession(ref sessionInfo);
            account.Ticket = sessionInfo.stringValue;
        }

        /// <summary>
        /// Called with the login state after the player leaves the platform's screens; only the
        /// not-logged-in state "0" restarts the native login.
        /// </summary>
        public void OnLeavePlatform(string curState)
        {
            Debug.Log("Nd91SDK OnLeavePlatform:" + curState);
            if (ND_LOGIN_STATE_NOT_LOGIN == curState)
            {
                _nd91function.Login();
            }
        }

        public void ShowSDKLogin()
        {
            _nd91function.Login();
        }

        /// <summary>
        /// The native logout runs first, and LoginStatus is cleared before GetGameAccount so the
        /// new account gets nType -1. The New flag is kept from the current account, then the
        /// session-invalid logout box is shown.
        /// </summary>
        public void OnSessionInvalid()
        {
            _nd91function.Logout();
            LoginStatus = false;
            GameAccount account = new GameAccount();
            GetGameAccount(ref account);

            if (GameOnlineManager.Instance != null)
            {
                account.New = GameOnlineManager.Instance.AccountManager.CurrentAccount.New;
                GameOnlineManager.Instance.AccountManager.CurrentAccount = account;
                GameOnlineManager.Instance.LogoutMsgBox("preload_session_invalid", true);
            }
        }
        /// <summary>
        /// Only on resume (bPause false) does it call the native pause screen.
        /// </summary>
        public void OnApplicationPause(bool bPause)
        {
            if (!bPause) 
            {
                _nd91function.ShowPause();
            }
        }

        /// <summary>
        /// Bytes come from Encoding.Default, so the result depends on the runtime's default
        /// encoding.
        /// </summary>
        public byte[] GetTicketBytes(string ticket)
        {
            return System.Text.Encoding.Default.GetBytes(ticket);
        }
    }

    public class ND91FunAndroid : ND91Function
    {
        public ND91FunAndroid()
        {

        }

        /// <summary>
        /// Each call looks up UnityPlayer.currentActivity through JNI and calls its getSDK object;
        /// the debug flag is passed as 1 or 0.
        /// </summary>
        public void InitSDK(bool bDebug)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject joActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");			
            AndroidJavaObject jo = joActivity.Call<AndroidJavaObject>("getSDK");
            jo.Call("initSDK",bDebug?1:0);
			
        }

        public void Login()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject joActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");			
            AndroidJavaObject jo = joActivity.Call<AndroidJavaObject>("getSDK");
            jo.Call("NdLogin");
        }

        public void CheckUpdate()
        {
        }

        public void EnterAccountList()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject joActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");			
            AndroidJavaObject jo = joActivity.Call<AndroidJavaObject>("getSDK");
            jo.Call("NdEnterAccList");
        }

        public void CustomRegist()
        {
        }

        public void Logout()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject joActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jo = joActivity.Call<AndroidJavaObject>("getSDK");
            // Passes 1 to the native NdLogout.
            jo.Call("NdLogout", 1);
        }

        public void ShowPause()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject joActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");			
            AndroidJavaObject jo = joActivity.Call<AndroidJavaObject>("getSDK");
            jo.Call("NdPause");
        }

        /// <summary>
        /// Unlike the calls above, the UIN, nickname and session getters call the activity itself
        /// rather than its getSDK object, and write the result into the passed StringInfo.
        /// </summary>
        public void U3dNdGetUin(ref StringInfo UinInfo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string strUin = jo.Call<string>("GetUIN");
            UinInfo.stringValue = strUin;
            Debug.Log("Nd91SDK GetUin" + strUin);
        }

        public void U3dNdGetNickname(ref StringInfo NickInfo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string strNickName = jo.Call<string>("GetNickname");
            NickInfo.stringValue = strNickName;
        }

        public void U3dNdGetSession(ref StringInfo sessionInfo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string strSession = jo.Call<string>("GetSession");
            sessionInfo.stringValue = strSession;
        }
    }
    //iOS
    public class ND91FuniOS : ND91Function
    {
        public ND91FuniOS()
        {
        }

        public void InitSDK(bool bDebug)
        {
        }

        public void Login()
        {
        }

        public void CheckUpdate()
        {
        }

        public void EnterAccountList()
        {
        }

        public void CustomRegist()
        {
        }

        public void Logout()
        {
        }

        public void ShowPause()
        {
        }

        public void U3dNdGetUin(ref StringInfo UinInfo)
        {
        }

        public void U3dNdGetNickname(ref StringInfo NickInfo)
        {
        }


        public void U3dNdGetSession(ref StringInfo sessionInfo)
        {
        }

    }
}
