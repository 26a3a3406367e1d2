using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;

/// <summary>An entry of the server list: a click makes its server the one to enter.</summary>
public class ServerItem : MonoBehaviour
{
    GameServer _server;

    public GameServer Server
    {
        set
        {
            _server = value;
            GetComponent<UILabel>().text = value.Name;
        }
    }

    void OnClick()
    {
        Module<GameOnlineManager>.Instance.ServerManager.CurrentServer = _server;
        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
    }
}
