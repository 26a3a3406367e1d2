/*
 * Static wrappers that invoke named methods on the current Android activity, each logging on entry
 * and exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThailandLineInterface
{
    /// <summary>
    /// Forwards the params array as the Java call's arguments, so apiGetMyFriends(0, 20) reaches
    /// doGetMyFriends with two ints; the using blocks release both Java references afterwards.
    /// </summary>
    static public void callAndroidSelfAPI(string apiName, params object[] paramArray)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(apiName, paramArray);
            }
        }
    }
    
    static public void apiLogin()
    {
        Debug.Log("apiLogin enter");
        callAndroidSelfAPI("doLogin");
        Debug.Log("apiLogin exit");
    }
    
    static public void apiDeleteAuthInfo()
    {
        Debug.Log("apiDeleteAuthInfo enter");
        callAndroidSelfAPI("doDeleteAuthInfo");
        Debug.Log("apiDeleteAuthInfo exit");
    }

    static public void apiGetMyProfile()
    {
        Debug.Log("apiGetMyProfile enter");
        callAndroidSelfAPI("doGetMyProfile");
        Debug.Log("apiGetMyProfile exit");
    }

    /// <summary>
    /// Both counts pass through unchanged; no range check is made here.
    /// </summary>
    static public void apiGetMyFriends(int startNum, int maxNum)
    {
        Debug.Log("apiGetMyFriends enter");
        callAndroidSelfAPI("doGetMyFriends", startNum, maxNum);
        Debug.Log("apiGetMyFriends exit");
    }

    static public void apiGetMyGameFriends(int startNum, int maxNum)
    {
        Debug.Log("apiGetMyGameFriends enter");
        callAndroidSelfAPI("doGetMyGameFriends", startNum, maxNum);
        Debug.Log("apiGetMyGameFriends exit");
    }

    /// <summary>
    /// The list and dictionary are handed to the Java call as they are, with no conversion in this
    /// method.
    /// </summary>
    static public void apiSendMessage(List<string> userMid, Dictionary<string, string> msg)
    {
        Debug.Log("apiSendMessage enter");
        callAndroidSelfAPI("doSendMessage", userMid, msg);
        Debug.Log("apiSendMessage exit");
    }

    /// <summary>
    /// Only starts the check; nothing is returned, so any result has to come from the Java side.
    /// </summary>
    static public void apiDetectRootingAndGameCheating()
    {
        Debug.Log("apiDetectRootingAndGameCheating enter");
        callAndroidSelfAPI("doDetectRootingAndGameCheating");
        Debug.Log("apiDetectRootingAndGameCheating exit");
    }
}
