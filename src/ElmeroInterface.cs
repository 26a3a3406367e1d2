/*
 * Static bridges from Unity to Java methods of the current Android activity, covering store
 * payments, social invites and purchase tracking. Each method fetches currentActivity from the
 * UnityPlayer class and calls a Java method by name with its arguments in order, so the Java side
 * must declare matching names and parameter types.
 */
using UnityEngine;

public class ElmeroInterface {
		private static string ElmeroID = "30001";
		private static string TStoreID = "YOUR_TSTORE_APP_ID";
		public ElmeroInterface ()
		{
		}
		/// <summary>
		/// Sends a payment request with the TStoreID field as the app identifier, ahead of the
		/// product and order details.
		/// </summary>
		public static void U3DPayTStore (string productID, string productName, string orderID, string cpInfo)
		{
				Debug.Log ("U3DPayTStore ");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				int ret = jo.Call<int> ("PaymentRequest", TStoreID, productID, productName, orderID, cpInfo);
		}
		/// <summary>
		/// Sends a store command for a product with the same app identifier; cancelFlag is passed
		/// through as an int.
		/// </summary>
		public static void U3DCommondTStore (string productID, string methodName, int cancelFlag)
		{
				Debug.Log ("U3DCommondTStore ");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				int ret = jo.Call<int> ("CommandRequest", TStoreID, productID, methodName, cancelFlag);
		}
		/// <summary>
		/// Uses the void overload of Call, so no result comes back through this method.
		/// </summary>
		public static void U3DNaverPay(string productID, int price,string extraInfo)
		{
				Debug.Log ("U3DNaverPay productID " + productID+" price "+price+" extraInfo "+extraInfo);
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call ("requestPayment", productID, price,extraInfo);
		}
		
		/// <summary>
		/// Passes the role name and invite code to the activity's Kakao link method.
		/// </summary>
		public static void U3DElmeroAndr_kakao_link(string roleName,string inviteCode)
		{
				Debug.Log ("U3DElmero_kakao_link ");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call("AndroidKakaoLink", roleName,inviteCode);
		}
		
		public static void U3DElmeroAndr_facebook_request(string roleName)
		{
				Debug.Log ("U3DElmeroAndr_facebook_request ");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call("FacebookRequest", roleName);
		}
		
		/// <summary>
		/// The price goes over as a float, so the Java method must take a float at that position.
		/// </summary>
		public static void U3DElmeroAndr_PartyTrack_Payment(string itemName,float itemPrice,string itemPriceCurrency,int itemNum)
		{
				Debug.Log ("U3UElmeroAndr_PartyTrack_Payment ");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call("PartyTrack_Payment", itemName,itemPrice,itemPriceCurrency,itemNum);
		}
		public static void U3DElmeroAndr_AdBrixTrack_Payment(string itemName)
		{
				Debug.Log ("U3UElmeroAndr_AdBrixTrack_Payment ");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call("AdBrixTrack_Payment", itemName);
		}
		/// <summary>
		/// KT and LG payments share the same two-argument shape and differ only in the Java method
		/// called.
		/// </summary>
		public static void U3DKTPay(string productID, string cpinfo)
		{
				Debug.Log ("U3DKTPay productID " + productID);
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call("ElmeroKtPay", productID,cpinfo);
		}
		public static void U3DLGPay(string productID, string cpinfo)
		{
				Debug.Log ("U3DLGPay productID " + productID);
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call("ElmeroLgPay", productID,cpinfo);
		}
}
