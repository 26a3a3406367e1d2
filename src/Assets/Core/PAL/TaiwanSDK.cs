using System;
using System.IO;
using System.Net;
using Facebook;
using UnityEngine;
using System.Collections.Generic;
using Assets.Core.Helper;
using Facebook.MiniJSON;

#if UNITY_ANDROID
using UMessage = ForAndroid.UnityMessageHandler;
#elif UNITY_IOS
using UMessage = ForIOS.UnityMessageHandler;
#else
using UMessage = ForAndroid.UnityMessageHandler;
#endif

namespace Assets.Core.PAL
{
    public class TaiwanSDK : SDKInterface
    {
        private SDKInitCallBack _initCallBack;
        protected SDKLoginBack _loginCallBack;
        public bool LoginStatus = false;

        private bool isFBInit;
        protected bool _bAlreadyInited = false;

        private bool isCurrentFBLogin;

        private string _uid;
        private string _accname;
        private string _ticket;
        private string _baobaoID;
        private string _fbBaobaoID;
        private string _displayName;

        private GameAccount currentGameAccount;
        /**
         * SDK名称string
         * 
         * 【接口】string GetSDKName()
         */
        public string GetSDKName()
        {
            return "taiwan";
        }

        public void Init(SDKInitCallBack initcallback)
        {
            _initCallBack = initcallback;
            if (!this._bAlreadyInited)
            {
                this._bAlreadyInited = true;
                Debug.LogWarning("FB init1");
            }
            _initCallBack(true, string.Empty);
            Debug.LogWarning("FB init2");
        }

        /**
         * 保存包包id
         */
        public void setBaobaoID(string baobaoID)
        {
            this._baobaoID = baobaoID;
        }

        public string getBaobaoID()
        {
            return this._baobaoID;
        }

        /**
         * 保存fb包包id
         */
        public void setFBBaobaoID(string fbBaobao)
        {
            this._fbBaobaoID = fbBaobao;
        }

        public string getFBBaobaoID()
        {
            return this._fbBaobaoID;
        }

        public string getUserID()
        {
            return _uid;
        }

        //FaceBook Private

        private void OnInitComplete()
        {
            this.isFBInit = true;
            Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
            Debug.Log("Facebook start logining!");
            FB.Login("email", OnFBLogin);
        }

        private void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                // Pause the game - we will need to hide
                Time.timeScale = 0;
            }
            else
            {
                // Resume the game - we're getting focus again
                Time.timeScale = 1;
            }

            Debug.Log("Is game showing? " + isGameShown);
        }

        public void LoginFacebook()
        {
            UIMsgCenter.ShowModuleState(2, 0);
            isCurrentFBLogin = true;
            if(FB.IsLoggedIn)
            {
                FB.Logout();
            }
            FB.Init(OnInitComplete, OnHideUnity, null);
        }
        /// <summary>
        /// 登录FB后，调用API获取数据
        /// </summary>
        /// <param name="result"></param>
        public void OnFBLogin(FBResult result)
        {
            if (result.Error != null)
            {
                Debug.Log("Error Response:\n" + result.Error);
                UIMsgCenter.HideModuleState();
            }
            else if (!FB.IsLoggedIn)
            {
                Debug.Log("Login cancelled by Player");
                UIMsgCenter.HideModuleState();
            }

            Debug.Log("OnFBLogin1:" + result.Text);

            if (FB.IsLoggedIn)
            {
                Debug.Log("FaLogin");
                Debug.Log("Facebook Acc Name: " + FB.UserId);
                Debug.Log("Facebook Result: " + result.Text);
                //将要传入参数
                Dictionary<string, string> parameters = new Dictionary<string, string>();

                FB.API(FB.UserId + "?fields=name,email", HttpMethod.GET, LogCallback, parameters);
            }
            else
            {
                UIMsgCenter.Warning(Localization.GetString("login_error" + 9));
                Debug.LogError("Facebook Login Error!");
                UIMsgCenter.HideModuleState();
            }
        }
        /// <summary>
        /// 接收Facebook传回参数
        /// </summary>
        /// <param name="response"></param>
        private void LogCallback(FBResult response)
        {
            string response_text = response.Text;
            Debug.Log("FB LogCallback1:" + response.Text);

            Dictionary<string, object> graph_info = Json.Deserialize(response_text) as Dictionary<string, object>;
            if (graph_info == null || !graph_info.ContainsKey("email"))
            {
                UIMsgCenter.Warning(Localization.GetString("login_error" + 9));
                UIMsgCenter.HideModuleState();
                return;
            }

            string name = graph_info["name"].ToString();
            string email = graph_info["email"].ToString();
            string id = graph_info["id"].ToString();

            this._uid = id;
            this._ticket = name;
            this._accname = email;

            Debug.Log("FB LogCallback2:uid:" + _uid + ",_ticket:" + _ticket + ",_accname:" + _accname);

            FBRequestBaobao(id, name, email);
        }

        /// <summary>
        /// 登陆后的请求包包信息
        /// </summary>
        public void FBRequestBaobao(string fbID, string fbName, string fbEmail)
        {
            string key1 = "YOUR_KEY1";
            string facid = "fb_sdk_tmhx";
            string logincode = ((DateTime.Now).ToFileTimeUtc()).ToString();
            string managedurl = "jaguar_tmhx";

            string hash = DRAVEVANHelper.Md5Sum(key1 + facid + logincode + managedurl);

            Dictionary<string, string> TmDict = new Dictionary<string, string>();

            TmDict.Add("key1", key1);
            TmDict.Add("id", fbID);
            TmDict.Add("name", fbName);
            TmDict.Add("email", fbEmail);
            TmDict.Add("facid", facid);
            TmDict.Add("logincode", logincode);
            TmDict.Add("hash", hash);
            TmDict.Add("server",  "1");

            string url = DRAVEVANHelper.DataToUrl("http://platform.example/fb_sdk.ashx", TmDict);

            Debug.Log("FBRequestBaobao Logining: " + fbID);

            HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(new Uri(url));
            httpReq.BeginGetResponse(new AsyncCallback(CallbackFromBaobao), httpReq);
        }


        public void CallbackFromBaobao(IAsyncResult asynchronousResult)
        {
            HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
            HttpWebResponse httpWebResponse;
            try
            {
                httpWebResponse = ((HttpWebResponse)webRequest.EndGetResponse(asynchronousResult));
            }
            catch (WebException)
            {
                UIMsgCenter.Warning(Localization.GetString("login_error" + 9));
                UIMsgCenter.HideModuleState();
                return;
            }

            string Txt;
            using (var streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
            {
                Txt = streamReader.ReadToEnd();
                Debug.Log("CallbackFromBaobao reusult: " + Txt);
            }
            JSONObject jsObj = new JSONObject(Txt.Replace(" ", string.Empty));
            int backIsOK = int.Parse(jsObj.GetField("code").str);

            bool isLogin = backIsOK == 0 ? true : false;
            if (isLogin)
            {
                LoginStatus = true;
                Debug.Log("FBCallbackFromBaobao Success!");
                string baobaoId = jsObj.GetField("id").str;
                string fbBaobaoID = "[FB]-" + baobaoId.Substring(4, (baobaoId.Length - 4));
                this.setBaobaoID(baobaoId);
                this.setFBBaobaoID(fbBaobaoID);
                Debug.Log("FB-Baoao-ID:" + fbBaobaoID + ",Baobao-ID:" + baobaoId);

                GameAccount acc = Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.GetAccountByName(this._accname);
                if (acc == null)
                {
                    acc = new GameAccount();
                }
                acc.BindToTemp = true;
                GetGameAccount(ref acc);
                Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount = acc;

                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else
            {
                UIMsgCenter.Warning(Localization.GetString("login_error" + 9));
            }
            UIMsgCenter.HideModuleState();
        }

        /// <summary>
        /// C#查找包包ID的请求
        /// </summary>
        public void GetBaobao_Request(string userID)
        {
            Dictionary<string, string> TmDict = new Dictionary<string, string>();
            TmDict.Add("u_id", userID);

            string url = DRAVEVANHelper.DataToUrl("http://platform.example/sid.ashx", TmDict);

            Debug.Log("GetBaobao Request Logining: " + url);

            HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(new Uri(url));
            httpReq.BeginGetResponse(new AsyncCallback(GetBaobaoCallback), httpReq);
        }

        /// <summary>
        /// 接收拿包包ID的数据
        /// </summary>
        public void GetBaobaoCallback(IAsyncResult asynchronousResult)
        {
            HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
            HttpWebResponse httpWebResponse = ((HttpWebResponse)webRequest.EndGetResponse(asynchronousResult));

            string Txt;
            using (var streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
            {
                Txt = streamReader.ReadToEnd();
                Debug.Log("GetBaobaoCallback reusult: " + Txt);
            }

            Dictionary<string, object> data = Json.Deserialize(Txt) as Dictionary<string, object>;

            int backIsOK = int.Parse(data["code"].ToString());
            bool isLogin = backIsOK == 1 ? true : false;

            if (isLogin)
            {
                Debug.Log("GetBaobaoCallback Success!");
                string baobaoID = data["sid"].ToString();
                this.setBaobaoID(baobaoID);
                Debug.Log(baobaoID);
            }
            else
            {
                Debug.Log("GetBaobaoCallback Error!");
            }
        }

        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
        }

        public void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                account.AccountName = this._accname;
                account.Uin = this._uid;
                account.Temp = false;
                account.RememberPW = true;
                if (isCurrentFBLogin)
                {
                    account.DisplayName = this.getFBBaobaoID();
                    account.Ticket = DRAVEVANHelper.Md5Sum(this._ticket);
                    account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_FACEBOOK;//非正规渠道的FB渠道
                    Debug.Log("TaiwanSDK FaceBook AccountName" + account.AccountName);
                }
                else
                {
                    account.DisplayName = this._uid;
                    account.Ticket = this._ticket;
                    account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_BAOBAO;
                    Debug.Log("TaiwanSDK  BAOBAO AccountName" + account.AccountName);
                }
            }
            else
            {
                if (!account.Temp)
                {
                    if (account.DisplayName.Contains("[FB]-"))
                    {
                        account.Ticket = DRAVEVANHelper.Md5Sum(account.Password);
                        account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_FACEBOOK;
                    }
                    else
                    {
                        account.Ticket = account.Password;
                        account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_BAOBAO;
                    }
                }
                else
                {
                    account.Temp = true;
                    account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_BAOBAO;
                    this._accname = string.Empty;
                    account.AccountName = this._accname;
                    this._ticket = string.Empty;
                    account.Ticket = this._ticket;
                }             
            }
        }

        public void SetUIState(LoginUI.LoginUIState state)
        {
            Debug.Log("Taiwan SetUIState" + state.ToString());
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

        public string GetUIN()
        {
            if (LoginStatus)
                return this._uid;
            else if (this.currentGameAccount != null && !this.currentGameAccount.Temp)
                return this._uid;
            else if (this.currentGameAccount != null && this.currentGameAccount.Temp)
                return string.Empty;
            else
                return string.Empty;
        }



        /// <summary>
        /// 解析SDK返回的参数内容
        /// </summary>
        /// <returns></returns>
        public static string ParseUrlParaByKey(string strParam, string key)
        {
            string paraMetervalue = null;
            string[] parameters = strParam.Split('&');
            foreach (string keyval in parameters)
            {
                string[] pair = keyval.Split('^');
                if (pair.Length == 2)
                {
                    if (key == pair[0].Trim())
                    {
                        paraMetervalue = pair[1].Trim();
                        break;
                    }
                }
            }
            return paraMetervalue;
        }

        public void SetMemberInfo(string infoStr)
        {
            //获取SDK返回的字符串内容
            this._uid = ParseUrlParaByKey(infoStr, "username");
            this._ticket = ParseUrlParaByKey(infoStr, "password");
            this._accname = ParseUrlParaByKey(infoStr, "email");
            this._displayName = ParseUrlParaByKey(infoStr, "baobaoid");

            Debug.Log("SetMemberInfo");
            Debug.Log("uid: " + this._uid + " accountName:" + this._accname);
        }

        public void OnRegisterRsp(string rsp, GameAccount account)
        {
            Debug.Log("OnRegisterRsp");
            this.isCurrentFBLogin = false;
            this.LoginStatus = true;
            this.SetMemberInfo(rsp);

            if (_loginCallBack != null)
            {
                if (LoginStatus)
                {
                    _loginCallBack.Invoke(true, string.Empty);
                }
                else
                {
                    _loginCallBack.Invoke(false, Localization.GetString("preload_retry"));
                }
            }

            if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null)
            {
                GetGameAccount(ref account);

                Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
            }
            _loginCallBack = null;
        }

        public void OnLoginRsp(string rsp, GameAccount account)
        {
            Debug.Log("OnLoginRsp");
            this.isCurrentFBLogin = false;
            this.LoginStatus = true;
            this.SetMemberInfo(rsp);

            if (_loginCallBack != null)
            {
                if (LoginStatus)
                {
                    _loginCallBack.Invoke(true, string.Empty);
                }
                else
                {
                    _loginCallBack.Invoke(false, Localization.GetString("preload_retry"));
                }
            }

            if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null)
            {
                GetGameAccount(ref account);

                Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
            }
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
        /// 登陆游戏账户
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
            if (account.Temp)
            {
                account.LoginAccount();
            }
            else
            {
                account.State = GameAccount.NetState.Done;
                account.LastResult = GameAccount.NetResult.Success;

                this.currentGameAccount = account;

                if (account.DisplayName.Contains("[FB]-"))
                {
                    account.Ticket = DRAVEVANHelper.Md5Sum(account.Password);
                    GetBaobao_Request("fb_" + account.Uin);
                    Debug.Log("LoginGameAccount FB:" + "fb_" + account.Uin);
                }
				else
				{
					account.Ticket = account.Password;
					GetBaobao_Request(account.Uin);
					Debug.Log("LoginGameAccount Baobao:" + account.Uin);
				}
				this._uid = account.Uin;
                account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_BAOBAO;
                this.GetGameAccount(ref account);
            }
        }
        public void ShowSDKLogin()
        {
            if (LoginUI.Instance != null)
            {
                Debug.Log("LoginUI.Instance not null");
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.AccountLogin);
            }
            else
                Debug.Log("LoginUI.Instance null");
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
                UIMsgCenter.Instance.MessageBox.Show(
                    Localization.GetString("preload_account_default"), btntype, OnSwitchAcc, null, Localization.GetString("preload_switchacc"), Localization.GetString("cancle"), string.Empty);
            }
        }

        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            if (result.ResultID == UIMsgBox.ResultID.NO)
            {
                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
            else
            {
                ShowSDKLogin();
            }
        }

        public void Logout()
        {
            if (FB.IsLoggedIn)
            {
                FB.Logout();
                Debug.Log("Facebook Logout OK!!!");
            }
            LoginStatus = false;
            GameAccount account = new GameAccount();
            account.Temp = true;
            GetGameAccount(ref account);
            if (Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance != null)
            {
                account.New = Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount.New;

                Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
                currentGameAccount = account;

                LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
            }
        }
    }
}
