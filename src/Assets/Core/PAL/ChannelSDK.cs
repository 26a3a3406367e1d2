using UnityEngine;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
    /// <summary>
    /// A channel whose SDK signs the user in on the phone and answers through its message receiver ("uid=...&amp;token=..."):
    /// the game account is the channel's user and its ticket the channel's session; the screens are the default ones, but the account button switches the channel's account.
    /// </summary>
    public class ChannelSDK : DefaultSDK, SDKInterface
    {
        public bool LoginStatus;

        readonly string _name;
        readonly CProto.CONSTANT _type;
        SDKLoginBack _loginCallBack;
        string _uid;
        string _session;

        protected ChannelSDK(string name, CProto.CONSTANT type)
        {
            _name = name;
            _type = type;
        }

        public new string GetSDKName()
        {
            return _name;
        }

        public new void GetGameAccount(ref GameAccount account)
        {
            if (LoginStatus)
            {
                account.AccountName = _uid;
                account.DisplayName = _uid;
                account.Temp = false;
                account.nType = (int)_type;
                account.RememberPW = true;
            }
            else
            {
                account.nType = -1;
            }
        }

        public new void LoginGameAccount(ref GameAccount account)
        {
            account.State = GameAccount.NetState.Done;
            account.LastResult = GameAccount.NetResult.Success;
            account.Ticket = _session;
        }

        /// <summary>Signs in on the phone unless signed in; the answer comes back through OnLoginRsp.</summary>
        public new void LoginSDKAccount(SDKLoginBack loginCallBack)
        {
            _loginCallBack = loginCallBack;
            if (LoginStatus)
            {
                _loginCallBack(true, string.Empty);
                _loginCallBack = null;
                return;
            }
            Login();
        }

        /// <summary>The default login screen's panels, but its account button switches the channel's account.</summary>
        public new void SetUIState(LoginUI.LoginUIState state)
        {
            if (state != LoginUI.LoginUIState.AccountList)
            {
                base.SetUIState(state);
                return;
            }
            ShowSwitchAccount();
            LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
        }

        private void ShowSwitchAccount()
        {
            UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
            if (!LoginStatus)
            {
                Login();
                return;
            }
            UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_account_default"), UIMsgBox.ButtonType.YESNO, OnSwitchAcc, null,
                Localization.GetString("preload_switchacc"), Localization.GetString("preload_logout"), string.Empty);
        }

        /// <summary>Yes: sign out of the channel and in again (as another user); no: sign out.</summary>
        private void OnSwitchAcc(UIMsgBox.Result result)
        {
            Logout();
            if (result.ResultID == UIMsgBox.ResultID.YES)
            {
                Login();
            }
        }

        public void Login()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call(_name + "Login");
        }

        public void Logout()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call(_name + "Logout");
        }

        public void OnLoginRsp(string loginRsp)
        {
            SignedIn(DRAVEVANHelper.ParseUrlParaByKey(loginRsp, "uid"), DRAVEVANHelper.ParseUrlParaByKey(loginRsp, "token"));
        }

        /// <summary>A sign-in that answers only the session (a code or token; none: it failed): the user is the one signed in on the phone.</summary>
        protected void SignedIn(string session)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            SignedIn(string.IsNullOrEmpty(session) ? null : jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("GetUIN"), session);
        }

        /// <summary>The channel's user and session (an empty user: the sign-in failed); logs the game account in when the start button waits for it.</summary>
        protected void SignedIn(string uid, string session)
        {
            _uid = uid;
            _session = session;
            LoginStatus = !string.IsNullOrEmpty(_uid);
            if (LoginStatus && Module<GameOnlineManager>.Instance != null)
            {
                GameAccount account = Module<GameOnlineManager>.Instance.AccountManager.GetAccountByName(_uid) ?? new GameAccount();
                GetGameAccount(ref account);
                Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = account;
            }
            if (_loginCallBack != null)
            {
                _loginCallBack(LoginStatus, Localization.GetString("preload_retry"));
            }
            _loginCallBack = null;
        }

        /// <summary>The channel signed the user out: back to the login screen.</summary>
        public void OnLogout()
        {
            LoginStatus = false;
            if (Module<GameOnlineManager>.Instance != null)
            {
                Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount.nType = -1;
                Module<GameOnlineManager>.Instance.NotifyLoginOut("dksdk_logout", true);
            }
        }
    }
}
