using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;
using Assets.Core.Helper;
using Assets.GameLogic;


using Assets.GameLogic.GameModules.GameOnlineModule;




using CProto;
using ProtoBuf;


using Assets.Core;
using Assets.Core.PAL;



using UnityEngine;

public class NGameMessageReceiver : MonoBehaviour
{
	/// <summary>
	/// Holds only the latest request, because each login or register call replaces it.
	/// </summary>
	public WWW www;
	/// <summary>
	/// Sent as "v" by the login request, while registration sends GameDefines.GameVersionStr.
	/// </summary>
	static string GameVersionstr = "1";
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Pending halves of a login pair, where null means that half has not arrived yet.
	/// </summary>
	string _token,_usrInfo;
	
	void LOGINTOKEN(string noti)
	{
		_token = noti;
		
		if (_token != null && _usrInfo != null) {
			NGameSDK sdk = PlatformAbstractLayer.Instance.SDK as NGameSDK;
			if (sdk != null) {
				// Only the user info is trimmed, so token "abc" with user info " u1 " becomes
				// "abc|u1".
				sdk.OnLoginRsp(_token + "|" + _usrInfo.Trim());
			}
			// After clearing, the next login needs both halves again. A second token that arrives
			// before the user info overwrites the first one.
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
        // The password is the MD5 of fb_info wrapped in a fixed prefix and suffix, and
        // registration builds the same value.
        dic.Add("password", DRAVEVANHelper.Md5Sum("<PASSWORD_SALT_PREFIX>" + fb_info + "<PASSWORD_SALT_SUFFIX>"));
        dic.Add("v", GameVersionstr);
        // The signature hashes the username, a fixed salt and the password hash together.
        dic.Add("e", DRAVEVANHelper.Md5Sum(fb_info + "<LOGIN_SIGN_SALT>" + DRAVEVANHelper.Md5Sum("<PASSWORD_SALT_PREFIX>" + fb_info + "<PASSWORD_SALT_SUFFIX>")));
        string url = DRAVEVANHelper.DataToUrl(GameDefines.DRAVEVANAcountURL, dic);
		// WWW starts the download as soon as it is constructed.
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
		// The registration signature uses the device identifier instead of the password hash.
		dic.Add("e", DRAVEVANHelper.Md5Sum(fb_info + "<REG_SIGN_SALT>" + DRAVEVANHelper.deviceUniqueIdentifier));
		string url = DRAVEVANHelper.DataToUrl(GameDefines.DRAVEVANAcountURL, dic);
		
		Debug.Log("Registering: " + dic["username"]);
		www = new WWW(url);
	}
}
