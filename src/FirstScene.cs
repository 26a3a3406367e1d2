/*
 * First scene for expansion OBB data: on Android, a found main OBB file leads straight to
 * BootScene. Otherwise an IMGUI screen offers a download, or, off Android or without external
 * storage, only a Quit button.
 */
using UnityEngine;
using Assets.Core;


public class FirstScene : MonoBehaviour
{
    public FirstScene()
    {
    }
    void Awake()
    {
        // -1 keeps the screen awake, the same value as SleepTimeout.NeverSleep.
        Screen.sleepTimeout = -1;

        Debug.Log("awake");

		if (GooglePlayDownloader.RunningOnAndroid ()) {
            Debug.Log("running on android");
			string expPath = GooglePlayDownloader.GetExpansionFilePath ();
			string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);

			Debug.Log ("exp main patch " + expPath + " " + mainPath + " " + patchPath);

			// Only the main file decides the jump; the patch path is just logged.
			if (mainPath != null) {
				Application.LoadLevel ("BootScene");
                Debug.Log ("after bootscene");
                Destroy (this.gameObject);
			}
		}
    }
    
    // Use this for initialization
    void Start()
    {

    }
    
    void OnGUI()
    {
        DrawContent();
    }

    /// <summary>
    /// Recomputes the expansion paths on every GUI pass, so a finished download switches the prompt
    /// to Continue without reloading the scene.
    /// </summary>
    void DrawContent()
    {
        GUIStyle labelStyle = GUI.skin.GetStyle("Label");
        labelStyle.alignment = TextAnchor.MiddleCenter;

        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            GUI.Label(GetCenterRect(400, 50, -50f), "Use GooglePlayDownloader only on Android device!", labelStyle);
            if (GUI.Button(GetCenterRect(150, 80, 20f), "Quit")) {
                Application.Quit();
            }
        }
        else
        {
            string expPath = GooglePlayDownloader.GetExpansionFilePath ();

            if (expPath == null) {
                GUI.Label (GetCenterRect (400, 50, -50f), "External storage is not available!", labelStyle);
                if (GUI.Button (GetCenterRect (150, 80, 20f), "Quit")) {
                    Application.Quit ();
                }
            } else {
                string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
                string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);

                if (mainPath == null) {
                    GUI.Label (GetCenterRect (400, 50, -50f), "Download Data File", labelStyle);

                    // FetchOBB starts the download; the label changes once GetMainOBBPath returns
                    // a path.
                    if (GUI.Button (GetCenterRect (150, 80, 20f), "Download")) {
                        GooglePlayDownloader.FetchOBB ();
                    }
                } else {
                    GUI.Label (GetCenterRect (400, 50, -50f), "Data File's Ready", labelStyle);
                    if (GUI.Button (GetCenterRect (150, 80, 20f), "Continue")) {
                        Application.LoadLevel("BootScene");
                        Destroy(gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Centers a box on screen and shifts it down by offset; on 1280x720, width 400, height 50 and
    /// offset -50 give x 440, y 285.
    /// </summary>
    static Rect GetCenterRect(float width, float height, float offset)
    {
        return new Rect((Screen.width - width) / 2f, (Screen.height - height) / 2f + offset, width, height);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
