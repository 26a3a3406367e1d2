/*
 * Completes a LINE login. loginSuccess reads uid and accessToken from the JSON message and starts
 * a coroutine that checks them with the game's account server. When the server answers with ret 0,
 * uid, token and ticket go to ThailandLineSDK, and any other outcome goes through loginFail, which
 * returns the login UI to its Login state. The profile, friend and message callbacks only log.
 */
using UnityEngine;
using System.Collections;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

using ProtoBuf;
using LitJson;
using Assets.GameLogic;
using Assets.Core.PAL;
public class ThailandLineMessageReceiver : MonoBehaviour
{
	
	public void loginSuccess(string message)
	{
		JsonData data = JsonMapper.ToObject(message);
		string id = (string)data ["uid"];
		string accessTokenMessage = (string)data ["accessToken"];
		// The server check runs as a coroutine, so this callback returns before any answer
		// arrives.
		StartCoroutine(GetServerAnswer(id, accessTokenMessage));
	}

	public void loginFail(string message)
	{
		Debug.Log("loginFail:" + message);
		// Putting the UI back into its Login state lets the player try again.
		LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
	}

	public void getMyProfileSuccess(string Message)
	{
		Debug.Log("getMyProfileSuccess:" + Message);

		
	}

	public void getMyProfileFail(string Message)
	{
		Debug.Log("getMyProfileFail:" + Message);
	}

	public void getFriendMessageSuccess(string message)
	{

		Debug.Log("getFriendMessage:" + message);
		
	}

	public void getFriendMessageFail(string message)
	{
		Debug.Log("getFriendMessageFail:" + message);
	}

	public void sendMessageSuccess(string message)
	{
		Debug.Log("sendMessageSuccess:" + message);
	}

	public void sendMessageFail(string message)
	{
		Debug.Log("sendMessageFail:" + message);
	}





	IEnumerator GetServerAnswer(string id, string accessTokenMessage)
	{
        // The access token is percent-escaped for the query string, while the uid is appended as
        // it is.
        string url = "http://203.0.113.10:9980/new/access.php?method=line&str="+System.Uri.EscapeDataString(accessTokenMessage)+"&uid="+id;
		WWW www = new WWW(url);

		// Suspends the coroutine until the request finishes or fails.
		yield return www;
		if (www.isDone && www.error == null)
		{
			JsonData receiveMsg = JsonMapper.ToObject(www.text);
			// A ret of 0 means the server accepted the login, and any other value is treated as
			// failure.
			int ret = (int)receiveMsg["ret"];
			if (ret == 0)
			{
				Assets.Core.PAL.SDK.ThailandLineSDK sdk = PlatformAbstractLayer.Instance.SDK as Assets.Core.PAL.SDK.ThailandLineSDK;
				if (sdk != null)
				{
					// The uid is passed as both the first and the second argument, and the ticket
					// comes from the nested "data" object.
					sdk.OnLonginRsp(id, id, accessTokenMessage, (string)receiveMsg["data"]["ticket"]);
				}
			}
			else
			{
				// The whole response body becomes the failure message.
				loginFail(www.text);
			}
		}
		else
		{
			// Network failures pass the WWW error text instead.
			loginFail(www.error);
		}


	}

}
