/*
 * Handles a third provider, whose login reply is parsed into a DJJMemberInfo holding ten named
 * fields. DJJSDK keeps one such object, replaced on every login reply. Its account name is the
 * userName, or the memberId when userName is null or empty, and its ticket is the token. A login
 * reply that arrives during InGameState or CreateRoleState also raises the manager's logout
 * message box. OnLogout installs a blank account and always notifies the manager.
 */
using UnityEngine;
using Assets.Core.Helper;
using ProtoBuf;
using System.Text;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    /// <summary>
    /// Built from one login reply string, with one keyed lookup per field through the helper.
    /// </summary>
    public class DJJMemberInfo
    {
        //以下两个参数有一个不为空即可，不能两个同时为空。  
        public string userName;  // 长度为1到20  
        public string nickName; // 长度为1到20  
        public string phoneNumber;
        public string token; // 用token来验证uid的合法性  
        public string memberId; // 记录消息回传的玩家uid  
        public string msg; // 厂商错误提示，可能为空  
        public string avatarUrl; // 头像的URL  
        public string level; // 玩家的等级，为0-4的整数（参考：http://developer.downjoy.com/fourthRelease.html）  
        public string gender; // M:男，F:女  
        public string isBandNum;// 是否绑定手机账户 

        public DJJMemberInfo(string infoStr)
        {
            userName = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "userName");
            nickName = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "nickName");
            phoneNumber = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "phoneNumber");
            token = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "token");
            memberId = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "memberId");
            msg = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "msg");
            avatarUrl = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "avatarUrl");
            level = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "level");
            gender = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "gender");
            isBandNum = DRAVEVANHelper.ParseUrlParaByKey(infoStr, "isBandNum");
        }
        
        /// <summary>
        /// Joins every field as "name: value" pairs in declaration order, token included.
        /// </summary>
        public string ToString()
        {
            return "userName: " + userName
                 + " nickName: " + nickName
                 + " phoneNumber: " + phoneNumber
                 + " token: " + token
                 + " memberId: " + memberId
                 + " msg: " + msg
                 + " avatarUrl: " + avatarUrl
                 + " level: " + level
                 + " gender: " + gender
                 + " isBandNum: " + isBandNum
                 ;
        }

    }

	public class DJJSDK : SDKInterface
	{
		/// <summary>
		/// Null until SetMemberInfo runs. GetUIN and LoginGameAccount read it, as does
		/// GetGameAccount while logged in, so they would throw before then.
		/// </summary>
		DJJMemberInfo _info;
		// auto init
		protected SDKInitCallBack _initCallBack;
		/// <summary>
		/// Stored by LoginSDKAccount and fired once by OnLoginRsp, which then clears it.
		/// </summary>
		protected SDKLoginBack _loginCallBack;
		
		/// <summary>
		/// Set by OnLoginRsp and cleared by OnLogout; GetGameAccount only reads _info while it is
		/// true.
		/// </summary>
		public bool LoginStatus = false;

		protected bool _bAlreadyInited = false;
		
		
		
		public DJJSDK()
		{
			
		}

        public string GetSDKName()
        {
            return "DJJ";
        }

        /// <summary>
        /// Reports success synchronously on every call; a null callback throws.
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
        /// The account name prefers userName and falls back to memberId when userName is null or
        /// empty; for example, an empty userName with memberId 77 gives account name 77.
        /// DisplayName is not set here.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                string accName = _info.userName;

                if (string.IsNullOrEmpty(accName))
                {
                    accName = _info.memberId;
                }
                account.AccountName = accName;
                account.Temp = false;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_DJJ;
                Debug.Log("DJJSDK " + account.AccountName);
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;
            }
          
        }
        /// <summary>
        /// Hides every panel before showing the one for the state. AccountList opens the logout
        /// prompt and then requests the Login state from LoginUI.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            UnityEngine.Debug.Log("djj SetUIState" + state.ToString());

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
            return _info.memberId;
        }

		/// <summary>
		/// Public, so a reply can also be applied outside OnLoginRsp; each call replaces the whole
		/// member info object.
		/// </summary>
		public void SetMemberInfo(string infoStr)
		{
            _info = new DJJMemberInfo(infoStr);
            UnityEngine.Debug.Log("SetMemberInfo memberId " + _info.memberId);
		}

        /// <summary>
        /// 登录返回
        /// </summary>
        public void OnLoginRsp(string loginRsp)
        {
            // Must precede GetGameAccount, which reads _info.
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
                // Uses the same name rule as GetGameAccount, so the lookup key matches the name
                // the account is given.
                string accName = _info.userName;

                if (string.IsNullOrEmpty(accName))
                {
                    accName = _info.memberId;
                }
                GameAccount account = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(accName);
                if (account == null)
                {
                    account = new GameAccount();
                }
                GetGameAccount(ref account);
                Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;

                 // This runs after the current account has already been replaced, so the message
                 // box comes up with the new account installed.
                 if (StateManager.Instance.ContainState("InGameState") || StateManager.Instance.ContainState("CreateRoleState"))
                 {
                     Module<GameOnlineManager>.Instance.LogoutMsgBox("sdk_loginstatuschange", true);
                 }
            }
            _loginCallBack = null;
        }
           
        /// <summary>
        /// 注册SDK登录回调
        /// </summary>
		public void LoginSDKAccount(SDKLoginBack loginCallBack)
		{
                // Answers at once and drops the callback when already logged in; otherwise it
                // keeps the callback for OnLoginRsp.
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
        /// Reads _info, so it needs a prior login reply; the ticket is the parsed token, and there
        /// is no network step.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = _info.token;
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
        /// When logged in, the prompt result goes to OnSwitchAcc; when logged out, the login panel
        /// opens.
        /// </summary>
        private void ShowSwitchAccount()
        {
            // 显示切换帐号界面
            UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
            UIMsgBox.ButtonType buttonType = UIMsgBox.ButtonType.YESNO;
            if (LoginStatus)
                UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_iflogout"), buttonType, OnSwitchAcc, null,
                  Localization.GetString("preload_logout"), string.Empty, string.Empty); //注销,yes only
            else
                ShowSDKLogin();
        }

        /// <summary>
        /// Only a NO result calls Logout; other results are ignored.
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
        /// Replaces the current account with a blank one that keeps only the New flag, then
        /// notifies the manager whatever state is active. A current account must exist when the
        /// manager does.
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

                Module<GameOnlineManager>.Instance.NotifyLoginOut("dksdk_logout", true);

            }
        }
    }
}
