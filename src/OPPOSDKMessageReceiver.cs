/*
 * Relays OPPO NearMe callbacks. A successful user-info fetch is forwarded unchanged to OPPOSDK as
 * the login response, and the payment callback shows a localized success or failure notice. The
 * login and user-info failure callbacks do nothing.
 */
using UnityEngine;
using System;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using Assets.Core;
using Assets.Core.PAL;

using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic;



public class OPPOSDKMessageReceiver : MonoBehaviour
{
	void onNearMeLoginCallback(string userInfo)
    {
 
    }

	void onNearMeGetUserInfoFailureCallback()
    {
 
    }

	void onNearMeGetUserInfoOKCallback(string userInfo)
    {
				Debug.Log("oppologin-callback");
		OPPOSDK sdk = PlatformAbstractLayer.Instance.SDK as OPPOSDK;
		if (sdk != null) {
			sdk.OnLoginRsp(userInfo);
			Debug.Log("userInfo" + userInfo);
		}
    }

	void onNearMePaymentCallback(string result)
    {   

		Debug.Log("onNearMePaymentCallback");
        // Only the exact string "true" counts as success, so any other value, including "True",
        // shows the failure notice.
        if (result.Equals("true"))
        {
            UIMsgCenter.Notify(Localization.GetString("buy_success"), false);
        }
        else
        {
            UIMsgCenter.Notify(Localization.GetString("buy_false"), false);
        }

    }

	void onNearMeShowChargeCallback()
    {
		Debug.Log("onNearMeShowChargeCallback");
       
    }
		
	 
	
}
