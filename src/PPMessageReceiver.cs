/*
 * Routes PP SDK notifications into PPSDK after checking that PPSDK is the active SDK. The string
 * and hex login notifications both go to the same OnLoginRsp. The update-pass and log-off
 * notifications call their SDK hooks, and the bill list, exchange and page-closing notifications
 * are only logged.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;
using Assets.Core.PAL;


using ProtoBuf;

using System.Net.Sockets;
using UnityEngine;


using Assets.Core;

public class PPMessageReceiver : MonoBehaviour {
	
	public PPMessageReceiver ()
	{
	}
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void PPClientLoginNotificationStr(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
			// The notification string is passed on unparsed.
			sdk.OnLoginRsp(noti);
		}
		Debug.Log("PPSDK PPClientLoginNotificationStr: " + noti);
	}
	void PPClientLoginNotificationHex(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
			// The hex variant goes to the same handler as the string variant, also unparsed.
			sdk.OnLoginRsp(noti);
		}
		Debug.Log("PPSDK PPClientLoginNotificationHex: " + noti);
	}
	void ppVerifyingUpdatePassCallBack(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
			// The notification text is only logged and is not passed to the SDK.
			sdk.OnUpdatePass();
		}
		Debug.Log("PPSDK ppVerifyingUpdatePassCallBack: " + noti);
	}
	void PPClientLogOffNotification(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
			// The notification text is not passed to the SDK here either.
			sdk.OnLogOff();
		}
		Debug.Log("PPSDK PPClientLogOffNotification: " + noti);
	}
	void PPClientPostBillNoListNotification(string noti)
	{
		Debug.Log("PPSDK PPClientPostBillNoListNotification: " + noti);
	}
	void PPClientExchangeNotification(string noti)
	{
		Debug.Log("PPSDK PPClientExchangeNotification: " + noti);
	}
	
	void PPClientClosePageViewNotification(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
			
		}
		Debug.Log("PPSDK PPClientClosePageVIewNotification: " + noti);
	}

    void PPClientCloseWebViewNotification(string noti)
    {
        // This one is only logged and never looks up the SDK.
        Debug.Log("PPSDK PPClientCloseWebViewNotification: " + noti);
    }
}
