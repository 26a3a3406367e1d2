/*
 * Receives 360 SDK callbacks and keeps the latest token info. Awake registers the first instance
 * in the static Instance. The token callback parses its result into a QH360TokenInfo that is
 * exposed through TokenInfo, and the user-info callback forwards its raw result to QH360SDK as the
 * login response. The kDJPlatform notifications only log or do nothing. Nothing in this class
 * makes the user-info step wait for the token.
 */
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
/// 360 消息响应，切忌名字不能变
/// </summary>
public class QH360SDKMessageReceiver : MonoBehaviour
{
	/// <summary>
	/// Stays null until a non-empty token result arrives, and each later one replaces it.
	/// </summary>
	private QH360TokenInfo _tokenInfo;
	
	public QH360TokenInfo TokenInfo
	{
		get
		{
			return _tokenInfo;
		}
	}
	
	/// <summary>
	/// Points at the first instance to wake, and this code never resets it.
	/// </summary>
	public static QH360SDKMessageReceiver Instance;
	void Awake()
	{
		// Later instances leave Instance pointing at the first one.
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
		// A null or empty result is ignored, so any earlier token info is kept.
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
		// A null or empty result forwards nothing to the SDK.
		if (!string.IsNullOrEmpty(result))
		{
			QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
			if (sdk != null)
			{  
				// The result is forwarded without parsing.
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
