using UnityEngine;

/// <summary>The login screen's list of game servers.</summary>
public class LoginSub_ServerList : MonoBehaviour
{
    public void ShowUI(bool show)
    {
        gameObject.SetActive(show);
    }
}
