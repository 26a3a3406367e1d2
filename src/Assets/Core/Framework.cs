/*
 * Sets up the device screen and drives the state and scene singletons: Initialize once at start,
 * Update each frame with scenes before states, and Dispose at shutdown.
 */
using UnityEngine;

using Assets.Core;
using Assets.Core.Helper;

namespace Assets.Core
{
    public class Framework
    {
        public void Initialize() {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
            Screen.orientation = ScreenOrientation.Landscape;
            // After these flags every autorotation is disabled, so the screen stays in the
            // landscape orientation set just above.
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            StateManager.Instance.Intialize();
        }

        public void Update() {
            SceneManager.Instance.Update();
            StateManager.Instance.Update();
        }

        public void Dispose() {
            StateManager.Instance.Dispose();
        }
    }
}
