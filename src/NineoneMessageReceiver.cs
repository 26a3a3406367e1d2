using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;
using Assets.Core.PAL;

using CProto;

using ProtoBuf;

using Assets.GameLogic;
using Assets.GameLogic.GameModules.GameOnlineModule;

using UnityEngine;

/// <summary>
/// 91 消息响应，切忌名字不能变
/// </summary>
public class NineoneMessageReceiver : MonoBehaviour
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
		// The payload reaches the SDK unparsed.
		Debug.Log("LOGINSUCCESS "+param);
		// Ignored unless the active SDK is NineoneSDK.
		NineoneSDK sdk = PlatformAbstractLayer.Instance.SDK as NineoneSDK;
		if (sdk != null) {
			sdk.OnLoginRsp(param);
		}
	}
	
	///<Summary>
	/// 登陆失败
	///</Summary>
	void LOGINFAIL(string param)
	{
		// Failure, cancel and error notices are only logged, so the SDK's login state is left as
		// it was.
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
		// Logout success is the only logout notice that reaches the SDK.
		NineoneSDK sdk = PlatformAbstractLayer.Instance.SDK as NineoneSDK;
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
		// Payment outcomes are only logged; none reaches the SDK or the server.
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
