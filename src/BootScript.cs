/*
 * Boot scene entry: Awake builds the Framework, registers the game states namespace, caches two
 * states and finds the audio, UI and resource managers; Start enters PreloadState; Update drives
 * the framework every frame. Pause and quit go to notification helpers, which only log and store a
 * preference; quitting also tears down states, framework and managers.
 */
using System;
using Assets.Core;
using Assets.Core.Helper;
using UnityEngine;
using Random = UnityEngine.Random;

public class BootScript : MonoBehaviour
{
    Framework _framework;

    AudioManager _audioManager;

    UIRoot _uiRoot;

    ResourceMgr _resMgr;

    public static string title;

    public static BootScript Instance;
    
    void Awake()
    {

        DRAVEVANHelper.fLastGCTime = Time.time;
        DRAVEVANHelper.nIOSVersion70 = GetDeviceInfo.IsOsVersion70();
		DRAVEVANHelper.PostStartGameInfo();
        // Only GameException is caught here and in the other handlers; any other exception type
        // propagates to Unity.
        try
        {
            _framework = new Framework();
            _framework.Initialize();

            StateManager.Instance.StatesRoot = "Assets.GameLogic.GameStates";
            StateManager.Instance.CacheState("GameBaseState");
            StateManager.Instance.CacheState("PreloadState");

            // These references are kept so OnApplicationQuit can destroy the three objects.
            _audioManager = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            _uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            _resMgr = FindObjectOfType(typeof(ResourceMgr)) as ResourceMgr;
        }
        catch (GameException e)
        {
            Debug.LogError(e.Message);
        }
    }

    // Use this for initialization
    void Start()
    {
        ClearAllNotifications();
        title =  Localization.GetString("game_title_chinese");
        try
        {
            StateManager.Instance.ChangeState("PreloadState");
        }
        catch (GameException e)
        {
            Debug.LogError("ChangeState Error." + e.Message);
        }
    }

    // Update is called once per frame
    void Update()
    {
        try
        {
            _framework.Update();
        }
        catch (GameException e)
        {
            Debug.LogError(e.Message);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("BootScript OnApplicationPause pauseStatus=" + pauseStatus);
        // Going to the background schedules notifications; coming back clears them.
        if (pauseStatus)
        {
            ScheduleLocalNotifications();
        }
        else
        {
            ClearAllNotifications();
        }
    }

    void OnApplicationQuit()
    {
        ScheduleLocalNotifications();

        // If any step throws a GameException, the remaining steps, including destroying the
        // manager objects, are skipped.
        try
        {
			TalkingDataFacade.Inst.Uninit();
            PlayerPrefs.Save();

            StateManager.Instance.PopAllState();

            _framework.Dispose();

            DestroyImmediate(_audioManager.gameObject);
            DestroyImmediate(_uiRoot.gameObject);
            DestroyImmediate(_resMgr.gameObject);
        }
        catch (GameException e)
        {
            Debug.LogError(e.Message);
        }
    }
	
	void ScheduleLocalNotifications ()
	{
		Debug.Log("ScheduleLocalNotifications");
		OpenAndroidNotification(true);
        // Saves 1 under setting_on_push so PlayerPrefs keeps a record that notifications were
        // scheduled.
        PlayerPrefs.SetInt("setting_on_push", 1);
	}
	
	public static void ClearAllNotifications ()
	{        
		OpenAndroidNotification (false);
        Debug.Log ("Clear AndroidNotification");
		Debug.Log("Clear All Notification");
	}
	
	public static  void OpenIOSNotification (bool isOpen)
	{
		Debug.Log ("OpenIOSNotification");
        
		// Chooses between the two iOS helpers; both only write log lines.
		if (isOpen) {
			OpenCommonIosNotification ();
		} else {
			ClearnIosNotification ();
		}
        
	}
	
	static void OpenVietnamIOSNotification ()
	{
		Debug.Log ("OpenVietnamIOSNotification");
	}
	
	static void ClearnIosNotification ()
	{	
		Debug.Log ("ClearnIosNotification");
		Debug.Log ("OpenIOSNotification Clear!");
	}
	
	static void OpenCommonIosNotification ()
	{
		Debug.Log ("OpenCommonIosNotification");
	}
	
	/// <summary>
	/// Only logs the flag; no Android notification call is made in this method.
	/// </summary>
	public static void OpenAndroidNotification (bool isOpen)
	{
		Debug.Log ("OpenAndroidNotification isOpen = " + isOpen);
	}
}
