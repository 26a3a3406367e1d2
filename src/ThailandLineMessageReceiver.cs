using UnityEngine;
using System.Collections;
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
using Assets.Core.Res;
using Assets.Core.Scenes;
using Assets.Core.Support;
using Assets.GameLogic.GameModules.Ui;
using Assets.GameLogic.UI.MainMenu;
using ProtoBuf;
using LitJson;
using Assets.GameLogic;
using Assets.GameLogic.Building;
using Assets.GameLogic.GameModules.User.Data;
using Assets.GameLogic.Sound;
using Assets.GameLogic.TaskSystem.Condition;
using Assets.GameLogic.TaskSystem.Trigger;
using Assets.Core.Encryptation;
using Assets.Core.PAL;
public class ThailandLineMessageReceiver : MonoBehaviour
{
	
	public void loginSuccess(string message)
	{
		JsonData data = JsonMapper.ToObject(message);
		string id = (string)data ["uid"];
		string accessTokenMessage = (string)data ["accessToken"];
		StartCoroutine(GetServerAnswer(id, accessTokenMessage));
	}

	public void loginFail(string message)
	{
		Debug.Log("loginFail:" + message);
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
        string url = "http://203.0.113.10:9980/new/access.php?method=line&str="+accessTokenMessage+"&uid="+id;
		WWW www = new WWW(url);

		yield return www;
		if (www.isDone && www.error == null)
		{
			JsonData receiveMsg = JsonMapper.ToObject(www.text);
			int ret = (int)receiveMsg["ret"];
			if (ret == 0)
			{
			}
		}


	}

}
