using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Core.DataManager;
using Assets.Core.Network;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.Core.PAL;
using Assets.Core.Helper;


namespace Assets.GameLogic.GameModules.VIPModule
{
    public class VIPManager:System.IDisposable
    {
        private DataManager<VipData> _vipDataMgr = new DataManager<VipData>();
        private DataManager<VipSalaryData> _vipSalaryDataMgr = new DataManager<VipSalaryData>();
        private DataManager<RechargeInfoData> _rechargeInfoDataMgr = new DataManager<RechargeInfoData>();
        private Dictionary<short, VIPInfo> _vipInfos = new Dictionary<short, VIPInfo>();       //所有vip信息
        private List<RechargeShopProduct> _productList = new List<RechargeShopProduct>();    //服务器发送的充值商品信息
        public static int VipLevelCount = 11;                                               //vip等级的总数量

        public delegate void RefreshGiftState();
        public delegate void RefreshVipLevelHandler(int level);

        public event RefreshGiftState refreshGiftStatetHandler;
        public event  RefreshVipLevelHandler refreshVipLevelHandler;

        private VIPManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_IAPSC.CmdValue, new PkgMsgEventHandler(OnWarp));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_IAP_INFOSC.CmdValue, new PkgMsgEventHandler(OnProductInfo));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_BENEFIT_GIFTSC.CmdValue, new PkgMsgEventHandler(OnGetGift));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_BENEFIT_VIP_DAILYSC.CmdValue, new PkgMsgEventHandler(OnGetSalary));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_BENEFIT_SALARY_INFOSC.CmdValue, new PkgMsgEventHandler(OnSalaryInfo));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_91_ORDERSC.CmdValue, new PkgMsgEventHandler(On91ProductOrder));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_PP_ORDERSC.CmdValue, new PkgMsgEventHandler(OnPPProductOrder));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_IPAY_ORDERSC.CmdValue, new PkgMsgEventHandler(OnIAppPayProductOrder));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_MELVERO_ORDERSC.CmdValue, new PkgMsgEventHandler(OnMelveRoProductOrder));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_COMMON_ORDERSC.CmdValue, new PkgMsgEventHandler(OnCommonOrder));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_GPLAY_ORDERSC.CmdValue, new PkgMsgEventHandler(OnGPlayOrder));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_GPLAY_ORDER_CONFIRMSC.CmdValue, new PkgMsgEventHandler(OnGPlayConfirm));
            //talkingData
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_CONSUMESTAT_CONSUMESC.CmdValue, new PkgMsgEventHandler(OnConsumeStat));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_CONSUMESTAT_REWARDSC.CmdValue, new PkgMsgEventHandler(OnConsumeReward));
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_CONSUMESTAT_CHARGEOKSC.CmdValue, new PkgMsgEventHandler(OnChargeOK));

            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC.CmdValue, new PkgMsgEventHandler(OnYingyongbaoOrder));

            _vipDataMgr.Load("Data/VipData");
            _vipSalaryDataMgr.Load("Data/VipSalaryData");
            _rechargeInfoDataMgr.Load("Data/RechargeInfoData");
        }

        private int[] _gifts = new int[VipLevelCount];              //各个级别是否领取过豪华礼包
        private uint _giftState = 0;                               //领取礼包的状态
        private bool _getSalary;                                   //今日是否领取了薪俸
        private int _giftLevel;                                    //记录点击领取的VIP级别

        public int CurrentVipLevel{get;set;}                       //记录现在的VIP等级
        public VIPInfo CurrentVipInfo{get;set;}                    //记录自己当前的VIP信息
        public VIPInfo NextVipInfo{get;set;}                       //记录下一级别的VIP信息
        public int CurrentRecharge{get;set;}                       //记录现在的充值金额      
        public string DesStr{get;set;}                             //记录首次购买说明

        public List<RechargeShopProduct> ProductList
        {
            get { return _productList; }
        }

        /// <summary>
        /// 初始化VIP信息数据
        /// </summary>
        public void InitialInfoData()
        {
            VipData data = null;
            VipSalaryData salaryData = null;
            VIPInfo info = null;
            bool getGift = false;               //判断VIP等级是否领过奖
            bool getSalary = false;             //判断VIP等级是否领过薪俸
            for (int i = 0; i <= VipLevelCount; i++)
            {
                data = _vipDataMgr.GetData((short)i) as VipData;
                salaryData = _vipSalaryDataMgr.GetData((short)i) as VipSalaryData;
                getGift = false;                               
                getSalary=false;   
                info = new VIPInfo(getGift,getSalary,data,salaryData);
                AddDict((short)i, info);
            }
            
            Player player = CharacterManager.Instance.MasterPlayer();
            RefreshVipLevel(player);
        }

        /// <summary>
        /// 添加VIP详细信息到字典中
        /// </summary>
        /// <param name="level"></param>
        /// <param name="info"></param>
        private void AddDict(short level, VIPInfo info)
        {
            _vipInfos[level]= info;
        }

        /// <summary>
        /// 获取Vip等级详细信息
        /// </summary>
        /// <param name="index">Vip等级，用该等级寻找详细信息</param>
        /// <returns></returns>
        public VIPInfo GetVipInfo(short index)
        {
            return _vipInfos[index];
        }

        /// <summary>
        /// 刷新VIP信息
        /// </summary>
        /// <param name="player"></param>
        public void RefreshVipLevel(Player player)
        {
            Player masterPlayer = CharacterManager.Instance.MasterPlayer();
            if (masterPlayer != null)
            {
                int level = (int)masterPlayer.GetAttribute(CProto.CONSTANT.LIFEATT_VIP);
                if (level > CurrentVipLevel)
                {
                    FireRefreshVipLevelEvent(level);
                }
                CurrentVipLevel = level;
                CurrentRecharge = (int)masterPlayer.GetAttribute(CProto.CONSTANT.LIFEATT_CHARGE_GOLD);
                _giftState = masterPlayer.GetAttribute(CProto.CONSTANT.LIFEATT_VIP_GIFT);
                CheckGiftState(_giftState);
                GetSalaryInfo();
            }
            GetCurrentAndNextInfo();
        }
       /// <summary>
       /// 检查帐号状态，判断是否绑定帐号，绑定后显示vip等级
       /// </summary>
       /// <returns></returns>
        public bool CheckAccountState()
        {
            var result = false;
            GameServer server = GameOnlineManager.Instance.ServerManager.CurrentServer;
            if (server.BingAccount == 1)
            {
                result = true;
            }
            return result;
        }
       /// <summary>
       /// 检查帐号状态，判断是否是游客，游客无法充值
       /// </summary>
       /// <returns></returns>
        public bool CheckRegState()
        {
            var result = false;
            int state=PlayerPrefs.GetInt("setting_account_state");
            switch (state)
            {
                case 3:
                    result = true;
                    break;
                case 2:
                    result = false;
                    break;
                case 1:
                    result = true;
                    break;
                case 0:
                    result = false;
                    break;
                case 5:
                    result = true;
                    break;
            }
            return result;
        }
       /// <summary>
       /// 检查VIP各等级是否领取了礼包并设置VIP各等级是否可领取礼包
       /// </summary>
       /// <param name="count">VIP各等级是否领取豪华礼包状态位</param>
        private void CheckGiftState(uint count)
        {
            for (int i = 0; i<VipLevelCount;i++ )
            {
                uint result=(count>>i)&1;
                if (result == 1)
                {
                    _vipInfos[(short)(i + 1)].GetVipGift = true;
                }
                else
                {
                    _vipInfos[(short)(i + 1)].GetVipGift = false;
                }
            }
        }

        /// <summary>
        /// 检查VIP各等级是否可领取薪俸
        /// </summary>
        private void CheckSalaryState()
        {
            for (int i = 1; i <= VipLevelCount; i++)
            {
                if (i != CurrentVipLevel)
                {
                    _vipInfos[(short)i].GetVipSalary = false;
                }
                else
                {
                    _vipInfos[(short)i].GetVipSalary = _getSalary;
                }
            }
        }

        public void CheckVipGuest()
        {
            if (CheckRegState() == false)
            {

                UIMsgCenter.Notify(Localization.GetString("vip_guest"), false);
                return;
            }
        }


        /// <summary>
        /// 获取当前及下一级VIP详细信息
        /// </summary>
        public void GetCurrentAndNextInfo()
        {
            CurrentVipInfo = _vipInfos[(short)CurrentVipLevel];
            int temp = CurrentVipLevel + 1;
            if (temp > VipLevelCount)
            {
                temp = VipLevelCount;
            }
            NextVipInfo = _vipInfos[(short)temp];
        }

        /// <summary>
        /// 把本地的IAP参数发送到服务器处理
        /// </summary>
        /// <param name="str"></param>
        /// <param name="id"></param>
        public void SendReceipt(string str,short id)
        {
            CProto.CMD_TRADE_IAPCS cmd = new CProto.CMD_TRADE_IAPCS();
            cmd.m_dwItemId = (uint)id;
            cmd.m_szReceipt = ConvertToLongBytes(str);
            cmd.m_szReceipt_arraylen = (short)cmd.m_szReceipt.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_IAPCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
            Debug.Log("Send Receipt");
        }
        /// <summary>
        /// 此方法用于把字符串转为UTF8编码的byte[]
        /// </summary>
        /// <returns></returns>
        public byte[] ConvertToLongBytes(string str)
        {
            byte[] bytes = null;
            if (!string.IsNullOrEmpty(str))
            {
                bytes = new byte[str.Length];
                bytes = System.Text.Encoding.UTF8.GetBytes(str);
            }
            return bytes;
        }

        public string ConvertToString(byte[] bytes)
        {
            string str = null;
            if (bytes != null)
            {
                str = System.Text.Encoding.UTF8.GetString(bytes);
            }
            return str;
        }

        public string ConvertToGBKString(byte[] bytes)
        {
            string str = null;
            if (bytes != null)
            {
                str = System.Text.Encoding.GetEncoding("GB2312").GetString(bytes);
            }
            return str;
        }

        /// <summary>
        /// 服务器返回充值结果后刷新VIP信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="msgLen"></param>
        public void OnWarp(ref byte[] data, int msgLen)
        {
            CProto.CMD_TRADE_IAPSC info = new CProto.CMD_TRADE_IAPSC();
            info.Decode(ref data, 0, msgLen); 
            
            Player player = CharacterManager.Instance.MasterPlayer();
            RefreshVipLevel(player);
            if(IAP.Instance!= null)
            {
            }
        }

        public void SendOrder(string appleId)
        {
            Debug.Log("request order");
            CProto.CMD_TRADE_91_ORDERCS cmd = new CProto.CMD_TRADE_91_ORDERCS();
            cmd.m_szProductId = ConvertToLongBytes(appleId);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_91_ORDERCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        public void On91ProductOrder(ref byte[] data, int msgLen)
        {
            Debug.Log("order feedback");
            CProto.CMD_TRADE_91_ORDERSC info = new CProto.CMD_TRADE_91_ORDERSC();
            info.Decode(ref data, 0, msgLen);
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);

            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    Buy91Product(cooOrderSerial, productID, product.BaseData);
                }
            }
        }

        private void Buy91Product(string cooOrderSerial, string productId, RechargeInfoData data)
        {
            Debug.Log("call 91 sdk");
        }

        public void SendPPOrder(string appleId)
        {
            Debug.Log("request order");
            CProto.CMD_TRADE_PP_ORDERCS cmd = new CProto.CMD_TRADE_PP_ORDERCS();
            cmd.m_szProductId = ConvertToLongBytes(appleId);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_PP_ORDERCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        public void OnPPProductOrder(ref byte[] data, int msgLen)
        {
            Debug.Log("order feedback");
            CProto.CMD_TRADE_PP_ORDERSC info = new CProto.CMD_TRADE_PP_ORDERSC();
            info.Decode(ref data, 0, msgLen);
            string productID = ConvertToString(info.m_szProductId);
            int cooOrderSerial = (int)info.m_dwOrderId;
            int roleId = (int)info.m_dwRoleId;
            int zoneId =  info.m_dwZoneId;
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    BuyPPProduct(cooOrderSerial, productID, product.BaseData, roleId, zoneId);
                }
            }
        }


        private void BuyPPProduct(int cooOrderSerial, string productId, RechargeInfoData data, int roleId, int zoneId)
        {
            Debug.Log("call PP sdk");
        }

        /// <summary>
        /// 处理360渠道的充值订单
        /// </summary>
        /// <param name="info"></param>
        private void HandleQH360Order(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback 360");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            string price = (info.m_dwAmount*100).ToString();
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID ;
            string payUrl = string.Empty;
            QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
            if (sdk != null)
            {
                payUrl = sdk.PayUrl;
            }

            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " price " + price);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    BuyQH360Product(cooOrderSerial, price, productID, product.BaseData.Name, extra, payUrl);
                }
            }
        }


        private void BuyQH360Product(string order, string price, string id, string name, string info, string url)
        {
            Debug.Log("call 360 sdk");
            QH360Interface.QH360Pay( order, price, id, name, info, url);

        }

        /// <summary>
        /// 处理越南SGN渠道的充值订单
        /// </summary>
        /// <param name="info"></param>

        private void HandleVietnamLANVANIAOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityEngine.Debug.Log("HandleVietnamLANVANIAOrder");
            string zoneID = info.m_dwZoneId.ToString();
            string roldID = info.m_dwRoleId.ToString();
            string param = roldID + "|" + zoneID + "|" + "LANVANIA";
            UnityEngine.Debug.Log("HandleVietnamLANVANIAOrder message:"+param);
        }

        /// <summary>
        /// 处理越南SGNIOS渠道的充值订单
        /// </summary>
        /// <param name="info"></param>

        private void HandleVietnamSGNIOSOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityEngine.Debug.Log("HandleVietnamLANVANIAOrder");
            string zoneID = info.m_dwZoneId.ToString();
            string roldID = info.m_dwRoleId.ToString();
            string param = roldID + "|" + zoneID + "|" + "LANVANIA_IOS";
            UnityEngine.Debug.Log("HandleVietnamLANVANIAOrder message:"+param);
        }
                

        private void HandleOPPOOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback oppo");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            string price = (info.m_dwAmount*100).ToString();
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId ;

            string payUrl = "http://203.0.113.10:9980/new/interface/oppo/lp_oppo.php";
            OPPOSDK sdk = PlatformAbstractLayer.Instance.SDK as OPPOSDK;
            if (sdk != null)
            {
                payUrl = sdk.PayUrl;
            }            

            string chargeCallbackUrl = string.Empty;
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " price "+ price);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    BuyOPPOProduct(price,payUrl,chargeCallbackUrl, extra, product.BaseData.saledescribe, product.BaseData.Name, "1", "1");
                }
            }
        }
        private void BuyOPPOProduct(string price,string payUrl,string chargeCallbackUrl,string cpInfo,string saledescribe,string Name, string count, string type)
        {
            Debug.Log("call oppo sdk");
            OPPOSDKInterface.OPPOPay(price, payUrl, chargeCallbackUrl, cpInfo, saledescribe, Name, type, count);
        }


        /// <summary>
        /// 处理应用宝渠道的充值订单
        /// </summary>
        /// <param name="info"></param>
        private void HandleYingYongBao(CProto.CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC info)
        {
            UnityEngine.Debug.Log("HandleYingYongBao");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            string amount = info.m_dwCrystal.ToString();
            Player player = CharacterManager.Instance.MasterPlayer();
            string roleId = player.GetRoleDBID().ToString();
            string dravevanZoneId = GameOnlineManager.Instance.ServerManager.CurrentServer.ID.ToString();

            string payZoneId = "1";
            UnityEngine.Debug.Log("HandleYingYongBao:productId=" + productID + " orderid=" + cooOrderSerial + "serverId=" + zoneID + " saveValue=" + amount + " payZoneid=" + payZoneId+" roleid="+roleId+" zoneid="+ dravevanZoneId);
            Byte[] gameCoinResData = new byte[2304];
            for (int i = 0; i < gameCoinResData.Length; i++)
            {
                gameCoinResData[i] = 128;
            }
            YingYongBaoSDK sdk = PlatformAbstractLayer.Instance.SDK as YingYongBaoSDK;
            if (sdk != null)
            {
                sdk.userpayInfo = new Assets.Core.PAL.UserPayInfo();
                sdk.userpayInfo.extend = "orderid:" + cooOrderSerial + "|attazoneid:" + zoneID + "|roleid:" + roleId;
                sdk.userpayInfo.amt = amount;
                sdk.userpayInfo.price = info.m_dwAmount.ToString();
                UnityEngine.Debug.Log("UserPayInfo=" + sdk.userpayInfo.ToString());
                SendYingYongBaoPayInfo(sdk);
                foreach (RechargeShopProduct product in _productList)
                {
                    if (product.ProductID == productID)
                    {
                        BuyYingYongBao(sdk.openId_, sdk.payToken_, "openid", "kp_actoken", payZoneId, sdk.pf_, sdk.pfKey_, amount, false, gameCoinResData);
                    }
                }
            }
        }

        private void SendYingYongBaoPayInfo(YingYongBaoSDK yYB)
        {
            string getUrl = "http://interface.paygate.example/YingYongBao/lp_YingYongBao.php?source=YingYongBao_Pay_Pre&extend=" + yYB.userpayInfo.extend +
                            "&openid=" + yYB.openId_ + "&openkey=" + yYB.accessToken_ + "&pay_token=" + yYB.payToken_ + "&pf=" + yYB.pf_ + "&zoneid=1"  + "&amt=" + yYB.userpayInfo.amt +
                            "&price=" + yYB.userpayInfo.price + "&pfkey=" + yYB.pfKey_;
            UnityEngine.Debug.Log("GetBalanceState:new WWW extend=" + yYB.userpayInfo.extend);
            WWW www = new WWW(getUrl);
        }

        private void PreSendYingYongBaoPayInfo(YingYongBaoSDK yYB)
        {
            string getUrl = "http://203.0.113.11:9980/interface/YingYongBao/lp_YingYongBao.php?source=YingYongBao_Pay_Pre&extend=" + yYB.userpayInfo.extend +
                            "&openid=" + yYB.openId_ + "&openkey=" + yYB.accessToken_ + "&pay_token=" + yYB.payToken_ + "&pf=" + yYB.pf_ + "&zoneid=1" + "&amt=" + yYB.userpayInfo.amt +
                            "&price=" + yYB.userpayInfo.price + "&pfkey=" + yYB.pfKey_;
            UnityEngine.Debug.Log("GetBalanceState:new WWW extend=" + yYB.userpayInfo.extend);
            WWW www = new WWW(getUrl);
        }
        private void BuyYingYongBao(string userId,string userKey,string sessionId,string sessionType,string zoneId,string pf,string pfKey,string saveValue,bool isCanChange,byte[] gameCoinResData)
        {
            #if UNITY_ANDROID && !UNITY_EDITOR
            AndroidJavaObject jo = new AndroidJavaObject("com.attagame.brawlandroid.YingYongbaoPlugin");
            jo.Call("CallPaySDK", userId, userKey, sessionId, sessionType, zoneId, pf, pfKey, saveValue, isCanChange, gameCoinResData);
            #endif
        }


        public void SendGooglePlayOrder(string pID,string signData,string signature)
        {
            Debug.Log("SendGooglePlayOrder order");
            string[] idAndOrder = signData.Split(new string[]{"&&"},StringSplitOptions.None);
            CProto.CMD_TRADE_GPLAY_ORDERCS cmd = new CProto.CMD_TRADE_GPLAY_ORDERCS();
            cmd.m_szProductId = ConvertToLongBytes(pID);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;

            cmd.m_szSignedData = ConvertToLongBytes(idAndOrder[0]);
            cmd.m_szSignedData_arraylen = (short)cmd.m_szSignedData.Length;
            cmd.m_szOrderId = ConvertToLongBytes(idAndOrder[1]);
            cmd.m_szOrderId_arraylen = (short)cmd.m_szOrderId.Length;
            cmd.m_szSignature = ConvertToLongBytes(signature);
            cmd.m_szSignature_arraylen = (short)cmd.m_szSignature.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_GPLAY_ORDERCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        public void OnGPlayOrder(ref byte[] data, int msgLen)
        {
            Debug.Log("OnGPlayOrder");
            CProto.CMD_TRADE_GPLAY_ORDERSC info = new CProto.CMD_TRADE_GPLAY_ORDERSC();
            info.Decode(ref data, 0, msgLen);
            TaiwanInterface.amount = info.m_dwAmount;
            TaiwanInterface.orderID = ConvertToString(info.m_szOrderId);
            TaiwanInterface.productID = ConvertToString(info.m_szProductId);
            TaiwanInterface.GooglePlayVerifyResult(info.m_iStatus == 1);
        }


        public void SendGooglePlayConsume()
        {
            CProto.CMD_TRADE_GPLAY_ORDER_CONFIRMCS cmd = new CProto.CMD_TRADE_GPLAY_ORDER_CONFIRMCS();
            cmd.m_szProductId = ConvertToLongBytes(TaiwanInterface.productID);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;
            cmd.m_szOrderId = ConvertToLongBytes(TaiwanInterface.orderID);
            cmd.m_szOrderId_arraylen = (short)cmd.m_szOrderId.Length;
            cmd.m_dwAmount = TaiwanInterface.amount;
            string temStr = TaiwanInterface.productID + TaiwanInterface.orderID + TaiwanInterface.amount+"GPLAY_SIGN_SALT_PLACEHOLDER";
            string signature = DRAVEVANHelper.Md5Sum(temStr);
            cmd.m_szSignature = ConvertToLongBytes(signature);
            cmd.m_szSignature_arraylen = (short)cmd.m_szSignature.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_GPLAY_ORDER_CONFIRMCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        public void OnGPlayConfirm(ref byte[] data, int msgLen)
        {
            Debug.Log("OnGPlayConfirm");
            CProto.CMD_TRADE_GPLAY_ORDER_CONFIRMSC info = new CProto.CMD_TRADE_GPLAY_ORDER_CONFIRMSC();
            info.Decode(ref data, 0, msgLen);
            TaiwanInterface.GooglePlayConfirm(info.m_iStatus == 1);
        }

        public void SendIAppPayOrder(string appleId)
        {
            Debug.Log("request order");
            CProto.CMD_TRADE_IPAY_ORDERCS cmd = new CProto.CMD_TRADE_IPAY_ORDERCS();
            cmd.m_szProductId = ConvertToLongBytes(appleId);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_IPAY_ORDERCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        public void OnIAppPayProductOrder(ref byte[] data, int msgLen)
        {
            Debug.Log("order feedback");
            CProto.CMD_TRADE_IPAY_ORDERSC info = new CProto.CMD_TRADE_IPAY_ORDERSC();
            info.Decode(ref data, 0, msgLen);
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            string cpPrivateInfo = ConvertToString(info.m_szInfo);
            int amount = (int)info.m_dwAmount;
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    BuyIAppPayProduct(orderId, amount, product.BaseData, cpPrivateInfo);
                }
            }
        }
        private void BuyIAppPayProduct(string orderID, float price, RechargeInfoData data, string cpPrivateInfo)
        {
            Debug.Log("call IAppPay sdk");
        }



        public void SendMelveRoOrder(string appleId)
        {
            Debug.Log("request order appleID " + appleId);
            CProto.CMD_TRADE_MELVERO_ORDERCS cmd = new CProto.CMD_TRADE_MELVERO_ORDERCS();
            cmd.m_szProductId = ConvertToLongBytes(appleId);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_MELVERO_ORDERCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        private void OnMelveRoProductOrder(ref byte[] data, int msgLen)
        {
            Debug.Log("order feedback");
            CProto.CMD_TRADE_MELVERO_ORDERSC info = new CProto.CMD_TRADE_MELVERO_ORDERSC();
            info.Decode(ref data, 0, msgLen);
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            string serverID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            Debug.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyMelveRoProduct(price, product.BaseData, serverID, null);
                }
            }
        }
        private void BuyMelveRoProduct(float price, RechargeInfoData data, string serverID, string cpPrivateInfo)
        {
            Debug.Log("call melvero sdk");
        }

        public void SendCommonOrder(string appleID,CProto.CONSTANT accType)
        {
            Debug.Log("request order appleID " + appleID);
            CProto.CMD_TRADE_COMMON_ORDERCS cmd = new CProto.CMD_TRADE_COMMON_ORDERCS();
            cmd.m_dwSDK = (int)accType;
            cmd.m_szProductId = ConvertToLongBytes(appleID);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_COMMON_ORDERCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        private void OnYingyongbaoOrder(ref byte[] data, int msgLen)
        {
            CProto.CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC info = new CProto.CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC();
            info.Decode(ref data, 0, msgLen);
            int sdk = info.m_dwSDK;
            switch (sdk)
            {
                case (int)CProto.CONSTANT.ACC_TYPE_YINGYONGBAO:
                    HandleYingYongBao(info);
                    break;
            }
        }

        private void OnCommonOrder(ref byte[] data, int msgLen)
        {
            CProto.CMD_TRADE_COMMON_ORDERSC info = new CProto.CMD_TRADE_COMMON_ORDERSC();
            info.Decode(ref data, 0, msgLen);
            switch (info.m_dwSDK)
            {
                case (int)CProto.CONSTANT.ACC_TYPE_XIAOMI:
                    HandleXiaoMiOrder(info);
                    break;
                 case (int)CProto.CONSTANT.ACC_TYPE_DUOKU_NEW:
                    HandleDuoKuOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_DOWNJOY:
                    HandleDownjoyOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_QH360:
                    HandleQH360Order(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_OPPO:
                    HandleOPPOOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_WANDOUJIA:
                    HandleWandoujiaOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_TB:
                    HandleTBProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_UC:
                    HandleUCProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_ANZHI2:
                    HandleAnzhiOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_ANZHI:
                    HandleAnzhiOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_SINA:
                    HandleSINAOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_MELVERO:
                    HandleDianjinMelveRoOrder(info);
                    break;

                case (int)CProto.CONSTANT.ACC_TYPE_DJ:
                    HandleDianjinOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_CW:
                    HandleCWOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_BAIDU:
                    HandleBaiduOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_KUAIYONG:
                    HandleKuaiYongProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_ELMERO:
                    HandleElmeroProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_RUIGAO:
                    HandleRuigaoOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_NINEONE:
                    HandleNineoneOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_DJ91:
                    HandleDJ91Order(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_NAVER:
                    HandleNaverProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_DUOWANKA:
                    HandleDJJProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_FORTUMO:
                    HandleFortumoProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_HW:
                    HandleHuaweiProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_KT:
                    HandleKTProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_LG:
                    HandleLGProductOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_LANVANIA:
                    HandleVietnamLANVANIAOrder(info);
                    break;
                case (int)CProto.CONSTANT.ACC_TYPE_LANVANIA_IOS:
                    HandleVietnamSGNIOSOrder(info);
                    break;                
            }

        }
        private void HandleSINAOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback downjoy");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            long price = info.m_dwAmount * 100;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;

   
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuySINAProduct(price, productID, extra);
                }
            }
        }

        private void BuySINAProduct(long money, string productName, string extInfo)
        {
            Debug.Log("call SINA sdk");
        }

        private void HandleDianjinMelveRoOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback DianjinMelveRo");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount * 10;   //1元=10赚点
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;

            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyDianjinMelveRoProduct(info.m_dwZoneId);
                }
            }
        }

        private void BuyDianjinMelveRoProduct(int sid)
        {
            Debug.Log("call DIANJIN MelveRo sdk");
        }

        private void HandleDianjinOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback Dianjin");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount*10;   //1元=10赚点
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;

            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyDianjinProduct(cooOrderSerial, extra, price);
                }
            }
        }


        private void BuyDianjinProduct(string uRechargeId,string extra,int amount)
        {
            Debug.Log("call DIANJIN sdk");
        }

        private void HandleCWOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback CW");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);

            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID );
                if (product.ProductID == productID)
                {
                    BuyCWProduct(info.m_dwZoneId, extra, price, product.BaseData.Gain.ToString() + Localization.GetString("tips_crystal"));

                }
            }
        }
        private void BuyCWProduct(int serverId,string customInfo,int charge,string productTitle)
        {
            Debug.Log("call CW sdk");
        }



        private void HandleBaiduOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback Baidu");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId;
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);

            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyBaiduProduct(1, price*100, cooOrderSerial, extra, true);
                }
            }
        }
        private void BuyBaiduProduct(int waresid,int price, string orderInfo, string cpInfo, bool misAysn)
        {
            Debug.Log("call Baidu sdk");
        }

        private void HandleRuigaoOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback Ruigao");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);

            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyRuigaoProduct(cooOrderSerial, product.BaseData.Gain.ToString() + Localization.GetString("tips_crystal")  , price , extra);
                }
            }
        }
        private void BuyRuigaoProduct(string orderID, string itemName, int money, string exInfo)
        {
            Debug.Log("call Ruigao sdk");
        }

        private void HandleNineoneOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback Nineone");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = zoneID +"|"+ info.m_dwRoleId;
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);

            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyNineoneProduct(price, cooOrderSerial, product.BaseData.Gain.ToString() + Localization.GetString("tips_crystal"), extra, cooOrderSerial, 1);
                }
            }
        }

        private void BuyNineoneProduct(float money, string orderID, string productName, string extInfo,string ProductID,int num)
        {
            Debug.Log("call Nineone sdk");
        }

        private void HandleDJ91Order(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback DJ91");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = zoneID +"|"+ info.m_dwRoleId;
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);

            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyDJ91Product(price, cooOrderSerial, product.BaseData.Gain.ToString() + Localization.GetString("tips_crystal"), extra, cooOrderSerial, 1);
                }
            }
        }
        
        private void BuyDJ91Product(float money, string orderID, string productName, string extInfo,string ProductID,int num)
        {
            Debug.Log("call DJ91 sdk");
        }
        

        private void HandleHuaweiProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback Huawei");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId;
            Debug.Log(extra);

            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyHuaweiProduct(price + ".00", product.BaseData.Gain.ToString() + Localization.GetString("tips_crystal"), product.BaseData.Gain.ToString() + Localization.GetString("tips_crystal"), extra);
                }
            }
        }
        private void BuyHuaweiProduct(string amount, string productName, string productDesc, string extReserved)
        {
            Debug.Log("call huawei sdk");
        }


        private void HandleXiaoMiOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback xiaomi");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:"+zoneID+"|roleid:"+info.m_dwRoleId+"|guid:"+info.m_dwGuid+"|orderid:"+cooOrderSerial+"|thirdid:"+thirdID+"|productid:"+productID;


            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID "+product.ProductID);
                if (product.ProductID == productID)
                {
                    Player player = CharacterManager.Instance.MasterPlayer();
                    string balance = player.GetAttribute(CProto.CONSTANT.LIFEATT_GOLD).ToString();
                    string vip = player.GetAttribute(CProto.CONSTANT.LIFEATT_VIP).ToString();
                    string lv = player.GetAttribute(CProto.CONSTANT.Version).ToString();
                    string roleID = player.GetRoleDBID().ToString();
                    string roleName = player.Name;
                    string serverName = GameOnlineManager.Instance.ServerManager.CurrentServer.Name;
                    ArmyGroupInfo AGInfo= ArmyGroupManager.Instance.CurrentAGInfo;
                    string party =( AGInfo!=null)? AGInfo.AGName : string.Empty;
                    BuyXiaoMiProduct(price, cooOrderSerial, extra, balance, vip, lv, party, roleName, roleID, serverName);
                }
            }
        }
        private void BuyXiaoMiProduct(int money, string orderID, string cpInfo, string balance, string vip, string lv, string party, string roleName, string roleID, string serverName)
        {
            Debug.Log("call xiaomi sdk");
        }

        private void HandleDuoKuOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback duoku");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;
            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);

            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyDuoKuProduct(10, product.BaseData.Name, cooOrderSerial, price , extra);
                }
            }
        }
        private void BuyDuoKuProduct(int ratio, string productName, string orderID, int amount, string cpInfo)
        {
            Debug.Log("call duoku sdk");
        }

        private void HandleDownjoyOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback downjoy");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            float price = info.m_dwAmount;
            Debug.Log("price" + price);
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;


            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyDownjoyProduct(price, cooOrderSerial, extra);
                }
            }
        }
        private void BuyDownjoyProduct(float money, string productName, string extInfo)
        {
            Debug.Log("call downjoy sdk");
        }

        private void HandleWandoujiaOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback wandoujia");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            long price = Convert.ToInt64(info.m_dwAmount);
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId;

            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyWandoujiaProduct("B2Game", cooOrderSerial, price, extra);
                }
            }
        }
        private void BuyWandoujiaProduct(string gameZone, string gameOrder, long money, string cpInfo)
        {
            Debug.Log("call wandoujia sdk");
        }

        private void HandleAnzhiOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            Debug.Log("order feedback anzhi");
            string productID = ConvertToString(info.m_szProductId);
            string cooOrderSerial = ConvertToString(info.m_szOrderId);
            string zoneID = info.m_dwZoneId.ToString();
            float price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + zoneID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + cooOrderSerial + "|thirdid:" + thirdID + "|productid:" + productID;


            Debug.Log("appleID " + productID + " order " + cooOrderSerial + " serverId " + zoneID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                Debug.Log("productID " + product.ProductID);
                if (product.ProductID == productID)
                {
                    BuyAnzhiProduct(0, price, cooOrderSerial, extra);
                }
            }
        }
        private void BuyAnzhiProduct(int payId, float price, string describeInfo, string extInfo)
        {
            Debug.Log("call Anzhi sdk");
        }

        public void SendTBOrder(string appleId)
        {
            Debug.Log("request order appleID " + appleId);
            CProto.CMD_TRADE_MELVERO_ORDERCS cmd = new CProto.CMD_TRADE_MELVERO_ORDERCS();
            cmd.m_szProductId = ConvertToLongBytes(appleId);
            cmd.m_szProductId_arraylen = (short)cmd.m_szProductId.Length;
            cmd.Cmd = (int)CProto.CMD_TRADE_MELVERO_ORDERCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        private void HandleTBProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback tongbu");
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            string serverID = info.m_dwZoneId.ToString();
            int price = info.m_dwAmount;
            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + serverID + "|roleid:" + info.m_dwRoleId;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                { 
                    Player player = CharacterManager.Instance.MasterPlayer();
                    string balance=player.GetAttribute(CProto.CONSTANT.LIFEATT_GOLD).ToString();
                    string vip = player.GetAttribute(CProto.CONSTANT.LIFEATT_VIP).ToString();
                    string lv = player.GetAttribute(CProto.CONSTANT.Version).ToString();
                    string roleID=player.GetRoleDBID().ToString();
                    string roleName=player.Name;
                    string serverName = GameOnlineManager.Instance.ServerManager.CurrentServer.Name;
                    ArmyGroupInfo AGInfo= ArmyGroupManager.Instance.CurrentAGInfo;
                    string party =(AGInfo!=null)? AGInfo.AGName:string.Empty;
                    BuyTBProduct(orderId, price, extra);
                }
            }
        }
        private void BuyTBProduct(string orderID,int money, string extInfo)
        {
            Debug.Log("call tongbu sdk");
        }

        private void HandleUCProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback uc");
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + serverID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + orderId + "|thirdid:" + thirdID + "|productid:" + productID;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    Player player = CharacterManager.Instance.MasterPlayer();
                    string lv = player.GetAttribute(CProto.CONSTANT.Version).ToString();
                    string roleID = player.GetRoleDBID().ToString();
                    string roleName = player.Name;
                    BuyUCProduct(price, roleID, roleName, lv, (int)info.m_dwGuid, extra);
                }
            }
        }
        private void BuyUCProduct(float price, string roleId, string roleName, string lv, int serverID, string cpPrivateInfo)
        {
            Debug.Log("call uc sdk");
        }
        private void HandleGfanProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback gfan");
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    BuyGfanProduct(product.BaseData.Name, product.BaseData.Name, price * 10, orderId);
                }
            }
        }
        private void BuyGfanProduct(string payName, string payDesc, int money,string orderId)
        {
            Debug.Log("call gfan sdk");
        }

        //快用充值请求已经经服务器，并得到服务器返回的订单号
        private void HandleKuaiYongProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback kuaiyong");
            int roleId = info.m_dwRoleId;
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = orderId + "|" + serverID + "|" + roleId;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    string account = GameOnlineManager.Instance.AccountManager.CurrentAccount.AccountName;
                    BuyKuaiYongProduct(account, serverID, product.BaseData.Name, price, extra);
                }
            }
        }
        private void BuyKuaiYongProduct(string guid, int zoneID, string productName,float money, string orderId)
        {
            Debug.Log("call kuaiyong sdk");
        }

        private void HandleElmeroProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback elmero");
            int roleId = info.m_dwRoleId;
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = serverID + "^" + roleId + "^" + productID ;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    string account = GameOnlineManager.Instance.AccountManager.CurrentAccount.AccountName;
                    BuyElmeroProduct(productID, product.BaseData.Name, orderId, extra);
                }
            }
        }
        private void BuyElmeroProduct(string productID, string productName,string orderID, string cpInfo)
        {
            Debug.Log("call elmero sdk");
        }

        private void HandleNaverProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback naver");
            int roleId = info.m_dwRoleId;
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = serverID + "^" + roleId + "^" + orderId+"^"+price;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    string account = GameOnlineManager.Instance.AccountManager.CurrentAccount.AccountName;
                    BuyNaverProduct(productID, price, extra);
                }
            }
        }
        private void BuyNaverProduct(string productID,int price, string cpInfo)
        {
            Debug.Log("call naver sdk");
        }

        private void HandleDJJProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback DJJ");
            int roleId = info.m_dwRoleId;
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + serverID + "|roleid:" + info.m_dwRoleId + "|guid:" + info.m_dwGuid + "|orderid:" + orderId + "|thirdid:" + thirdID + "|productid:" + productID;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    string account = GameOnlineManager.Instance.AccountManager.CurrentAccount.AccountName;
                    BuyDJJProduct(price, product.BaseData.Name, extra);
                }
            }
        }
        private void BuyDJJProduct(float price, string productName, string cpInfo)
        {
            Debug.Log("call DJJ sdk");
        }

        private void HandleFortumoProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback Fortumo");
            int roleId = info.m_dwRoleId;
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid:" + serverID + "|roleid:" + info.m_dwRoleId;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    BuyFortumoProduct(productID, product.BaseData.Gain.ToString() + Localization.GetString("tips_crystal"), extra);
                }
            }
        }
        private void BuyFortumoProduct(string appleID, string displayString,string productName)
        {
            Debug.Log("call Fortumo sdk");
        }
        private void HandleKTProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order feedback KT");
            int roleId = info.m_dwRoleId;
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid=" + serverID + "|roleid=" + info.m_dwRoleId +  "|orderid=" + orderId + "|amount=" + price;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    string account = GameOnlineManager.Instance.AccountManager.CurrentAccount.AccountName;
                    BuyKTProduct(productID, extra);
                }
            }
        }
        private void BuyKTProduct(string productID, string cpInfo)
        {
            Debug.Log("call KT sdk");
        }
        private void HandleLGProductOrder(CProto.CMD_TRADE_COMMON_ORDERSC info)
        {
            UnityNSLogger.Log("order LG");
            int roleId = info.m_dwRoleId;
            string productID = ConvertToString(info.m_szProductId);
            string orderId = ConvertToString(info.m_szOrderId);
            int serverID = info.m_dwZoneId;
            int price = info.m_dwAmount;

            string thirdID = ConvertToString(info.m_szThirdId);
            string extra = "zoneid=" + serverID + "|roleid=" + info.m_dwRoleId + "|orderid=" + orderId + "|amount=" + price;
            UnityNSLogger.Log("appleID " + productID + " order " + orderId + " serverId " + serverID + " roleID " + info.m_dwRoleId);
            foreach (RechargeShopProduct product in _productList)
            {
                if (product.ProductID == productID)
                {
                    string account = GameOnlineManager.Instance.AccountManager.CurrentAccount.AccountName;
                    BuyLGProduct(productID, extra);
                }
            }
        }
        private void BuyLGProduct(string productID, string cpInfo)
        {
            Debug.Log("call LG sdk");
        }

        /// <summary>
        /// 服务器返回商品信息，创建商品的数据列表
        /// </summary>
        /// <param name="data"></param>
        /// <param name="msgLen"></param>
        public void OnProductInfo(ref byte[] data, int msgLen)
        {
            _productList.Clear();
            CProto.CMD_TRADE_IAP_INFOSC info = new CProto.CMD_TRADE_IAP_INFOSC();
            info.Decode(ref data, 0, msgLen);
            CreateRechargeData(info.m_oItems);
        }

        public void OnSalaryInfo(ref byte[] data, int msgLen)
        {
            CProto.CMD_BENEFIT_SALARY_INFOSC info = new CProto.CMD_BENEFIT_SALARY_INFOSC();
            info.Decode(ref data, 0, msgLen);
            _getSalary = info.m_bVIPSalaryStatus == 1?true:false;
            CheckSalaryState(); 
        }
        public void OnGetGift(ref byte[] data, int msgLen)
        {
            CProto.CMD_BENEFIT_GIFTSC info = new CProto.CMD_BENEFIT_GIFTSC();
            info.Decode(ref data, 0, msgLen);
            if (info.m_bResult == 0)
            {
                _vipInfos[(short)_giftLevel].GetVipGift = false;
                UIMsgCenter.Notify(string.Format(Localization.GetString("vip_getgift"), _giftLevel), false);     
            }
            else if (info.m_bResult == 1)
            {
                UIMsgCenter.Notify(Localization.GetString("bag_full"), false);     
            }
            RefreshPanel((short)_giftLevel);
        }
        public void OnGetSalary(ref byte[] data, int msgLen)
        {
            CProto.CMD_BENEFIT_VIP_DAILYSC info = new CProto.CMD_BENEFIT_VIP_DAILYSC();
            info.Decode(ref data, 0, msgLen);
            if (info.m_bResult == 0)
            {
                _vipInfos[(short)CurrentVipLevel].GetVipSalary = false;
                _getSalary = false;
                UIMsgCenter.Notify(string.Format(Localization.GetString("vip_getsalary"), CurrentVipLevel), false);
            }
            RefreshPanel((short)CurrentVipLevel);
        }

        /// <summary>
        /// 领取豪华礼包
        /// </summary>
        /// <param name="vipLevel">点击了哪一Vip等级</param>
        public void GetGift(int vipLevel)
        {
            _giftLevel = vipLevel;
            CProto.CMD_BENEFIT_GIFTCS cmd = new CProto.CMD_BENEFIT_GIFTCS();
            cmd.m_dwVipLvl = vipLevel;
            cmd.Cmd = (int)CProto.CMD_BENEFIT_GIFTCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }
        /// <summary>
        /// 获取薪俸状态信息
        /// </summary>
        public void GetSalaryInfo()
        {
            CProto.CMD_BENEFIT_SALARY_INFOCS cmd = new CProto.CMD_BENEFIT_SALARY_INFOCS();
            cmd.m_dwVipLvl = (int)CurrentVipLevel;
            cmd.Cmd = (int)CProto.CMD_BENEFIT_SALARY_INFOCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        /// <summary>
        /// 领取薪俸
        /// </summary>
        public void GetSalary()
        {
            CProto.CMD_BENEFIT_VIP_DAILYCS cmd = new CProto.CMD_BENEFIT_VIP_DAILYCS();
            cmd.m_dwVipLvl = CurrentVipLevel;
            cmd.Cmd = (int)CProto.CMD_BENEFIT_VIP_DAILYCS.CmdValue;
            GameOnlineManager.MainConnection.SendMsg(cmd);
        }

        /// <summary>
        /// 创建商品数据列表
        /// </summary>
        /// <param name="items"></param>
        public void CreateRechargeData(CProto.IAPItem[] items)
        {
            RechargeShopProduct shopProduct = null;
            int max = items.Length;
            for (int i = 0; i < max; i++)
            {
                RechargeInfoData data = _rechargeInfoDataMgr.GetData((short)items[i].m_wItemID) as RechargeInfoData;
                if (i == 0)
                {
                    DesStr = data.saledescribe;
                }
                string id = ConvertToString(items[i].m_szIAPId);
                data.Price = items[i].m_dwPrice;
                data.Gain = items[i].m_dwGold;
                data.Discount = ConvertToString(items[i].m_szDiscount);
                data.Name = ConvertToString(items[i].m_szItemName);
                data.SpriteName = ConvertToString(items[i].m_szIcon);
                if (items[i].m_dwShenFlag == 0)
                {
                    shopProduct = new RechargeShopProduct(id, data,false);
                }
                else
                {
                    shopProduct = new RechargeShopProduct(id, data,true);
                }
                _productList.Add(shopProduct);
            }
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_IAPSC.CmdValue, new PkgMsgEventHandler(OnWarp));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_IAP_INFOSC.CmdValue, new PkgMsgEventHandler(OnProductInfo));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_BENEFIT_GIFTSC.CmdValue, new PkgMsgEventHandler(OnGetGift));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_BENEFIT_VIP_DAILYSC.CmdValue, new PkgMsgEventHandler(OnGetSalary));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_BENEFIT_SALARY_INFOSC.CmdValue, new PkgMsgEventHandler(OnSalaryInfo));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_91_ORDERSC.CmdValue, new PkgMsgEventHandler(On91ProductOrder));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_PP_ORDERSC.CmdValue, new PkgMsgEventHandler(OnPPProductOrder));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_IPAY_ORDERSC.CmdValue, new PkgMsgEventHandler(OnIAppPayProductOrder));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_MELVERO_ORDERSC.CmdValue, new PkgMsgEventHandler(OnMelveRoProductOrder));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_COMMON_ORDERSC.CmdValue, new PkgMsgEventHandler(OnCommonOrder));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_GPLAY_ORDERSC.CmdValue, new PkgMsgEventHandler(OnGPlayOrder));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_GPLAY_ORDER_CONFIRMSC.CmdValue, new PkgMsgEventHandler(OnGPlayConfirm));
            //talkingData
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_CONSUMESTAT_CONSUMESC.CmdValue, new PkgMsgEventHandler(OnConsumeStat));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_CONSUMESTAT_REWARDSC.CmdValue, new PkgMsgEventHandler(OnConsumeReward));
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_CONSUMESTAT_CHARGEOKSC.CmdValue, new PkgMsgEventHandler(OnChargeOK));

            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC.CmdValue, new PkgMsgEventHandler(OnYingyongbaoOrder));
            _vipInfos.Clear();
            _productList.Clear();
            _vipInfos = null;
            _productList = null;
        }

        public void FireRefreshGiftStateEvent()
        {
            if (refreshGiftStatetHandler != null)
            {
                refreshGiftStatetHandler.Invoke();
            }
        }
        public void FireRefreshVipLevelEvent(int level)
        {
            if (refreshVipLevelHandler != null)
            {
                refreshVipLevelHandler.Invoke(level);
            }
        }

        public void RefreshPanel(short vipLevel)
        {
            if (VIPShowView.Instance != null)
            {
                VipPanel panel =VIPShowView.Instance.GetCurrentPanel();
                panel.ResetPanel(_vipInfos[vipLevel]);
            }
        }

        /// <summary>
        /// TalkingData消耗统计
        /// </summary>
        /// <param name="data"></param>
        /// <param name="msgLen"></param>
        public void OnConsumeStat(ref byte[] data, int msgLen)
        {
            CProto.CMD_CONSUMESTAT_CONSUMESC info = new CProto.CMD_CONSUMESTAT_CONSUMESC();
            info.Decode(ref data, 0, msgLen);
            string consumePoint = DRAVEVANHelper.ConvertToString(info.m_szConsumePoint);
            TalkingDataFacade.Inst.OnPurchase(consumePoint, info.m_nCount, info.m_nPrice);
        }
        public void OnConsumeReward(ref byte[] data, int msgLen)
        {
            CProto.CMD_CONSUMESTAT_REWARDSC info = new CProto.CMD_CONSUMESTAT_REWARDSC();
            info.Decode(ref data, 0, msgLen);
            string consumePoint = DRAVEVANHelper.ConvertToString(info.m_szConsumePoint);
            TalkingDataFacade.Inst.OnReward(consumePoint, info.m_nAmount);
        }
        public void OnChargeOK(ref byte[] data, int msgLen)
        {
            CProto.CMD_CONSUMESTAT_CHARGEOKSC info = new CProto.CMD_CONSUMESTAT_CHARGEOKSC();
            info.Decode(ref data, 0, msgLen);
            string orderId = DRAVEVANHelper.ConvertToString(info.m_szOrderId);
            string iapId = DRAVEVANHelper.ConvertToString(info.m_szItemName);
            string payType = DRAVEVANHelper.ConvertToString(info.m_szPayType);
            TalkingDataFacade.Inst.OnChargeRequest(orderId, iapId, info.m_nCurrency, "RMB", info.m_nVCurrency, payType);
            TalkingDataFacade.Inst.OnChargeSuccess(orderId);

            //Ngames事件
            UnityNSLogger.Log("BUY");

            NGameInterface.SetCurrenceCodeAndroid("USD");
            NGameInterface.TrackAndroid("purchase", info.m_nCurrency + string.Empty);
            Debug.LogWarning("Platform_NGame+UNITY_IPHONE  Ngames_An_USD_purchase");

        }

        public enum VipFunction
        {
            welfareTimes = 0,
            endBattleTime = 1,
            resetEliteTimes = 2,
            buySPTimes = 3,
            arenaTimes = 4,
            forgeTimes = 5,
            openPracticsMode = 6,
            discountFeatShop = 7,
            disableTacticsCD = 8,
            refreshActivity = 9,
            openTattooOnekey = 10,
            refreshBlackShop = 11,
            disableAutoBattleCD = 12,
            openActivityOnekey = 13,
        }
    }
}
