using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.GameLogic.Config;
using Assets.GameLogic.Defines;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.Guide;
using Assets.GameLogic.Sound;
using Assets.GameLogic.TaskSystem.Condition;
using Assets.GameLogic.TaskSystem.Trigger;
using Assets.GameLogic.Test;
using Assets.GameLogic.UI;
using Assets.GameLogic.UI.MainMenu;
using CProto;
using Assets.Core.Accessors;
using Assets.Core.Curves;
using Assets.Core.Effect;
using Assets.Core.Encryptation;
using Assets.Core.Helper;
using Assets.Core.Support;
using Assets.Scripts.Utility;
using Assets.Utility;
using Assets.GameLogic;
using Assets.GameLogic.AwardSystem;

using Assets.GameLogic.Building;

using Assets.GameLogic.GameModules.GameOnlineModule;

using Assets.GameLogic.Sound;

using Assets.GameLogic.TaskSystem.Condition;
using Assets.GameLogic.TaskSystem.Trigger;

using Assets.GameLogic.Test;
using Assets.GameLogic.UI;

using CProto;
using ProtoBuf;

using Assets.GameLogic.Config;

using Assets.Core;
using Assets.Core.Audio;
using Assets.Core.Effect;
using Assets.Core.Localization;
using Assets.Core.Net;
using Assets.Core.Operation;
using Assets.Core.PAL;
using Assets.Core.Resource;
using Assets.Core.Res;
using Assets.Core.Scenes;
using Assets.Core.Support;
using Assets.Core.UI;


using Assets.GameLogic.UI.RankList;
using Assets.Utility;
using BestHTTP;

using UnityEngine;

public class NGameMessageReceiver : MonoBehaviour
{
	public WWW www;
	static string GameVersionstr = "1";
	// Use this for initialization
	void Start () {
	
	}

	string _token,_usrInfo;
	
	void LOGINTOKEN(string noti)
	{
		_token = noti;
		
		if (_token != null && _usrInfo != null) {
			NGameSDK sdk = PlatformAbstractLayer.Instance.SDK as NGameSDK;
			if (sdk != null) {
				sdk.OnLoginRsp(_token + "|" + _usrInfo.Trim());
			}
			_token = null;
			_usrInfo = null;
		}
		
		Debug.Log("LOGINTOKEN received");
	}
	
	void LOGINUSERINFO(string noti)
	{
		_usrInfo = noti;
		
		if (_token != null && _usrInfo != null) {
			NGameSDK sdk = PlatformAbstractLayer.Instance.SDK as NGameSDK;
			if (sdk != null) {
				sdk.OnLoginRsp(_token + "|" + _usrInfo.Trim());
			}
			_token = null;
			_usrInfo = null;
		}
		
		Debug.Log("LOGINUSERINFO "+noti);
	}

	
	public void LoginFaceBook(string  fb_info)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Clear();
        dic.Add("method", "login");
        dic.Add("username", fb_info);
        dic.Add("password", DRAVEVANHelper.Md5Sum("<PASSWORD_SALT_PREFIX>" + fb_info + "<PASSWORD_SALT_SUFFIX>"));
        dic.Add("v", GameVersionstr);
        dic.Add("e", DRAVEVANHelper.Md5Sum(fb_info + "<LOGIN_SIGN_SALT>" + DRAVEVANHelper.Md5Sum("<PASSWORD_SALT_PREFIX>" + fb_info + "<PASSWORD_SALT_SUFFIX>")));
        string url = DRAVEVANHelper.DataToUrl(GameDefines.DRAVEVANAcountURL, dic);
		www = new WWW(url);

        Debug.Log(dic["method"]+"<<<<<<<<<");
        Debug.Log(dic["username"]+"<<<<<<<<<");
        Debug.Log(dic["v"]+"<<<<<<<<<");
        Debug.Log(dic["e"]+"<<<<<<<<<");
    }

	public void RegisterFaceBook(string  fb_info)
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Clear();
		dic.Add("method", "reg");
		dic.Add("username", fb_info);
		dic.Add("password", DRAVEVANHelper.Md5Sum("<PASSWORD_SALT_PREFIX>" + fb_info + "<PASSWORD_SALT_SUFFIX>"));
		dic.Add("uuid", DRAVEVANHelper.deviceUniqueIdentifier);
		dic.Add("source", "device");
		dic.Add("v", GameDefines.GameVersionStr);
		dic.Add("e", DRAVEVANHelper.Md5Sum(fb_info + "<REG_SIGN_SALT>" + DRAVEVANHelper.deviceUniqueIdentifier));
		string url = DRAVEVANHelper.DataToUrl(GameDefines.DRAVEVANAcountURL, dic);
		
		Debug.Log("Registering: " + dic["username"]);
		www = new WWW(url);
	}
}
