/*
 * Forwards each 360-channel action to a same-named Java method on the Unity player's current
 * Android activity. Every public method is a one-line wrapper over Call that passes its arguments
 * in order, so the Java side must define methods with matching names and parameter lists. Nothing
 * is returned to C#.
 */
using UnityEngine;

/// <summary>The 360 channel's calls into its Android SDK (through the player's activity).</summary>
public class QH360Interface
{
    /// <summary>
    /// Looks up the current activity afresh on every call. The args array becomes the Java method's
    /// parameters, so their count, order and types decide which Java method is matched.
    /// </summary>
    static void Call(string method, params object[] args)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(method, args);
    }

    public static void QH360RealNameRegister()
    {
        Call("QH360RealNameRegister");
    }

    public static void QH360AntiAddictionQuery()
    {
        Call("QH360AntiAddictionQuery");
    }

    public static void QHSetOrientation(bool landscape)
    {
        Call("QHSetOrientation", landscape);
    }

    public static void QH360Init(string loginUrl)
    {
        Call("QH360Init", loginUrl);
    }

    public static void QH360Login(string loginUrl)
    {
        Call("QH360Login", loginUrl);
    }

    public static void QH360Quit()
    {
        Call("QH360Quit");
    }

    public static void QH360SwitchAccount()
    {
        Call("QH360SwitchAccount");
    }

    /// <summary>
    /// All six values go across as strings, the price included, in exactly this order.
    /// </summary>
    public static void QH360Pay(string order, string price, string id, string name, string info, string url)
    {
        Call("QH360Pay", order, price, id, name, info, url);
    }
}
