using System.Collections.Generic;
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;

/// <summary>The login screen's list of game servers: an entry a server of the last server list.</summary>
public class LoginSub_ServerList : MonoBehaviour
{
    public UIItemGrid Grid;

    public void ShowUI(bool show)
    {
        gameObject.SetActive(show);
        if (!show)
        {
            return;
        }

        List<GameServer> servers = Module<GameOnlineManager>.Instance.ServerManager.Servers;
        Grid.SetCount(servers.Count);
        for (int i = 0; i < servers.Count; i++)
        {
            Grid.GetItem(i).GetComponent<ServerItem>().Server = servers[i];
        }
    }

    public void OnClose()
    {
        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
    }
}
