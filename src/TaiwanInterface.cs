using Assets.Core;
using Assets.GameLogic.GameModules.VIPModule;
using UnityEngine;

/// <summary>The Taiwan channel's Google Play billing: the purchase being verified and its consumption on the phone.</summary>
public class TaiwanInterface
{
    public static int amount;
    public static string orderID;
    public static string productID;

    /// <summary>The server's check of a purchase: a valid one is confirmed to the server.</summary>
    public static void GooglePlayVerifyResult(bool valid)
    {
        Debug.Log("GooglePlayVerifyResult " + valid + " " + productID + " " + orderID);
        if (valid)
        {
            Module<VIPManager>.Instance.SendGooglePlayConsume();
        }
    }

    /// <summary>The server credited the purchase: Google Play may consume it.</summary>
    public static void GooglePlayConfirm(bool credited)
    {
        Debug.Log("GooglePlayConfirm " + credited + " " + productID);
        if (credited)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GooglePlayConsume", productID);
        }
    }

    /// <summary>Starts Google Play's purchase of a product; its billing answers through the activity.</summary>
    public static void GooglePlayBuy(string product)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("GooglePlayBuy", product);
    }
}
