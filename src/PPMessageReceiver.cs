using UnityEngine;
using Assets.GameLogic.Config;
using Assets.GameLogic.Defines;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.GameOnlineModule.GameWorldModule.Manager;
using Assets.GameLogic.GameModules.GameOnlineModule.GameWorldModule.Manager.Test;
using Assets.GameLogic.GameModules.GameOnlineModule.GameWorldModule.Structure;
using Assets.GameLogic.GameModules.StaticData;
using Assets.GameLogic.GameModules.User;
using Assets.GameLogic.GameModules.World;
using Assets.GameLogic.Resource;
using Assets.GameLogic.Shared_Logic.Social;
using Assets.GameLogic.Test;
using Assets.GameLogic.UI;
using CProto;
using Assets.Core.Accessors;
using Assets.Core.Audio;
using Assets.Core.Curves;
using Assets.Core.Effect;
using Assets.Core.Localization;
using Assets.Core.Net;
using Assets.Core.Operation;
using Assets.Core.PAL;
using Assets.Core.Res;
using Assets.Core.Scenes;
using Assets.Core.Support;
using Assets.Scripts.Override;
using Assets.Scripts.Utility;

using Assets.GameLogic.Test;
using Assets.GameLogic.UI;

using ProtoBuf;

using System.Net.Sockets;
using Assets.Utility;
using UnityEngine;


using Assets.Core.Support;
using Assets.Core;
using Assets.Core.Net;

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
			sdk.OnLoginRsp(noti);
		}
		Debug.Log("PPSDK PPClientLoginNotificationStr: " + noti);
	}
	void PPClientLoginNotificationHex(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
			sdk.OnLoginRsp(noti);
		}
		Debug.Log("PPSDK PPClientLoginNotificationHex: " + noti);
	}
	void ppVerifyingUpdatePassCallBack(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
			sdk.OnUpdatePass();
		}
		Debug.Log("PPSDK ppVerifyingUpdatePassCallBack: " + noti);
	}
	void PPClientLogOffNotification(string noti)
	{
		PPSDK sdk = PlatformAbstractLayer.Instance.SDK as PPSDK;
		if (sdk != null) {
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
        Debug.Log("PPSDK PPClientCloseWebViewNotification: " + noti);
    }
}
