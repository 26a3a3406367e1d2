/*
 * Main-UI activity-board button: Awake publishes the live instance statically, OnDestroy clears
 * it, and a click toggles the board's UI block.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.ActivityBoardModule;

/// <summary>The main UI's activity-board button; it flashes while a reward waits.</summary>
public class ActivityBoardBtn : MonoBehaviour
{
    public static ActivityBoardBtn Instance;

    public GameObject Flash;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void OnClick()
    {
        MainUI.Instance.ToggleUIBlock("TransitionActivityBoardUI");
    }

    /// <summary>
    /// The flash mirrors the manager's IsFlash, so call this after that flag changes.
    /// </summary>
    public void ResetBtn()
    {
        Flash.SetActive(Module<ActivityBoardManager>.Instance.IsFlash);
    }
}
