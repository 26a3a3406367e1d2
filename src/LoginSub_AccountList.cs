/*
 * Lists the saved game accounts in a grid with one extra trailing slot whose Account is null, and
 * returns to the login state on close.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;

public class LoginSub_AccountList : MonoBehaviour
{
    public UIItemGrid Grid;

    public void ShowUI(bool show)
    {
        if (gameObject.active == show)
        {
            return;
        }
        else
        {
            gameObject.SetActiveRecursively(show);
        }

        if (!show)
        {
            return;
        }

        // Shows Count + 1 rows: accounts fill indices 0..Count-1 in list order and index Count
        // gets null. With no accounts, the single row is the null one.
        GameAccountManager accounts = Module<GameOnlineManager>.Instance.AccountManager;
        Grid.SetCount(accounts.GameAccounts.Count + 1);
        int idx = 0;
        foreach (GameAccount account in accounts.GameAccounts)
        {
            GameObject obj = Grid.GetItem(idx++);

            AccountItem item = obj.GetComponent<AccountItem>();
            item.Account = account;
        }

        GameObject newObj = Grid.GetItem(idx);
        AccountItem newItem = newObj.GetComponent<AccountItem>();
        newItem.Account = null;
    }

    public void OnClose()
    {
        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
    }
}
