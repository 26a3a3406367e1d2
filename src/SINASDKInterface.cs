/*
 * Forwards each Sina-channel action through Call to a same-named Java method on the Unity player's
 * current activity; nothing comes back to C#.
 */
using UnityEngine;

/// <summary>The Sina channel's calls into its Android SDK (through the player's activity).</summary>
public class SINASDKInterface
{
    static void Call(string method, params object[] args)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(method, args);
    }

    /// <summary>
    /// landscape goes across as the only argument of the Java SINAInit.
    /// </summary>
    public static void SINAInit(bool landscape)
    {
        Call("SINAInit", landscape);
    }

    public static void SINALogin()
    {
        Call("SINALogin");
    }

    public static void SINAQuit()
    {
        Call("SINAQuit");
    }

    public static void SINASwitchAccount()
    {
        Call("SINASwitchAccount");
    }
}
