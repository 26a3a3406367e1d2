/*
 * Used when no external provider is involved. Init, pre-login and SDK login all report success
 * immediately, and the device identifier serves as the UIN. The real account login is handed to
 * GameAccount.LoginAccount. Its UI handling shows the account list panel directly instead of a
 * switch prompt.
 */
using UnityEngine;
using Assets.Core.Network;
using Assets.Core.Helper;
using ProtoBuf;
using System.Text;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.Core.PAL
{
	public class DefaultSDK : SDKInterface
	{
		SDKInitCallBack _initcallback;
		
		public DefaultSDK()
		{
			
		}

        /// <summary>
        /// The callback is called synchronously, so the caller continues before Init returns.
        /// </summary>
        public void Init(SDKInitCallBack initcallback)
        {
            _initcallback = initcallback;

            _initcallback(true, string.Empty);
        }


        public string GetSDKName()
        {
            return "common";
        }

        public void PreLoginUI(SDKPreLoginUICallBack callback)
        {
            callback(true, string.Empty);
        }

        /// <summary>
        /// Only tags the account type; name and ticket are left to the account itself.
        /// </summary>
        public void GetGameAccount(ref GameAccount account)
        {
            account.nType = (int)CProto.CONSTANT.SC_ACCOUNT_TYPE_DRAVEVAN; 
        }

        /// <summary>
        /// Hides every panel and then shows the one for the state; here AccountList shows the
        /// account list panel itself.
        /// </summary>
        public void SetUIState(LoginUI.LoginUIState state)
        {
            UnityEngine.Debug.Log("nd91 SetUIState" + state.ToString());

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
                        LoginUI.Instance.AccountList.ShowUI(true);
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
            return DRAVEVANHelper.deviceUniqueIdentifier;
        }

        
        /// <summary>
        /// Unlike the provider adapters, the login step is done by the account object itself rather
        /// than marked done here.
        /// </summary>
        public void LoginGameAccount(ref GameAccount account)
        {
           account.LoginAccount();
        }

        public void ShowSDKLogin()
        {
        }

		public void LoginSDKAccount(SDKLoginBack loginCallBack)
		{
			loginCallBack(true, string.Empty);
		}

        /// <summary>
        /// Encoding.Default depends on the platform, so tickets with non-ASCII text can give
        /// different bytes on different systems; a null ticket throws.
        /// </summary>
        public byte[] GetTicketBytes(string ticket)
        {
            return System.Text.Encoding.Default.GetBytes(ticket);
        }
	}
    

}
