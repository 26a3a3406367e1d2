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
