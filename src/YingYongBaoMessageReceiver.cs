/*
 * Handles login and payment results for YingYongBaoSDK. On login success, a coroutine reads open
 * id, user id, pf, pf key, both tokens and nickname from the JSON parameter and sends them with
 * the device address to a game server. A ret of 0 in the reply yields a ticket that is passed with
 * those values to the SDK's OnLonginRsp. A network error or a nonzero ret logs the SDK out, and a
 * nonzero ret also shows a token-error box. A failed login returns the UI to the Login panel, and
 * payment results are only logged.
 */
using System;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Core.PAL;

public class YingYongBaoMessageReceiver : MonoBehaviour
{
    public YingYongBaoMessageReceiver()
    { }
	
	/*
	* @brief 登录请求返回（成功）
	* @param param 登录请求返回(成功)的参数，JSON对象
	*/
	void loginSuccess(string param)
	{
		Debug.Log("YingYongBaoMessageReceiver:loginSuccess");
		// The server check needs a web request, so it runs as a coroutine and the login UI is left
		// unchanged until it finishes.
		StartCoroutine(GetUserID(param));
	}
	
	/*
	* @brief 登录请求返回（失败）
	* @param param 发送请求返回(失败)的参数，JSON对象
	*/
	void loginFail(string param)
	{
		Debug.Log("YingYongBaoMessageReceiver:loginFail " + param);
		// A failed login returns the UI to the Login panel; nothing else is reset.
		LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
	}
	
	/*
	* @brief 支付请求返回（成功）
	* @param param 支付请求返回(成功)的参数，JSON对象
	*/
	void paySuccess(string param)
	{
		Debug.Log("YingYongBaoMessageReceiver:paySuccess" + param);
	}
	
	/*
	* @brief 支付请求返回（失败）
	* @param param 支付请求返回(失败)的参数，JSON对象
	*/
	void payFail(string param)
	{
		Debug.Log("YIngYongBaoReceiver:payFail" + param);
	}
	
	/// <summary>
	/// Sends the stored open id, tokens, pf, pf key and pending pay info (extend, amt, price) with
	/// zone 1 to a server, and only logs ret and msg from its JSON reply; no game state changes.
	/// </summary>
	IEnumerator GetBalanceState()
	{
		Debug.Log ("GetBalanceState");
		//检查同步服务器支付状态
		YingYongBaoSDK yYB = PlatformAbstractLayer.Instance.SDK as YingYongBaoSDK;
		if (yYB != null)
		{
			// 查询余额（拉取已经购买未发货的道具） 
			string url = "http://203.0.113.10:9980/interface/YingYongBao/lp_YingYongBao.php?source=YingYongBao_Pay" +
						"&extend=" + yYB.userpayInfo.extend +
			               			"&openid=" + yYB.openId_ +
						"&openkey=" + yYB.accessToken_ +
						"&pay_token=" + yYB.payToken_ +
						"&pf=" + yYB.pf_ + "&zoneid=1"+
						"&amt=" + yYB.userpayInfo.amt +
						"&price=" + yYB.userpayInfo.price + 
						"&pfkey=" + yYB.pfKey_;
			// Only the text before '?' is logged, which keeps the tokens in the query out of the
			// log.
			Debug.Log("GetBalanceState:new WWW" + url.Split('?')[0]);
			WWW www = new WWW(url); 
			yield return www;
			if (www.isDone)
			{ 
				if (www.error != null)
				{
					UnityNSLogger.Log ("GetBalanceState www.error " + www.error);
				}
				else
				{
					Debug.Log ("GetBalance www.isDone " + www.text);
					JsonData json = JsonMapper.ToObject(www.text);
					int ret = (int)json["ret"];
					if (ret == 0)
					{
						Debug.Log ("GetBalanceState ret=" + ret);
						string msg = (string)json["msg"];
						Debug.Log ("GetBalanceState msg=" + msg);
					} 
				}
			}
		}
	}
	
	IEnumerator GetUserID(string param)
	{
		UnityNSLogger.Log ("GetUserID");
		// Expects each of these keys as a string in the login JSON; all are read before any
		// request is made.
		JsonData json = JsonMapper.ToObject(param);
		string openId = (string)json["openId"];
		string userId = (string)json["userId"];
		string pf = (string)json["pf"];
		string pfKey = (string)json["pfKey"];
		string accessToken = (string)json["accesstoken"];
		string payToken = (string)json["paytoken"];
		string nickName = (string)json["nickName"];
		
		// The first address resolved for this device's host name is sent as userip; which address
		// that is depends on the resolver.
		string userip = Dns.GetHostAddresses(Dns.GetHostName())[0].ToString();
		string url = "http://www.game.example/new/app/access.php?method=YingYongBao&pf="+pf+"&openid="+openId+"&openkey="+accessToken+"&userip="+userip+"&pfkey="+pfKey+"&pay_token="+payToken;
		WWW www = new WWW(url);
		UnityNSLogger.Log ("GetUserID:new WWW " + url.Split('?')[0]);
		yield return www;
		if (www.isDone)
		{ 
			if (www.error != null)
			{
				// A network error logs the SDK out, so the login has to be started again.
				UnityNSLogger.Log ("GetUserID www.error " + www.error);
				YingYongBaoSDK sdk = PlatformAbstractLayer.Instance.SDK as YingYongBaoSDK;
				
				if (sdk != null)
				{
					sdk.Logout ();
				}
			}
			else
			{
				UnityNSLogger.Log ("GetUserID www.isDone");
				JSONObject jo = new JSONObject (www.text);
				// The numeric ret field is cast to int before being compared with 0.
				int ret = (int)jo.GetField ("ret").n;
				if (ret == 0)
				{
					UnityNSLogger.Log ("GetUserID ret=" + ret);
					JSONObject data = jo.GetField("data");
					string ticket = data.GetField ("ticket").str;
					UnityNSLogger.Log ("ret " + ret);
					
					YingYongBaoSDK yingYongBaoSDK = PlatformAbstractLayer.Instance.SDK as YingYongBaoSDK;
		
					if (yingYongBaoSDK != null)
					{
						// Passes the login JSON values plus the server ticket to the SDK.
						yingYongBaoSDK.OnLonginRsp(openId,userId,pf,pfKey,accessToken,payToken,ticket,nickName);
					}
				} 
				else
				{
					Debug.Log ("ret != 0");
					YingYongBaoSDK sdk = PlatformAbstractLayer.Instance.SDK as YingYongBaoSDK;
					
					if (sdk != null)
					{
						sdk.Logout ();
					}
					// A nonzero ret is treated as a token problem: after logout, an OK-only box
					// shows the token-error text.
					UIMsgCenter.MsgBox(Localization.GetString("preload_tokenerror"), UIMsgBox.ButtonType.OK, (UIMsgBox.OnMsgBoxResult)null);
				}
			}
		}
	}
}
