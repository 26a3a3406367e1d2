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
using Assets.Core.Helper;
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

public class NdMessageReceiver : MonoBehaviour
{
#region MonoBehaviour

	// Use this for initialization
	void Start ()
	{
	
	}
	
#endregion
	void appVersionUpdateDidFinish(string strUpdateNotify)
    {
        Nd91SDK  sdk= PlatformAbstractLayer.Instance.SDK as Nd91SDK;
		if (sdk != null)
        {  
            string strUpdateResult = DRAVEVANHelper.ParseUrlParaByKey(strUpdateNotify, "updateResult");
            sdk.OnSDKCheckUpdate(strUpdateResult);
        }
        
        Debug.Log("91 sdk appVersionUpdateDidFinish:" + strUpdateNotify);
    }

    void kNdCPLoginNotification(string strLoginNotiy)
    {
		Nd91SDK  sdk= PlatformAbstractLayer.Instance.SDK as Nd91SDK;
		if (sdk != null)
	    {  
			string code = DRAVEVANHelper.ParseUrlParaByKey(strLoginNotiy, "redefineRes");
			sdk.OnLoginRsp(code);
		}
		
        Debug.Log("91 sdk login:" + strLoginNotiy);
    }

    void kNdCPInitDidFinishNotification(string strInitNotify)
    {
		Nd91SDK  sdk= PlatformAbstractLayer.Instance.SDK as Nd91SDK;
		if (sdk != null)
		{    
			sdk.OnSDKInit("ok");
		}
        Debug.Log("91 sdk kNdCPInitDidFinishNotification:");
    }

	void kNdCPLeavePlatformNotification(string strLeavePlatform)
	{
		Nd91SDK  sdk= PlatformAbstractLayer.Instance.SDK as Nd91SDK;
		if (sdk != null)
		{
			string leaveres = DRAVEVANHelper.ParseUrlParaByKey(strLeavePlatform, "redefineRes");
			sdk.OnLeavePlatform(leaveres);
		}
		Debug.Log("91 sdk kNdCPLeavePlatformNotification:");
	}
	
	
	void kNdCPSessionInvalidNotification(string strResult)
	{
		Nd91SDK  sdk= PlatformAbstractLayer.Instance.SDK as Nd91SDK;
		if (sdk != null)
		{
			sdk.OnSessionInvalid();
		}
		Debug.Log("91 sdk kNdCPSessionInvalidNotification:");
	}
	//lowMemeory
	void LowMemoryWarning(string strResult)
	{
		DRAVEVANHelper.LowMemWaring = true;
		Debug.Log(" LowMemoryWarning:");
	}
	
	void OnApplicationPause(bool bPause)
	{
		Debug.Log(" OnApplicationPause:"+ bPause);
		
		Nd91SDK  sdk= PlatformAbstractLayer.Instance.SDK as Nd91SDK;
		if (sdk != null)
		{
			sdk.OnApplicationPause(bPause);
		}
	}
}
