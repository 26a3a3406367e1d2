using UnityEngine;

/// <summary>The login screen's panel shown while entering the server.</summary>
public class LoginSub_State : MonoBehaviour
{
    public void ShowUI(bool show)
    {
        gameObject.SetActive(show);
    }
}
