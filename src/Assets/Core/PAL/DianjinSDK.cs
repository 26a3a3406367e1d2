/*
 * Connects a provider whose reply uses '@' between each key and value. LoginSDKAccount answers
 * from LoginStatus or opens the login panel. OnLoginRsp parses uid, token and username with the
 * local parser, fires the waiting callback and installs a matching GameAccount. GetGameAccount
 * copies the token into the account's Ticket along with the names. OnLogout replaces the current
 * account with a blank one that keeps only its New flag.
 */
using System;
using UnityEngine;
using Assets.Core.Helper;
using ProtoBuf;
using System.Text;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    public class DianjinSDK : SDKInterface
    {
        // auto init
        protected SDKInitCallBack _initCallBack;
        /// <summary>
        /// Held from LoginSDKAccount until OnLoginRsp fires it, then cleared.
        /// </summary>
        protected SDKLoginBack _loginCallBack;
        
        /// <summary>
        /// Set by OnLoginRsp and cleared by OnLogout; it controls what GetGameAccount writes.
        /// </summary>
        public bool LoginStatus = false;

        protected bool _bAlreadyInited = false;
        
        
        //uid	String(64)	厂商SDK登录时返回的userId
        string _uid;
        string _session;
        string _displayname;
        string _username;

        public DianjinSDK()
        {
            
        }

        public string GetSDKName()
        {
            return "dianjin";
        }

        /// <summary>
        /// Calls back success synchronously on every call.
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
        /// While logged in, this also sets Ticket from the token but leaves nType unchanged, so the
        /// account keeps whatever type it had. Only the logged-out branch sets nType, to -1.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                string accName = _uid;
                string nickName = _displayname;
                string ticket = _session;
                account.DisplayName = nickName;
                account.AccountName = accName;
                account.Ticket = ticket;
                account.Temp = false;
                Debug.Log("DianjinSDK " + 
                    " AccountName:" + account.AccountName);
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;
            }
        }
        /// <summary>
        /// Hides every panel before showing the one for the state. AccountList opens the switch
        /// prompt and then requests the Login state from LoginUI.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            UnityEngine.Debug.Log("downjoy SetUIState" + state.ToString());

            LoginUI.Instance.MainLogin.ShowUI(false);
            LoginUI.Instance.ServerList.ShowUI(false);
            LoginUI.Instance.AccountList.ShowUI(false);
            LoginUI.Instance.AccountLogin.ShowUI(false);
            LoginUI.Instance.LoginState.ShowUI(false);
            switch (state)
            {
                case LoginUI.LoginUIState.Login:
                    {
                        LoginUI.Instance.MainLogin.ShowUI(true);
                    }
                    break;
                case LoginUI.LoginUIState.ServerList:
                    {
                        LoginUI.Instance.ServerList.ShowUI(true);
                    }
                    break;
                case LoginUI.LoginUIState.AccountList:
                    {
                        // 账号切换
                        ShowSwitchAccount();
                        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);                      
                    }
                    break;
                case LoginUI.LoginUIState.AccountLogin:
                    {
                        LoginUI.Instance.AccountLogin.ShowUI(true);
                    }
                    break;
                case LoginUI.LoginUIState.ShowState:
                    {
                        LoginUI.Instance.LoginState.ShowUI(true);
                    }
                    break;
                default:
                    break;
            }
        }


        public string GetUIN()
        {
            return _uid;
        }

        //'@'
        public static string ParseUrlParaByKey(string strParam, string key)
        {
            // Pieces are split on '&', and each key is separated from its value by '@'. For
            // example, "uid@42&token@abc" with key "token" gives "abc". A piece with no '@' or
            // more than one '@' is skipped, a missing key gives null, and a null input throws.
            string ret = null;
            string[] items = strParam.Split('&');
            foreach (string keyval in items)
            {
                string[] pair = keyval.Split('@');
                if (pair.Length == 2 && key == pair[0].Trim())
                {
                    ret = pair[1].Trim();
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// _displayname copies the username and becomes DisplayName in GetGameAccount.
        /// </summary>
        private void SetMemberInfo(string infoStr)
        {
            _uid = ParseUrlParaByKey(infoStr, "uid");  // 记录消息回传的玩家uid
            _session = ParseUrlParaByKey(infoStr, "token");  // 用来验证的token
            _username = ParseUrlParaByKey(infoStr, "username");
            _displayname = _username;
            
            UnityEngine.Debug.Log("SetMemberInfo"
                + " uid " + _uid 
                + " displayname " + _displayname
                );
        }

        /// <summary>
        /// 登录返回
        /// </summary>
        public void OnLoginRsp(string loginRsp)
        {
            // Parsing comes first, because GetGameAccount below reads the fields it sets.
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

            // 同时自动帐号登录
            if (Module<GameOnlineManager>.Instance != null)
            {
                // Reusing a stored account with this uid keeps fields that GetGameAccount does not
                // write, including nType.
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
        /// 注册SDK登录回调
        /// </summary>
        public void LoginSDKAccount(SDKLoginBack loginCallBack)
        {
            // Answers and drops the callback at once when already logged in; otherwise it keeps
            // the callback for OnLoginRsp.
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
                ShowSDKLogin();
            }
        }


        
        /// <summary>
        /// Marks the account as logged in with the parsed token as ticket; no network call here.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = _session;
        }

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
        /// The prompt offers switch-account and logout labels and sends its result to OnSwitchAcc;
        /// when logged out, the login panel opens instead.
        /// </summary>
        private void ShowSwitchAccount()
        {
            // 显示切换帐号界面
            UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
            UIMsgBox.ButtonType buttonType = UIMsgBox.ButtonType.YESNO;
            if (LoginStatus)
                UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), buttonType, OnSwitchAcc, null,
                  Localization.GetString("preload_switchacc"), Localization.GetString("preload_logout"), string.Empty); //注销
            else
                ShowSDKLogin();
        }

        /// <summary>
        /// Only a NO result calls Logout; other results do nothing.
        /// </summary>
        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            if (result.ResultID == UIMsgBox.ResultID.NO)
            {
                Logout();
            }
        }

        public void Logout()
        {
        }

        /// <summary>
        /// Builds the blank account after clearing LoginStatus, so it carries only nType -1 and the
        /// copied New flag. Copying New requires a current account when the manager exists.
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
}
