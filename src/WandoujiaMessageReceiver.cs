/*
 * Receives login, logout and payment results for WandoujiaSDK as string-argument methods called by
 * name, and logs each one. Login success hands the string to the SDK's OnLoginRsp and logout
 * success calls OnLogout; every other handler, including all payment results, only logs.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core.PAL;

public class WandoujiaMessageReceiver : MonoBehaviour
{

	void Start()
	{
	}

	#region login
	void LOGINSUCCESS(string param)
	{
		Debug.Log("LOGINSUCCESS " + param);
		// The cast gives null when the active SDK is a different type, so the response is dropped
		// instead of misrouted.
		WandoujiaSDK sdk = PlatformAbstractLayer.Instance.SDK as WandoujiaSDK;
		if (sdk != null)
		{
			sdk.OnLoginRsp(param);
		}
	}
	
	void LOGINFAIL(string param)
	{
		Debug.Log("LOGINFAIL " + param);
	}
	
	void LOGINCANCEL(string param)
	{
		Debug.Log("LOGINCANCEL " + param);
	}
	
	void LOGINACTIONEXECUTED(string param)
	{
		Debug.Log("LOGINACTIONEXECUTED " + param);
	}
	
	void LOGINERROR(string param)
	{
		Debug.Log("LOGINERROR " + param);
	}
	#endregion
	
	#region logout
	void LOGOUTSUCCESS(string param)
	{
		Debug.Log("LOGOUTSUCCESS " + param);
		// Same type check as login: nothing happens unless WandoujiaSDK is the active SDK.
		WandoujiaSDK sdk = PlatformAbstractLayer.Instance.SDK as WandoujiaSDK;
		if (sdk != null)
		{
			sdk.OnLogout();
		}
	}
	
	void LOGOUTFAIL(string param)
	{
		Debug.Log("LOGOUTFAIL " + param);
	}
	
	void LOGOUTACTIONEXECUTED(string param)
	{
		Debug.Log("LOGOUTACTIONEXECUTED " + param);
	}
	
	void LOGOUTERROR(string param)
	{
		Debug.Log("LOGOUTERROR " + param);
	}
	#endregion
	
	#region pay
	void PAYSUCCESS(string param)
	{
		Debug.Log("PAYSUCCESS " + param);
	}
	
	void PAYCANCEL(string param)
	{
		Debug.Log("PAYCANCEL " + param);
	}
	
	void PAYFAIL(string param)
	{
		Debug.Log("PAYFAIL " + param);
	}
	
	void PAYACTIONEXECUTED(string param)
	{
		Debug.Log("PAYACTIONEXECUTED " + param);
	}
	
	void PAYERROR(string param)
	{
		Debug.Log("PAYERROR " + param);
	}
	#endregion
}
