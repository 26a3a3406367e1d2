using Facebook;
using UnityEngine;
using Assets.Core.Helper;
using Facebook.MiniJSON;

#if UNITY_ANDROID
using UMessage = ForAndroid.UnityMessageHandler;
#elif UNITY_IOS
using UMessage = ForIOS.UnityMessageHandler;
#else
using UMessage = ForAndroid.UnityMessageHandler;
#endif

namespace Assets.Core.PAL.SDK
{
    /// <summary>
    /// ThailandLineSDK 接口的实现类 参考UCSDK
    /// </summary>
    public class ThailandLineSDK : SDKInterface
    {
        protected SDKInitCallBack m_sdkInitCallBack;
        protected SDKLoginBack m_sdkLoginBack;

        public bool LoginStatus = false;
        private bool AlreadyInited = false;

        public ThailandLineSDK()
        {
        }

        public string userID_;
        public string displayName_;
        public string accessToken_;
        public string gameAccessTicket_;
        public void OnLonginRsp(string userID, string displayName, string accessToken, string gameAccessTicket)
        {
            Debug.Log("ThailandLineSDK OnLoginRsp: ");
            userID_ = userID;
            displayName_ = displayName;
            accessToken_ = accessToken;
            gameAccessTicket_ = gameAccessTicket;

            LoginStatus = true;
            if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null)
            {
                string accName = userID_;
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
                if(StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                {
                    Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.NotifyLoginOut("sdk_loginstatuschange", true);
                }
                
            }

            LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            if (m_sdkLoginBack != null)
            {
                m_sdkLoginBack(true, string.Empty);
                m_sdkLoginBack = null;
            }
        }

        public void Init(SDKInitCallBack sdkInitCallBack)
        {
            {
                if (!this.AlreadyInited)
                {
                    this.m_sdkInitCallBack = sdkInitCallBack;
                    this.m_sdkInitCallBack(true, string.Empty);
                }
            }
        }

        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
            callback.Invoke(true, string.Empty);
        }

        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("ThailandLineSDK SetUIState=" + state.ToString());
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
                default:
                    break;
            }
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
                UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_iflogout"), btntype, OnSwitchAcc, null, Localization.GetString("no"), Localization.GetString("yes"), string.Empty);
            }
        }

        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            Debug.Log("-->ReLoginSdk");
            if (result.ResultID == UIMsgBox.ResultID.NO)
            {
                //重新登入
                ShowSDKLogin();
            }
            else
            {
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
        }

        /**
         * SDK名称string
         * 
         * 【接口】string GetSDKName()
         */
        public string GetSDKName()
        {
            return "Thailand";
        }

        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                account.AccountName = this.userID_;
                account.DisplayName = this.displayName_;
                account.Temp = false;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_LINE;
                account.RememberPW = true;
                Debug.Log("ThailandLineSDK " + account.AccountName);
                return;
            }
            account.nType = -1;
        }

        public string GetUIN()
        {
            return userID_;
        }

        public void LoginGameAccount(ref GameAccount account)
        {
            {
                account.State = GameAccount.NetState.Done;
                account.LastResult = GameAccount.NetResult.Success;
                account.Ticket = "1";
                account.Ticket = this.gameAccessTicket_;
            }
        }
        public void ShowSDKLogin()
        {
            ThailandLineInterface.apiLogin();
        }

        public void LoginSDKAccount(SDKLoginBack loginCallBack)
        {
            m_sdkLoginBack = loginCallBack;
            if (LoginStatus)
            {
                if (m_sdkLoginBack != null)
                {
                    m_sdkLoginBack(true, string.Empty);
                }
                m_sdkLoginBack = null;
            }
        }


    }
}
