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
/// 360 消息响应，切忌名字不能变
/// </summary>
public class QH360SDKMessageReceiver : MonoBehaviour
{
	private QH360TokenInfo _tokenInfo;
	
	public QH360TokenInfo TokenInfo
	{
		get
		{
			return _tokenInfo;
		}
	}
	
	public static QH360SDKMessageReceiver Instance;
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	
	void  QH360SDKsetTokenInfo(string result)
	{
		UnityEngine.Debug.Log("360sdk call back TokenInfo");
		if (!string.IsNullOrEmpty(result))
		{
			UnityEngine.Debug.Log("360sdk call back TokenInfo");
			_tokenInfo = new QH360TokenInfo(result);
		}
	}
	
	void QH360SDKsetUserInfo(string result)
	{
	
		UnityEngine.Debug.Log("360sdk call back useinfo");
		UnityEngine.Debug.Log(result);
		if (!string.IsNullOrEmpty(result))
		{
			QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
			if (sdk != null)
			{  
				sdk.OnLoginRsp(result);
				UnityEngine.Debug.Log(result);
			}
		}
		
	}

	void QH360SDKClear()
	{
		
	}
	
	void kDJPlatformRegResultNotification (string noti)
	{
		UnityEngine.Debug.Log("kDJPlatformRegResultNotification");
		
	}
	
	void kDJPlatformLoginResultNotification (string noti)
	{
		UnityEngine.Debug.Log("kDJPlatformLoginResultNotification");
		
		
	}
	
	void kDJPlatformLoginGiveupNotification (string noti)
	{
		QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
		if (sdk != null)
		{
			
		}
		UnityEngine.Debug.Log("kDJPlatformLoginGiveupNotification");
		
	}
	
	void kDJPlatformLogotResultNotification (string noti)
	{
		QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
		if (sdk != null)
		{
		}
		
		
	}
	
	void kDJPlatformReadMemberInfoResultNotification (string noti)
	{
		QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
		if (sdk != null)
		{
		}
		UnityEngine.Debug.Log("kDJPlatformReadMemberInfoResultNotification");
		
	}
	
	void kDJPlatformMemberCenterCloseNotification (string noti)
	{
		QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
		if (sdk != null)
		{
		}
		UnityEngine.Debug.Log("kDJPlatformMemberCenterCloseNotification");
		
		
	}
	
	void kDJPlatformPaymentResultNotification (string noti)
	{
		
	}
	
	void kdjPlatformPaymentGiveupNotification (string noti)
	{
		UnityEngine.Debug.Log("kdjPlatformPaymentGiveupNotification");
	}
}
