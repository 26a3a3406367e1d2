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

/// <summary>
/// TB 消息响应，切忌名字不能变
/// 淘宝SDK 使用Sender来指定Object.
/// </summary>
public class TBMessageReceiver : MonoBehaviour
{
#region MonoBehaviour

	// Use this for initialization
	void Start ()
	{
	
	}
	
#endregion

	/// <summary>
	/// Only the updateResult value of the query-style payload reaches the SDK.
	/// </summary>
	void appVersionUpdateDidFinish(string strUpdateNotify)
    {
        TBSDK  sdk= PlatformAbstractLayer.Instance.SDK as TBSDK;
		if (sdk != null)
        {  
            string strUpdateResult = DRAVEVANHelper.ParseUrlParaByKey(strUpdateNotify, "updateResult");
            sdk.OnSDKCheckUpdate(strUpdateResult);
        }
        
        UnityNSLogger.Log("tb sdk appVersionUpdateDidFinish:" + strUpdateNotify);
    }
	
	///<Summary>
	///@brief 初始化完毕
	///@param strInitResult: init result。
	///	success—应用列表获取成功
	///	fail—应用列表获取失败
	///	needUpdate—需要应用升级
	///
	///</Summary> 
	void initDidFinish(string param)
	{
		UnityNSLogger.Log("initDidFinish "+param);
        TBSDK  sdk= PlatformAbstractLayer.Instance.SDK as TBSDK;
		if (sdk != null)
        {  
            // The init result is read from the same updateResult key as the update notice; per the
            // summary it is success, fail or needUpdate.
            string strInit = DRAVEVANHelper.ParseUrlParaByKey(param, "updateResult");
            sdk.OnSDKInit(strInit);
        }
	}

	///<Summary>
	///@brief 获取自己redefine账号后得到的code，使用这个code换取用户资源
	///@param strResult: returns code with success, returns null with fail。
	///
	///</Summary> 
	void loginResult(string param)
	{
		UnityNSLogger.Log("loginResult "+param);
        TBSDK  sdk= PlatformAbstractLayer.Instance.SDK as TBSDK;
		if (sdk != null)
        {  
            // Only the redefineRes value is forwarded; the raw payload is only logged.
            string strLoginResult = DRAVEVANHelper.ParseUrlParaByKey(param, "redefineRes");
            sdk.OnLoginRsp(strLoginResult);
        }
	}
	///<Summary>
	///@brief 注销
	///@param strResult: returns 1 with success。
	///
	///</Summary> 
	void logoutResult(string param)
	{
		UnityNSLogger.Log("logoutResult "+param);
		
        TBSDK  sdk= PlatformAbstractLayer.Instance.SDK as TBSDK;
		if (sdk != null)
        {  
            // Logout is forwarded whatever the payload says, so a result other than 1 still logs
            // out.
            sdk.OnLogout();
        }
	}

	///<Summary>
	///@brief 应用离开回调
	///@param strResult: returns 1 with success。
	///
	///</Summary> 
	void leavePlatform(string param)
	{
		UnityNSLogger.Log("leavePlatform "+param);
        TBSDK  sdk= PlatformAbstractLayer.Instance.SDK as TBSDK;
		if (sdk != null)
        {  
            // Unlike the other handlers, the whole payload is passed on unparsed.
            sdk.OnLeavePlatform(param);
        }
	}

	///<Summary>
	///@brief 检查订单成功
	///@param strResult: returns 1 with success。
	///
	///</Summary> 
	void checkOrderSuccess(string param)
	{
		// Order checks and purchase events below are only logged; nothing reaches the SDK.
		UnityNSLogger.Log("checkOrderSuccess "+param);
		
	}
	///<Summary>
	///@brief 检查订单失败
	///
	///</Summary> 
	void checkOrderFail(string param)
	{
		UnityNSLogger.Log("checkOrderFail "+param);
		
	}

	///<Summary>
	///@brief 用户取消充值
	///
	///</Summary> 
	void TBBuyGoodsDidCancelByUser(string param)
	{
		UnityNSLogger.Log("TBBuyGoodsDidCancelByUser "+param);
	}

	///<Summary>
	///@brief 开始充值
	///
	///</Summary> 
	void TBBuyGoodsDidStartRechargeWithOrder(string param)
	{
		UnityNSLogger.Log("TBBuyGoodsDidStartRechargeWithOrder "+param);
	}

	///<Summary>
	///@brief 充值失败
	///
	///</Summary> 
	void TBBuyGoodsDidFailedWithOrder(string param)
	{
		UnityNSLogger.Log("TBBuyGoodsDidFailedWithOrder "+param);
	}

	///<Summary>
	///@brief 充值成功
	///
	///</Summary> 
	void TBBuyGoodsDidSuccessWithOrder(string param)
	{
		UnityNSLogger.Log("TBBuyGoodsDidSuccessWithOrder "+param);
	}
}
