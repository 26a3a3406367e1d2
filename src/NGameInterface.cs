/*
 * Static bridges that call named Java methods on the current Android activity for login, Fortumo
 * payment and event tracking.
 */
using UnityEngine;

public class NGameInterface {
		
		public NGameInterface ()
		{
		}
		
		public static void U3DNGameLogin ()
		{
				Debug.Log ("U3DNGameLogin");
				// The using blocks dispose both Java references once the call returns.
				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
						jo.Call ("nGameLogin");
				}
		}
		
		public static void U3DFortumo (string appleID, string displayString, string productName)
		{
				Debug.Log ("U3DFortumo");
				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
						// Arguments go over in order as three strings, so the Java method must
						// take three strings.
						jo.Call ("nGameFortumoPay", appleID, displayString, productName);
				}
		}
		
		/// <summary>
		/// Sets the currency code on the Java side, which the log line ties to AppsFlyer.
		/// </summary>
		public static void SetCurrenceCodeAndroid (string code)
		{
        Debug.Log ("NgameInterface.cs AppsFlyer SetCurrenceCodeAndroid");
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
            {
                jo.Call ("OnSetCurrenceCode", code);
            }
        }
		}
		/// <summary>
		/// Sends a named event with a string value to the activity's OnTrack method.
		/// </summary>
		public static void TrackAndroid (string eventName, string eventValue)
		{
        Debug.Log ("NgameInterface.cs AppsFlyer TrackAndroid");
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
            {
                jo.Call ("OnTrack", eventName, eventValue);
            }
        }
		}
}
