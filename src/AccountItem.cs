using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;

/// <summary>An entry of the account list: a click logs in with that account, or (the empty entry) opens the account panel.</summary>
public class AccountItem : MonoBehaviour
{
    GameAccount _account;

    public GameAccount Account
    {
        get { return _account; }
        set
        {
            _account = value;
            GetComponent<UILabel>().text = value != null ? value.AccountName : Localization.GetString("login_new_account");
        }
    }

    void OnClick()
    {
        Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = _account;
        LoginUI.Instance.SetUIState(_account != null ? LoginUI.LoginUIState.Login : LoginUI.LoginUIState.AccountLogin);
    }
}
