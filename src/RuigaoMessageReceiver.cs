using UnityEngine;
using Assets.GameLogic.Config;
using Assets.GameLogic.Defines;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.GameOnlineModule.GameWorldModule.Manager;
using Assets.GameLogic.GameModules.GameOnlineModule.GameWorldModule.Manager.Test;
using Assets.GameLogic.GameModules.GameOnlineModule.GameWorldModule.Structure;
using Assets.GameLogic.GameModules.StaticData;
using Assets.GameLogic.GameModules.Ui;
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
using Assets.Core.Encryptation;
using Assets.Core.Localization;
using Assets.Core.Operation;
using Assets.Core.PAL;
using Assets.Core.Res;
using Assets.Core.Scenes;
using Assets.Core.Support;
using Assets.Scripts.Override;
using Assets.Scripts.Utility;
using Assets.Utility;
using Assets.GameLogic.Config;

using Assets.GameLogic.Test;
using Assets.GameLogic.UI;
using CProto;

using ProtoBuf;

using Assets.GameLogic;
using Assets.GameLogic.Building;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.Sound;
using Assets.GameLogic.TaskSystem.Condition;
using Assets.GameLogic.TaskSystem.Trigger;
using Assets.GameLogic.Test;
using Assets.GameLogic.UI;
using Assets.GameLogic.UI.MainMenu;

using Assets.Utility;
using UnityEngine;

/// <summary>
/// RuigaoSDK 消息响应，切忌名字不能变
/// RuigaoSDK 使用Sender来指定Object.
/// </summary>
public class RuigaoMessageReceiver : MonoBehaviour
{
#region MonoBehaviour

	// Use this for initialization
	void Start ()
	{
	
	}
	
#endregion

	///<Summary>
	/// 登陆成功, object的类型为LoginCP
	///</Summary>
	void LOGINSUCCESS(string param)
	{
		Debug.Log("LOGINSUCCESS " + param);
		RuigaoSDK sdk = PlatformAbstractLayer.Instance.SDK as RuigaoSDK;
		if (sdk != null) {
			sdk.OnLoginRsp(param);
		}
	}
	
	///<Summary>
	/// 登陆失败
	///</Summary>
	void LOGINFAIL(string param)
	{
		Debug.Log("LOGINFAIL "+param);
		
	}

	///<Summary>
	/// 取消登陆
	///</Summary>
	void LOGINCANCEL(string param)
	{
		Debug.Log("LOGINCANCEL "+param);
	}

	///<Summary>
	/// 登陆动作完成，不需要关心是成功，失败，取消
	///</Summary>
	void LOGINACTIONEXECUTED(string param)
	{
		Debug.Log("LOGINACTIONEXECUTED "+param);
	}

	///<Summary>
	/// 类型为 RetCode 的枚举
	///</Summary>
	void LOGINERROR(string param)
	{
		Debug.Log("LOGINERROR "+param);
	}

	///<Summary>
	/// 注销成功
	///</Summary>
	void LOGOUTSUCCESS(string param)
	{
		Debug.Log("LOGOUTSUCCESS "+param);
		RuigaoSDK sdk = PlatformAbstractLayer.Instance.SDK as RuigaoSDK;
		if (sdk != null) {
			sdk.OnLogout();
		}
	}

	///<Summary>
	/// 注销失败
	///</Summary>
	void LOGOUTFAIL(string param)
	{
		Debug.Log("LOGOUTFAIL "+param);
	}

	///<Summary>
	/// 注销动作完成，不需要关心是成功，失败，取消
	///</Summary>
	void LOGOUTACTIONEXECUTED(string param)
	{
		Debug.Log("LOGOUTACTIONEXECUTED "+param);
	}

	///<Summary>
	/// 类型为 RetCode 的枚举
	///</Summary>
	void LOGOUTERROR(string param)
	{
		Debug.Log("LOGOUTERROR "+param);
	}

	///<Summary>
	/// 类型为 CallbackInfo
	///</Summary>
	void PAYSUCCESS(string param)
	{
		Debug.Log("PAYSUCCESS "+param);
	}

	///<Summary>
	/// 类型为 CallbackInfo
	///</Summary>
	void PAYCANCEL(string param)
	{
		Debug.Log("PAYCANCEL "+param);
	}

	///<Summary>
	/// 类型为 CallbackInfo
	///</Summary>
	void PAYFAIL(string param)
	{
		Debug.Log("PAYFAIL "+param);
	}

	///<Summary>
	/// 类型为 CallbackInfo
	///</Summary>
	void PAYACTIONEXECUTED(string param)
	{
		Debug.Log("PAYACTIONEXECUTED "+param);
	}

	///<Summary>
	/// 类型为 RetCode 的枚举
	///</Summary>
	void PAYERROR(string param)
	{
		Debug.Log("PAYERROR "+param);
	}
}
