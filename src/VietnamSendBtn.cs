/*
 * A button component whose OnClick handler does nothing.
 */
using Assets.GameLogic.GameModules.GameOnlineModule;
using UnityEngine;

public class VietnamSendBtn : MonoBehaviour
{
    public void OnClick()
    {
    }
}
