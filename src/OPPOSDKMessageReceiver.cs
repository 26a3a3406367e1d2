using UnityEngine;
using System;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using Assets.Core;
using Assets.Core.Accessors;
using Assets.Core.Audio;
using Assets.Core.Effect;
using Assets.Core.Encryptation;
using Assets.Core.Support;
using Assets.Core.Localization;
using Assets.Core.Net;
using Assets.Core.Operation;
using Assets.Core.PAL;
using Assets.Core.Resource;
using Assets.Core.Res;
using Assets.Core.Scenes;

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
using Assets.GameLogic.UI.MainMenu;
using Assets.GameLogic.Test;
using Assets.GameLogic.UI;
using Assets.GameLogic;
using Assets.GameLogic.Building;
using Assets.GameLogic.TaskSystem.Condition;

using Assets.GameLogic.TaskSystem.Trigger;
using Assets.GameLogic.GameModules.UI;

using Assets.GameLogic.UI.MainMenu;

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
