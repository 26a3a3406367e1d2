/*
 * Waits for the platform SDK to initialise before moving to GameBaseState. OnEnter clears
 * _sdkReady and starts the init. The callback sets the flag on success, and Update asks for the
 * state change once it sees the flag. On failure, an OK box is shown whose button runs the init
 * again, repeating until it succeeds.
 */
using UnityEngine;
using Assets.Core;
using Assets.Core.PAL;

namespace Assets.GameLogic.GameStates
{
    /// <summary>The first state after boot: initialises the channel SDK and goes on to the game base state.</summary>
    public class PreloadState : IState
    {
        public string Name()
        {
            return "PreloadState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }

        private bool _sdkReady;

        public void OnEnter()
        {
            Debug.Log("Preload state entered.");
            // Reset on each entry, so a later entry waits for a fresh init.
            _sdkReady = false;
            PlatformAbstractLayer.Instance.SDK.Init(OnSDKInit);
        }

        private void OnSDKInit(bool success, string message)
        {
            if (success)
            {
                _sdkReady = true;
                return;
            }
            Debug.LogError("SDK init failed: " + message);
            // The box's button is the only path to a retry; without a press, the state stays
            // waiting.
            UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("preload_retry"), UIMsgBox.ButtonType.OK, OnRetry, null);
        }

        private void OnRetry(UIMsgBox.Result result)
        {
            PlatformAbstractLayer.Instance.SDK.Init(OnSDKInit);
        }

        public void Update()
        {
            if (_sdkReady)
            {
                // The flag is not cleared here, so each Update that runs while it is set asks for
                // the change.
                StateManager.Instance.ChangeState("GameBaseState");
            }
        }

        public void OnExit()
        {
            Debug.Log("Preload state exited.");
        }

        public void OnOverlap()
        {
        }

        public void OnResume()
        {
        }
    }
}
