/*
 * Routes the game's player messages through one lazily made instance: notices and warnings write
 * the same label, the message box calls go to UIMsgBox.Show, and a waiting sign is driven by two
 * times, _showAt and _hideAt, that Update checks each frame. WaitForNetMsg pairs the sign with a
 * handler on the main connection for one message id; whichever comes first, that message
 * (OnNetMsg) or the timeout (Update), unregisters the handler and hides the sign. A _hideAt of 0
 * means no sign is pending.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;

/// <summary>The game's messages to the player: notices, warnings, the waiting sign and the message box.</summary>
public class UIMsgCenter : MonoBehaviour
{
    static UIMsgCenter _instance;

    public UIMsgBox MessageBox;
    public UILabel NotifyLabel;
    public GameObject ModuleState;

    int _waitMsgId;
    float _showAt;
    float _hideAt;

    public static UIMsgCenter Instance
    {
        get
        {
            // The test uses Unity's object truth check, so an instance that has been destroyed is
            // also replaced by a new one.
            if (!_instance)
            {
                _instance = new GameObject("UIMsgCenter").AddComponent<UIMsgCenter>();
                _instance.MessageBox.gameObject.SetActive(false);
                _instance.ModuleState.SetActive(false);
            }
            return _instance;
        }
    }

    public static void Notify(string text, bool system = false)
    {
        Debug.Log("Notify: " + text);
        Instance.NotifyLabel.text = text;
    }

    public static void Notify(string text)
    {
        Notify(text, false);
    }

    public static void MsgBox(string text, UIMsgBox.ButtonType buttons, UIMsgBox.OnMsgBoxResult callback, object param = null, params string[] labels)
    {
        Instance.MessageBox.Show(text, buttons, callback, param, labels);
    }

    /// <summary>Tells that there is not enough copper.</summary>
    public static void ShowLackGold()
    {
        Notify(Localization.GetString("generic_lack_gold"));
    }

    /// <summary>Tells that there is not enough crystal.</summary>
    public static void ShowLackCrystal()
    {
        Notify(Localization.GetString("generic_lack_crystal"));
    }

    /// <summary>The box's answer goes to target as its OnMsgBoxResult(result).</summary>
    public static void MsgBox(string text, UIMsgBox.ButtonType buttons, GameObject target, object param = null, params object[] labels)
    {
        // The target receives the answer by SendMessage; a target without OnMsgBoxResult gets
        // nothing and raises no error.
        Instance.MessageBox.Show(text, buttons, delegate(UIMsgBox.Result result) { target.SendMessage("OnMsgBoxResult", result, SendMessageOptions.DontRequireReceiver); }, param, labels);
    }

    public static void SystemNotify(string text, bool important)
    {
        Notify(text, true);
    }

    public static void Warning(string text)
    {
        Debug.Log("Warning: " + text);
        Instance.NotifyLabel.text = text;
    }

    /// <summary>Shows the waiting sign after delay seconds, until it is hidden or (timeout > 0) timeout seconds have passed.</summary>
    public static void ShowModuleState(float delay, float timeout)
    {
        // A delay of 0 or less shows the sign at once, otherwise Update shows it once Time.time
        // reaches _showAt; a timeout of 0 or less gives float.MaxValue, so only HideModuleState or
        // the awaited message ends it. E.g. delay 0.5 and timeout 10 at time 100 show the sign at
        // 100.5 and hide it at 110.
        Instance._showAt = Time.time + delay;
        Instance._hideAt = timeout > 0f ? Time.time + timeout : float.MaxValue;
        Instance.ModuleState.SetActive(delay <= 0f);
    }

    public static void HideModuleState()
    {
        // 0 is the mark that Update treats as nothing pending.
        Instance._hideAt = 0f;
        Instance.ModuleState.SetActive(false);
    }

    void Update()
    {
        if (_hideAt == 0f)
        {
            return;
        }
        // The timeout is checked before the show time, so when timeout is not above delay (e.g.
        // delay 2, timeout 1) the sign never appears.
        if (Time.time >= _hideAt)
        {
            // On timeout the handler is dropped as well, so a late reply no longer reaches
            // OnNetMsg.
            GameOnlineManager.MainConnection.UnregisterMsg(_waitMsgId, OnNetMsg);
            HideModuleState();
        }
        else if (Time.time >= _showAt)
        {
            ModuleState.SetActive(true);
        }
    }

    /// <summary>Shows the waiting sign until message msgId comes in.</summary>
    public static void WaitForNetMsg(int msgId, float delay = 0f, float timeout = 0f)
    {
        ShowModuleState(delay, timeout);
        // Only one awaited id is held; a new call replaces it.
        Instance._waitMsgId = msgId;
        GameOnlineManager.MainConnection.RegisterMsg(msgId, Instance.OnNetMsg);
    }

    public static bool IsWaitForNetMsg(int msgId)
    {
        // True only while the sign is pending and not timed out; after HideModuleState _hideAt is
        // 0, so this gives false.
        return Instance._hideAt > Time.time && Instance._waitMsgId == msgId;
    }

    void OnNetMsg(ref byte[] data, int msgLen)
    {
        // The message's data is not read: any arrival of the awaited id ends the wait.
        GameOnlineManager.MainConnection.UnregisterMsg(_waitMsgId, OnNetMsg);
        HideModuleState();
    }
}
