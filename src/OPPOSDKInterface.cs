using UnityEngine;

/// <summary>The OPPO channel's calls into its Android SDK (through the player's activity).</summary>
public class OPPOSDKInterface
{
    public static void OPPOPay(string price, string payUrl, string chargeCallbackUrl, string cpInfo, string describe, string name, string type, string count)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("OPPOPay", price, payUrl, chargeCallbackUrl, cpInfo, describe, name, type, count);
    }
}
