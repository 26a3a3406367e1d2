/*
 * Passes 91 SDK platform notifications to the active Nd91SDK. Each handler casts
 * PlatformAbstractLayer.Instance.SDK to Nd91SDK and only logs when some other SDK is active. The
 * update, login and leave notifications carry URL-style parameter strings, and one key is pulled
 * out of each before it is forwarded. LowMemoryWarning only sets a global flag, and
 * OnApplicationPause relays Unity's pause callback to the SDK.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;
using Assets.Core.Helper;
using Assets.Core.PAL;

using CProto;

using ProtoBuf;

using Assets.GameLogic;
using Assets.GameLogic.GameModules.GameOnlineModule;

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
            // Only the updateResult value goes to the SDK, while the whole notification string is
            // logged.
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
			// The login result is read from the "redefineRes" key, which the leave notification
			// also uses.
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
			// The init notification's content is ignored, and a fixed "ok" is reported.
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
		// This flag is set whichever SDK is active, and nothing here clears it.
		DRAVEVANHelper.LowMemWaring = true;
		Debug.Log(" LowMemoryWarning:");
	}
	
	/// <summary>
	/// Unity calls this with true when the app goes to the background and with false when it
	/// resumes.
	/// </summary>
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
