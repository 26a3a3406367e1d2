using UnityEngine;

#if UNITY_ANDROID
using UMessage = ForAndroid.UnityMessageHandler;
#elif UNITY_IOS
using UMessage = ForIOS.UnityMessageHandler;
#else
using UMessage = ForAndroid.UnityMessageHandler;
#endif

namespace Assets.Core.PAL
{
    /// <summary>
    /// UCSDK 接口的实现类
    /// </summary>
    public class UCSDK : SDKInterface
    {
        public string CurUDID;//渠道UDID

        protected SDKInitCallBack _initCallBack;
        protected SDKLoginBack _loginCallBack;

        public bool LoginStatus = false;
        protected bool _bAlreadyInited = false;

        protected UCFunction _c1wanfunction;

        private string _uid;
        private string _token;

        public UCSDK()
        {
            _c1wanfunction = new UCFunAndroid(); 
        }

        /**
         * SDK名称string
         * 
         * 【接口】string GetSDKName()
         */
        public string GetSDKName()
        {
            return "uc";
        }

        public void Init(SDKInitCallBack initcallback)
        {
            Debug.Log("UCSDK Init");
            _initCallBack = initcallback;
            if (!this._bAlreadyInited)
            {
                _c1wanfunction.InitSDK();
                this._bAlreadyInited = true;
            }
            else
            {
                this.OnSDKInit(0);
            }
        }

        public void OnSDKInit(int initState)
        {
            /* 《SDK 使用流程简述》文档，初始化成功后游戏可根据实际玩家情况显示登录界面或进行自动登录等操作*/
            Debug.Log("UCSDK OnSDKInit strInitState " + initState);
            if (initState == 0)
            {
                //初始化成功
                if (this._initCallBack != null)
                {
                    Debug.Log("UCSDK OnSDKInit success ");
                    this._initCallBack.Invoke(true, string.Empty);
                }
            }
            else
            {
                if (this._initCallBack != null)
                {
                    Debug.Log("UCSDK OnSDKInit fail  ");
                    this._initCallBack.Invoke(false, Localization.GetString("preload_retry"));
                    this._initCallBack = null;
                }
            }
        }

        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
        }

        public void  GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                account.AccountName = this._uid;
                account.Temp = false;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_UC;
                Debug.Log("UCSDK " + account.AccountName);
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;
            }
        }

        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("uc SetUIState" + state.ToString());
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

        public void OnLoginRsp(string uid, string token)
        {
            this._uid = uid;
            this._token = token;

            this.LoginStatus = true;
           
            if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null)
            {
                string accName = _uid;
                GameAccount acc = Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.GetAccountByName(accName);
                if (acc == null)
                {
                    //创建帐号
                    acc = new GameAccount();
                }
                GetGameAccount(ref acc);

                GameServer recentServer = new GameServer();
                recentServer.IP = string.Empty;
                if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null)
                {
                    recentServer = Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.ServerManager.CurrentServer;
                }
                
                Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount = acc;

                if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null &&
                    recentServer.IP != string.Empty)
                {
                    Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount.RecentServer = recentServer.ID;
                    Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.ServerManager.CurrentServer = recentServer;
                }
                if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                {
                    Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.LogoutMsgBox("sdk_loginstatuschange", true);
                }
            }

            LoginUI.Instance.MainLogin.OnStartClick();

            _loginCallBack = null;
        }

        /// <summary>
        /// 登陆接口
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
        }

        /// <summary>
        /// 登陆游戏账户
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            {
                account.State = GameAccount.NetState.Done;
                account.LastResult = GameAccount.NetResult.Success;

                account.Ticket = "1";
                account.Ticket = this._token;
            }
        }


        public void OnLeaveUserCenter()
        {
        }

        public void ShowSDKLogin()
        {
            _c1wanfunction.Login();
        }

        private void ShowSwitchAccount()
        {
            UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
            UIMsgBox.ButtonType btntype = UIMsgBox.ButtonType.YESNO;
            if (!LoginStatus)
            {
                ShowSDKLogin();
            }
            else
            {
                string CancelText = string.Empty;
                UIMsgCenter.Instance.MessageBox.Show(
                    Localization.GetString("preload_account_default"), btntype, OnSwitchAcc, null, Localization.GetString("preload_switchacc"), CancelText, string.Empty);
            }
        }

        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            if (result.ResultID == UIMsgBox.ResultID.NO)
            {
                _c1wanfunction.Logout();
            }
            else
            {
                ShowSDKLogin();
            }
        }
        public void Logout()
        {
            _c1wanfunction.Logout();
        }
        public void OnLogout()
        {
            LoginStatus = false;
            if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null)
            {
                Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount.nType = -1;
                Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.LogoutMsgBox("sdk_loginstatuschange", true);

            }
        }
    }

    internal class UCFunAndroid : UCFunction
    {
        public UCFunAndroid() { }
        public void InitSDK()
        {
        }

        public void Login()
        {
        }

        public void Logout()
        {
        }

        public string GetSid()
        {
            return null;
        }
    }

    internal class UCFuniOS : UCFunction
    {
        public UCFuniOS() { }
        public void InitSDK()
        {
            Debug.Log("MelveRoFuniOS InitSDK");
        }

        public void Login()
        {
            Debug.Log("MelveRoFuniOS Login");
        }

        public void Logout()
        {
            Debug.Log("MelveRoFuniOS Logout");
        }

        public string GetSid()
        {
            return null;
        }
    }
}
