/*
 * Forwards the Sina login callback unparsed to SINASDK. The NearMe-named handlers cast to OPPOSDK,
 * so they forward user info only when the OPPO SDK is the active one. The payment callback only
 * logs.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using Assets.Core;
using Assets.Core.PAL;

using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic;



public class SINASDKMessageReceiver : MonoBehaviour
{
    void onSinaLoginCallback(string userInfo)
    {
        Debug.Log("sina-callback");
        SINASDK sdk = PlatformAbstractLayer.Instance.SDK as SINASDK;
        if (sdk != null)
        {
            sdk.OnLoginRsp(userInfo);
            Debug.Log("userInfo" + userInfo);
        }
    
    }

    
	void onNearMeGetUserInfoFailureCallback()
    {
 
    }

	void onNearMeGetUserInfoOKCallback(string userInfo)
    {
		Debug.Log("oppologin-callback");
		// The cast gives null unless OPPOSDK is active, and then nothing is forwarded.
		OPPOSDK sdk = PlatformAbstractLayer.Instance.SDK as OPPOSDK;
		if (sdk != null) {
			sdk.OnLoginRsp(userInfo);
			Debug.Log("userInfo" + userInfo);
		}
    }

    void onSinaPaymentCallback()
    {

        Debug.Log("onNearMePaymentCallback");
    }



}
