/*
 * Keeps the sign-in and benefit reward list for the master player in step with the server. Request
 * methods send a benefit command and register a wait for the matching reply. The constructor
 * registers the reply handlers, which decode each reply, rebuild _list or _logInList, update the
 * public state fields and raise the refresh events that views subscribe to. OnBenefitInfo builds
 * the whole reward list, and OnGangSalary and OnSevenDaysGiftGet each change one entry in it. A
 * successful claim in OnBenefitGet calls BenefitInfo again to fetch fresh state. Several handlers
 * also read and drive SignInView directly when it exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Core;
using Assets.Core.Network;
using Assets.Core.DataManager;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.VIPModule;
using Assets.GameLogic.GameModules.SevenDaysGiftModule;
using Assets.GameLogic.GameModules.DungeonModule;
using Assets.GameLogic.GameModules.BibleModule;

namespace Assets.GameLogic.GameModules.BenefitModule
{
	public class BenefitModule : IDisposable {
		#region callback events
		public delegate void RefreshRewardListEventHandler(List<DailyReward> list);
		public event RefreshRewardListEventHandler refreshRewardListEventHandler;

		public delegate void RefreshLogInEventHandler(List<BenefitData> list);
		public event RefreshLogInEventHandler refreshLogInEventHandler;

		public delegate void RefreResultEventHandler();
		public event RefreResultEventHandler refreResultEventHandler;

		#endregion

		#region enums
		/// <summary>
		/// The numeric values are the type bytes sent as m_bType in claim and detail requests and
		/// compared against reply types. LogIn is 2, matching the literal 2 that BenefitLogin and
		/// BenefitDetail send.
		/// </summary>
		public enum RewardType
		{
			Salary = 1,
			Welfare = 3,
			Recharge = 4,//no use
			LogIn  = 2,

			Gift = 100,
			InviteGift = 101,
			GangSalary = 5,
			SevenDaysGift = 6,
		}
		#endregion

		#region private
		private DataManager<BenefitData> _benefitData = new DataManager<BenefitData>();
		private DataManager<TreasureCostData> _treasureCostData = new DataManager<TreasureCostData>();
		private DataManager<ItemData> _itemData = new DataManager<ItemData>();

		/// <summary>
		/// These entries are kept apart from _list so that later handlers can replace, update or
		/// show them without searching the list.
		/// </summary>
		private DailyReward _gangReward;
		private DailyReward _sevenDaysReward;
		private DailyReward _welfareReward;
		/// <summary>
		/// OpenWelfareBox sets this flag, and CheckAndOpenWelfareBox clears it the next time it
		/// runs.
		/// </summary>
		private bool _openWelfareBox;
		#endregion

		#region properties
		/// <summary>
		/// Status bytes are copied from the last info or gang-salary reply. For the login entry,
		/// ResetLogInState maps state 1 to LogIned false and state 2 to LogIned true.
		/// </summary>
		public byte DailyState { get; set; }

		public byte LoginState { get; set; }

		public byte TreasureState { get; set; }

		public byte ChargeState { get; set; }

		public byte GangSalaryState { get; set; }

		public int GangSalaryCount { get; set; }

		public int ToDay { get; set; }

		public bool LogIned { get; set; }

		public uint BuySPCount { get; set; }

		/// <summary>
		/// Returns the live list rather than a copy, so subscribers see later edits. It is null
		/// after Dispose.
		/// </summary>
		public List<DailyReward> List
		{
			get { return _list; }
		}

		public List<BenefitData> LogInList 
		{
			get{ return _logInList; }
		}

        public bool LoginHasShown { get; set; }
		#endregion

		public List<DailyReward> _list = new List<DailyReward>();
		public List<BenefitData> _logInList = new List<BenefitData>();

        /// <summary>
        /// The reply handlers are registered before BenefitInfo sends its request, so the first
        /// info reply already has a handler waiting for it.
        /// </summary>
        public BenefitModule() {
            LoginHasShown = false;

            SceneManager.Instance.SceneLoadedEvent += OnSceneLoaded;

            //load data
            _benefitData.Load("Data/BenefitData");
            _treasureCostData.Load("Data/TreasureCostData");
            _itemData = new DataManager<ItemData>();

            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_BENEFIT_INFOSC, OnBenefitInfo);
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_BENEFIT_DETAILSC, OnBenefitDetail);
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_BENEFIT_GETSC, OnBenefitGet);
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_BENEFIT_BUYSPSC, OnBuySP);
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_BENEFIT_GANG_SALARYSC, OnGangSalary);

            BenefitInfo();
        }

        /// <summary>
        /// Unregisters every handler the constructor registered and drops both lists, so List and
        /// LogInList return null afterwards.
        /// </summary>
        public void Dispose(){
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_BENEFIT_INFOSC, OnBenefitInfo);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_BENEFIT_DETAILSC, OnBenefitDetail);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_BENEFIT_GETSC, OnBenefitGet);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_BENEFIT_BUYSPSC, OnBuySP);
            GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_BENEFIT_GANG_SALARYSC, OnGangSalary);

            _list.Clear();
            _list = null;
    		_logInList.Clear ();
    		_logInList = null;

            SceneManager.Instance.SceneLoadedEvent -= OnSceneLoaded;
	    }

		/// <summary>
		/// Asks the server for the benefit summary of the master player's role and registers a UI
		/// wait for CMD_BENEFIT_INFOSC. The reply is handled in OnBenefitInfo.
		/// </summary>
		public void BenefitInfo(){
			Player player = Module<CharacterManager>.Instance.MasterPlayer ();
			CProto.CMD_BENEFIT_INFOCS request = new CProto.CMD_BENEFIT_INFOCS();
			request.m_dwRoleID = player.GetRoleID() ;
			request.Cmd = CProto.MSG.CMD_BENEFIT_INFOCS;
			GameOnlineManager.MainConnection.SendMsg (request);
			UIMsgCenter.WaitForNetMsg (CProto.MSG.CMD_BENEFIT_INFOSC, 1.5f, 20f);
		}

		public void BenefitDetail(){
			CProto.CMD_BENEFIT_DETAILCS request = new CProto.CMD_BENEFIT_DETAILCS ();
			request.m_bType = 2;
			request.Cmd = CProto.MSG.CMD_BENEFIT_DETAILCS;
			GameOnlineManager.MainConnection.SendMsg (request);
			UIMsgCenter.WaitForNetMsg (CProto.MSG.CMD_BENEFIT_DETAILSC, 1.5f, 20f);
		}

		/// <summary>
		/// Claims the reward that SignInView currently has selected, using its RewardType as the
		/// type byte. Nothing is sent when the view instance is null.
		/// </summary>
		public void BenefitGet(){
			CProto.CMD_BENEFIT_GETCS request = new CProto.CMD_BENEFIT_GETCS();
			if (SignInView.Instance != null) 
			{
				request.m_bType = (byte)SignInView.Instance.CurrentReward.Type;
				request.Cmd = CProto.MSG.CMD_BENEFIT_GETCS;
				GameOnlineManager.MainConnection.SendMsg (request);
				UIMsgCenter.WaitForNetMsg (CProto.MSG.CMD_BENEFIT_GETSC, 1.5f, 20f);
			}
		}

		public void BenefitLogin(){
			CProto.CMD_BENEFIT_GETCS request = new CProto.CMD_BENEFIT_GETCS();

			request.m_bType = 2;
			request.Cmd = CProto.MSG.CMD_BENEFIT_GETCS;
			GameOnlineManager.MainConnection.SendMsg (request);
			UIMsgCenter.WaitForNetMsg (CProto.MSG.CMD_BENEFIT_GETSC, 1.5f, 20f);
		}

		/// <summary>
		/// Rebuilds _list in a fixed order: salary, login, welfare, seven-day gift, invite gift,
		/// gift, gang salary. The salary, welfare, seven-day and invite entries are added only when
		/// their feature switches are on.
		/// </summary>
		private void OnBenefitInfo(ref byte[] data, int msgLen){
			CProto.CMD_BENEFIT_INFOSC benefit = new CProto.CMD_BENEFIT_INFOSC ();
			benefit.Decode (ref data, 0, msgLen);

			BuySPCount = benefit.m_dwBuySPCount;

			// Clearing first means no entry from the previous reply survives, including a gang
			// entry already updated by OnGangSalary.
			_list.Clear ();

            int level = (int)Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.Version);
            int vipLevel = Module<VIPManager>.Instance.CurrentVipLevel;

            DailyReward reward = null;

			//sin salary
            DailyState = benefit.m_bDailyStatus;
            reward = null;
            reward = new DailyReward (BenefitModule.RewardType.Salary, level, 0, 0, "main_benefits", vipLevel, 0, null,
			                         "OnSalary", DailyState, Localization.GetString ("signin_salary"));
            if (CheckOpen(18))
            {
                _list.Add(reward);
            }

			//sign login
            LoginState = benefit.m_bLoginStatus;
            reward = null;
			reward = new DailyReward (BenefitModule.RewardType.LogIn, level, 0, 0, "signin_login", vipLevel, 0, null,
			                         "OnLogIn", LoginState, Localization.GetString ("signin_login"));
            _list.Add(reward);

			//sign welfare
            TreasureState = benefit.m_bTreasureStatus;
            reward = null;
            // Only a treasure count from 1 to 500 gets a priced entry. Any other count gives an
            // entry forced to state 2 with zero cost.
            if (benefit.m_bTreasureCount >= 1 && benefit.m_bTreasureCount <= 500) 
			{
				//get max
				int maxTreasure = Module<VIPManager>.Instance.CurrentVipInfo.BasData.welfareTimes;
				// The cost row id is welfareTimes minus the count plus one. With welfareTimes 5
				// and m_bTreasureCount 5 the id is 1, and with a count of 1 it is 5. The
				// subtraction is done in long and then truncated to short.
				TreasureCostData costData = _treasureCostData.GetData((short)(maxTreasure - (long)benefit.m_bTreasureCount + 1)) as TreasureCostData;
				reward = new DailyReward (BenefitModule.RewardType.Welfare, level, 0, costData.consumeGold, "sign_welfare", vipLevel, (int)benefit.m_bTreasureCount, null,
				                         "OnWelfare", TreasureState, Localization.GetString ("signin_welfare"));
			}
			else
			{
				reward = new DailyReward (BenefitModule.RewardType.Welfare, level, 0, 0, "sign_welfare", vipLevel, 0, null,
				                         "OnWelfare", 2, Localization.GetString ("signin_welfare"));
			}
            // The welfare entry is stored even when bit 19 keeps it out of the list, so
            // CheckAndOpenWelfareBox can still show it.
            _welfareReward = reward;
            if (CheckOpen(19))
            {
                _list.Add(reward);
            }

            // If the welfare box is showing for the welfare reward, it is refreshed with the new
            // entry. Once the new state is 2, it is closed with a notice instead.
            if (SignInView.Instance != null && SignInView.Instance.CurrentReward != null && reward != null && SignInView.Instance.Box.Shown()) 
            {
                if (SignInView.Instance.CurrentReward.Type == BenefitModule.RewardType.Welfare && reward.state != 2)
                    SignInView.Instance.Box.Show(reward);
                else if (SignInView.Instance.CurrentReward.Type == BenefitModule.RewardType.Welfare && reward.state == 2)
                {
                    UIMsgCenter.Notify(Localization.GetString("signin_notify"), false);
                    SignInView.Instance.Box.Show(false);
                }
            }


			//SevenDays to back
			uint sevenDays = Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_SEVENDAY_COUNT);
			// The seven-day entry is added only while OpenFunction[4] is non-zero and the
			// seven-day attribute is below 7. Its state comes straight from the reply.
			if (Module<GameSettingModule.GameSettingModule>.Instance.OpenFunction[4] != 0 && sevenDays < 7)
			{
				reward = null;
				reward = new DailyReward (BenefitModule.RewardType.SevenDaysGift, level, 0, 0, "main_gift", vipLevel, 0, null,
				                         "OnSevenDaysGift", benefit.m_bSevendaysStatus, Localization.GetString ("mainui_sevendaysgift"));
				_sevenDaysReward = reward;
				_list.Add (_sevenDaysReward);
			}
			//gift
			if (Module<GameSettingModule.GameSettingModule>.Instance.OpenFunction [3] != 0)
			{
				reward = null;
				reward = new DailyReward (BenefitModule.RewardType.InviteGift, level, 0, 0, "signin_giftbag", vipLevel, 0,
				     null, "OnInviteGift", 1, Localization.GetString ("invitegift_title"));
				_list.Add (reward);
			}

			reward = null;
			reward = new DailyReward (BenefitModule.RewardType.Gift, level, 0, 0, "signin_giftbag", vipLevel, 0,
			                         null, "OnGift", 1, Localization.GetString ("signin_gift"));
			_list.Add (reward);
			reward = null;
			// This is a placeholder with state 0 and a zero amount. OnGangSalary swaps in the real
			// values when its reply arrives.
			reward = new DailyReward (BenefitModule.RewardType.GangSalary, level, 0, 0, "main_armygroup", vipLevel, 0, null,
			                         "OnAGSalary", 0, Localization.GetString ("armygroup_salary"));
			_gangReward = reward;
			_list.Add (_gangReward);

			// This call must come after _list is filled, because it reads the login entry's state
			// from the list.
			ResetLogInState ();

			FireRefreshListEvent ();
		}

        /// <summary>
        /// Tests one bit of the feature attribute. With the attribute at 0x80000 (only bit 19 set),
        /// index 19 returns true and index 18 returns false.
        /// </summary>
        private bool CheckOpen(int index)
        {
            uint attr = Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_TURNON_FEATURE);
            uint isOpen = (attr >> index) & 1;
            if (1 == isOpen)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Replaces the gang-salary entry with one carrying the reply's amount and state. Because
		/// the entry is removed and re-added, it moves to the end of _list.
		/// </summary>
		private void OnGangSalary(ref byte[] data, int msgLen){
			CProto.CMD_BENEFIT_GANG_SALARYSC salary = new CProto.CMD_BENEFIT_GANG_SALARYSC ();
			salary.Decode (ref data, 0, msgLen);

			GangSalaryState = salary.m_bSalaryStatus;
			GangSalaryCount = salary.m_dwSalary;

            int level = (int)Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.Version);
            int vipLevel = Module<VIPManager>.Instance.CurrentVipLevel;
			DailyReward reward = null;

			//armygroup salary
			reward = new DailyReward (BenefitModule.RewardType.GangSalary, level, GangSalaryCount, 0, "main_armygroup", vipLevel, 0, null,
			                         "OnAGSalary", GangSalaryState, Localization.GetString ("armygroup_salary"));
			_list.Remove (_gangReward);
			_gangReward = reward;
			_list.Add (_gangReward);

			FireRefreshListEvent ();
		}

		/// <summary>
		/// Fills _logInList with rows 1 to 7 of the benefit table and stores the login day count. A
		/// reply of type 2 is always accepted, and any other type only when it equals the reward
		/// SignInView has selected. Either way, the open view is then asked to send its list
		/// request.
		/// </summary>
		private void OnBenefitDetail(ref byte[] data, int msgLen){
			CProto.CMD_BENEFIT_DETAILSC module = new CProto.CMD_BENEFIT_DETAILSC ();
			module.Decode (ref data, 0, msgLen);
			_logInList.Clear ();
			if (module.m_bType == 2) 
			{
				for (int i = 0; i < 7; i++) 
				{
					BenefitData dailyData = _benefitData.GetData ((short)(i + 1)) as BenefitData;
					_logInList.Add (dailyData);
				}
				ToDay = module.m_bLoginDays;
				FireRefreshLogInEvent ();
				if (SignInView.Instance != null)
				{
					SignInView.Instance.SendListRequest ();
				}
			}
			else if (SignInView.Instance != null && module.m_bType == (byte)SignInView.Instance.CurrentReward.Type)
			{
				for (int i = 0; i < 7; i++) 
				{
					BenefitData dailyData = _benefitData.GetData ((short)(i + 1)) as BenefitData;
					_logInList.Add (dailyData);
				}
				ToDay = module.m_bLoginDays;
				FireRefreshLogInEvent ();

				SignInView.Instance.SendListRequest ();
			}
		}

		private void OnBenefitGet(ref byte[] data, int msgLen){
			CProto.CMD_BENEFIT_GETSC module = new CProto.CMD_BENEFIT_GETSC ();
			module.Decode (ref data, 0, msgLen);
			// A result of 1 stops here with a bag-full notice and no refresh.
			if (module.m_bResult == 1)//bag full
			{					
				string msg = Localization.GetString ("bag_full");
				UIMsgCenter.Notify (msg, false);
				return;
			}
			// A successful claim of type 2 is processed even when no view is open: the result
			// event fires and the summary is requested again.
			if (module.m_bType == 2 && module.m_bResult == 0)
			{
				FireResultEvent ();
				BenefitInfo ();
			} 
			else if (SignInView.Instance != null && SignInView.Instance.CurrentReward != null && module.m_bType == (byte)SignInView.Instance.CurrentReward.Type && module.m_bResult == 0 )
			{
				if (module.m_bType == 2)
					FireResultEvent ();
				else if(module.m_bType == 3)
				{
					UIMsgCenter.Notify (Localization.GetString ("signin_welfaresuccess"), false);
					AudioManager.Instance.PlayEffect("E21", false, 1f, 1f);
				} else if(module.m_bType == 1)
				{
					UIMsgCenter.Notify (Localization.GetString ("signin_salarysuccess"), false);
					AudioManager.Instance.PlayEffect("E21", false, 1f, 1f);
				} else if(module.m_bType == 5)
				{
					UIMsgCenter.Notify (Localization.GetString ("signin_agsalarysuccess"), false);
					AudioManager.Instance.PlayEffect("E21", false, 1f, 1f);
				}
				BenefitInfo ();
			} 
		}

		/// <summary>
		/// Each Fire method invokes its event only when it has subscribers, so calling one with no
		/// listeners does nothing.
		/// </summary>
		public void FireRefreshListEvent()
		{
			if (refreshRewardListEventHandler != null)
			{
				refreshRewardListEventHandler (List);
			}
		}

		public void FireRefreshLogInEvent()
		{
			if (refreshLogInEventHandler != null)
			{
				refreshLogInEventHandler (_logInList);
			}
		}

		public void FireResultEvent()
		{
			if (refreResultEventHandler != null)
			{
				refreResultEventHandler ();
			}
		}

		/// <summary>
		/// haveBuy is sent as the count. OnBuySP stores the server's count only when the result is
		/// 0; any other result changes nothing and shows no notice.
		/// </summary>
		public void BuySP(uint haveBuy){
			CProto.CMD_BENEFIT_BUYSPCS request = new CProto.CMD_BENEFIT_BUYSPCS ();
			request.m_dwCount = haveBuy;
			request.Cmd = CProto.MSG.CMD_BENEFIT_BUYSPCS;
			GameOnlineManager.MainConnection.SendMsg (request);
			UIMsgCenter.WaitForNetMsg (CProto.MSG.CMD_BENEFIT_BUYSPSC, 2f, 60f);
		}

		private void OnBuySP(ref byte[] data, int msgLen){
			CProto.CMD_BENEFIT_BUYSPSC module = new CProto.CMD_BENEFIT_BUYSPSC ();
			module.Decode (ref data, 0, msgLen);
			if (module.m_bResult == 0)
			{
				BuySPCount = module.m_dwCount;
				string msg = string.Format (Localization.GetString("vip_getsp"), 40);
				UIMsgCenter.Notify (msg, false);
			}
		}

        /// <summary>
        /// Called after a seven-day gift is taken. The last gift removes the entry from _list, any
        /// other gift marks it state 2 in place, and in both cases the list event fires.
        /// </summary>
        public void OnSevenDaysGiftGet(bool isLastOne)
        {
            if (isLastOne)
            {
                _list.Remove(_sevenDaysReward);
            }
            else
            {
                _sevenDaysReward.state = 2;
            }
            FireRefreshListEvent();
        }

        //welfare
        public bool CheckWelfareOpen()
        {
            return CheckOpen(19);
        }

        /// <summary>
        /// Only records the request and asks MainUI to show the SignIn block. The box itself opens
        /// when CheckAndOpenWelfareBox runs later.
        /// </summary>
        public void OpenWelfareBox()
        {
            _openWelfareBox = true;
            MainUI.Instance.ShowUIBlock("SignIn", true);
        }

        public void CheckAndOpenWelfareBox()
        {
            if (_openWelfareBox)
            {
                // The flag is cleared before the view check, so a request made while no SignInView
                // exists is dropped rather than kept.
                _openWelfareBox = false;
                if (SignInView.Instance != null)
                {
                    SignInView.Instance.CurrentReward = _welfareReward;
                    SignInView.Instance.Box.Show(_welfareReward);
                }
            }
        }

        //LogIn

        private void ResetLogInState()
        {
            // Only the login entry is examined. State 1 sets LogIned to false, state 2 sets it to
            // true, and any other state leaves the previous value.
            foreach (DailyReward dailyReward in List)
            {
                if (dailyReward.Type == RewardType.LogIn)
                {
                    if (dailyReward.state == 1)
                    {
                        LogIned = false;
                    }
                    else if (dailyReward.state == 2)
                    {
                        LogIned = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each scene load until the game reaches the main city or a dungeon, then
        /// unsubscribes itself. This means the login prompt is considered at most once.
        /// </summary>
        private void OnSceneLoaded(string sceneName)
        {
            if (LoginHasShown)
                return;
            string stateName = StateManager.Instance.CurrentStateName;
            if (stateName == "InMainCityState" || stateName == "DungeonState")
            {
                uint sevenDays = Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_SEVENDAY_COUNT);
                // While the seven-day gift is still pending nothing is shown here. Otherwise
                // LogInRewardUI opens when the registered module's LogIned is false.
                if (Module<GameSettingModule.GameSettingModule>.Instance.OpenFunction[4] != 0 && sevenDays < 7 && Module<SevenDaysGiftManager>.Instance.GiftGotten == false)
                {
                }
                else if(Module<BenefitModule>.Instance.LogIned == false){
                    MainUI.Instance.ShowUIBlock("LogInRewardUI", true);
                }

                SceneManager.Instance.SceneLoadedEvent -= OnSceneLoaded;
            }
        }
	}
}
