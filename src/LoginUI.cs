/*
 * Hands the choice of which login panel shows to the channel SDK. Start asks it to prepare the
 * login UI, and its answer, success or not, moves to the Login state; SetUIState only forwards the
 * state to the SDK.
 */
using UnityEngine;
using Assets.Core.PAL;

/// <summary>The login screen: its panels, of which the channel SDK shows one at a time.</summary>
public class LoginUI : MonoBehaviour
{
    public enum LoginUIState
    {
        Login,
        ServerList,
        AccountList,
        AccountLogin,
        ShowState
    }

    public static LoginUI Instance = null;

    public LoginSub_MainLogin MainLogin;
    public LoginSub_ServerList ServerList;
    public LoginSub_AccountList AccountList;
    public LoginSub_AccountLogin AccountLogin;
    public LoginSub_State LoginState;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PlatformAbstractLayer.Instance.SDK.PreLoginUI(OnPreLoginUI);
    }

    void OnPreLoginUI(bool success, string message)
    {
        if (!success)
        {
            // A failure is only warned about, and the Login state is still set.
            UIMsgCenter.Warning(message);
        }
        SetUIState(LoginUIState.Login);
    }

    public void SetUIState(LoginUIState state)
    {
        PlatformAbstractLayer.Instance.SDK.SetUIState(state);
    }
}
