/*
 * Drives a login from the main panel. The start click asks the channel SDK to sign in, and its
 * callback picks or builds the game account and starts it logging in. Update then polls that
 * account each frame until it is done, records it and logs into the current server. _account is
 * non-null only while that login is in flight.
 */
using UnityEngine;
using Assets.Core;
using Assets.Core.PAL;
using Assets.GameLogic.GameModules.GameOnlineModule;

/// <summary>
/// The login screen's main panel: the account and server to enter with, and the start button, which signs in
/// through the channel SDK (with the account typed on the account panel when none is chosen) and enters the server.
/// </summary>
public class LoginSub_MainLogin : MonoBehaviour
{
    public UILabel AccountLabel;
    public UILabel ServerLabel;

    GameAccount _account;

    public void ShowUI(bool show)
    {
        gameObject.SetActive(show);
        if (!show)
        {
            return;
        }

        GameOnlineManager online = Module<GameOnlineManager>.Instance;
        GameAccount account = online.AccountManager.CurrentAccount;
        AccountLabel.text = account != null ? account.AccountName : string.Empty;
        ServerLabel.text = online.ServerManager.CurrentServer != null ? online.ServerManager.CurrentServer.Name : string.Empty;
    }

    void OnAccountClick()
    {
        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.AccountList);
    }

    void OnServerClick()
    {
        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.ServerList);
    }

    public void OnStartClick()
    {
        PlatformAbstractLayer.Instance.SDK.LoginSDKAccount(OnSDKLogin);
    }

    void OnSDKLogin(bool success, string message)
    {
        if (!success)
        {
            UIMsgCenter.Warning(message);
            return;
        }

        GameAccount account = Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount;
        if (account == null)
        {
            LoginSub_AccountLogin typed = LoginUI.Instance.AccountLogin;
            account = new GameAccount();
            account.AccountName = typed.NameInput.value.Trim();
            account.Password = typed.PasswordInput.value;
            account.DisplayName = account.AccountName;
            account.RememberPW = typed.RemenberPW.isChecked;
        }
        // Both SDK calls take the account by ref, so the object kept for polling is whatever they
        // leave in it.
        PlatformAbstractLayer.Instance.SDK.GetGameAccount(ref account);
        PlatformAbstractLayer.Instance.SDK.LoginGameAccount(ref account);
        _account = account;
        UIMsgCenter.ShowModuleState(2.0f, 0.0f);
    }

    void Update()
    {
        GameServer server = Module<GameOnlineManager>.Instance.ServerManager.CurrentServer;
        ServerLabel.text = server != null ? server.Name : string.Empty;
        if (_account == null)
        {
            return;
        }
        _account.Update();
        if (_account.State != GameAccount.NetState.Done)
        {
            return;
        }

        // _account is cleared before anything else so the finished result is handled on one frame
        // only.
        GameAccount account = _account;
        _account = null;
        UIMsgCenter.HideModuleState();
        if (account.LastResult != GameAccount.NetResult.OK)
        {
            // The key carries the numeric result; for example, a result of 3 looks up
            // login_error3.
            UIMsgCenter.Warning(Localization.GetString("login_error" + (int)account.LastResult));
            return;
        }

        GameOnlineManager online = Module<GameOnlineManager>.Instance;
        online.AccountManager.CurrentAccount = account;
        // Only a remembered account is added to the saved list and written out.
        if (account.RememberPW)
        {
            online.AccountManager.AddAccount(account);
            online.AccountManager.Save();
        }
        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.ShowState);
        online.ServerManager.LoginServer(account);
    }
}
