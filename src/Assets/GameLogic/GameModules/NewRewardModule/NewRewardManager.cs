/*
 * Client side of a timed new-player reward. The constructor registers reply handlers on the main
 * connection, and Dispose removes them. Initialize checks the master player's new-reward step
 * attribute and asks for reward info only when it is nonzero, while GetNewReward sends the claim
 * request. Replies set the Reward list, the availability flag and a cooldown end time on the
 * realtimeSinceStartup clock, then refresh or hide NewRewardBtn and NewRewardUI. Reward starts as
 * five placeholder silver entries until the first info reply replaces it.
 */
using System;
using CProto;
using UnityEngine;
using Object = UnityEngine.Object;
using Assets.Core;
using Assets.Core.Network;

using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.GameOnlineModule;

using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.NewRewardModule
{
	public class NewRewardManager : IDisposable
	{
	    public static int BagCapacity = 6;

        public bool RewardAvailable {
            get 
            {
                return _RewardAvailable;
            }
        }

        /// <summary>
        /// An absolute end time in whole seconds of realtimeSinceStartup, not a remaining duration.
        /// For example, a reply at 50.7s with 120 seconds left stores 170.
        /// </summary>
        public uint CoolDownTime {
            get
            {
                return _toTime;
            }
            set 
            {
                _toTime = value;
            }
        }

        private bool _RewardAvailable = false;

        private uint _toTime;

        public CProto.NewReward[] Reward;

	    public NewRewardManager()
	    {	        
            GameOnlineManager.MainConnection.RegisterMsg(ProtoID.CMD_NEW_REWARD_INFOSC, OnNewRewardInfo);
            GameOnlineManager.MainConnection.RegisterMsg(ProtoID.CMD_NEW_REWARD_GETSC, OnNewRewardGet);
            // Placeholder rewards with ids 0 to 4, each of silver type with value 10, so Reward is
            // never null before the server sends data.
            Reward = new CProto.NewReward[5];
            for(int i=0;i<5;i++)
            {
                CProto.NewReward info = new CProto.NewReward();                
                info.m_bType = (byte)NewRewardType.Silver;
                info.m_nID = (uint)i;
                info.m_nVal = 10;
                Reward[i] = info;
            }
	    }

		public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(ProtoID.CMD_NEW_REWARD_INFOSC, OnNewRewardInfo);
            GameOnlineManager.MainConnection.UnregisterMsg(ProtoID.CMD_NEW_REWARD_GETSC, OnNewRewardGet);
        }

        public void Update()
        {
        }

        public void Initialize()
        {
            Player player = Module<CharacterManager>.Instance.MasterPlayer();
            uint step = player.GetAttribute(CONSTANT.LIFEATT_NEW_REWARD_STEP);
            
            // A step attribute of 0 means no reward, and then no info request is sent.
            _RewardAvailable = step == 0 ? false : true;
            if (_RewardAvailable)
            {
                CMD_NEW_REWARD_INFOCS info = new CMD_NEW_REWARD_INFOCS();
                info.m_dwLevel = (int)player.GetAttribute(CONSTANT.Version);
                info.Cmd = (ushort)ProtoID.CMD_NEW_REWARD_INFOCS;
                GameOnlineManager.MainConnection.SendMsg(info); 
            }
        }

        public void GetNewReward()
        {
            CMD_NEW_REWARD_GETCS proto = new CMD_NEW_REWARD_GETCS();
            proto.m_dwLevel = (int)Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CONSTANT.Version);
            proto.Cmd = (ushort)ProtoID.CMD_NEW_REWARD_GETCS;
            GameOnlineManager.MainConnection.SendMsg(proto); 
        }

        protected void OnNewRewardInfo(ref byte[] data, int msgLen)
        {
            Debug.Log("OnNewRewardInfo");
            CMD_NEW_REWARD_INFOSC proto = new CMD_NEW_REWARD_INFOSC();
            proto.Decode(ref data, 0, msgLen);
            
            Reward = proto.m_astReward;
            float playTime = Time.realtimeSinceStartup;
            // The (uint) cast drops the fraction before the server's remaining time is added.
            _toTime = (uint)playTime + proto.m_wLeftTime;
            
            byte b = proto.m_bResult;
            // Any nonzero result counts as available. The button is refreshed or hidden only if it
            // currently exists.
            _RewardAvailable = b == 0 ? false : true;
            
            if (NewRewardBtn.Instance != null)
            {
                if (_RewardAvailable)
                {
                    NewRewardBtn.Instance.RefreshCD();
                }
                else
                {
                    NewRewardBtn.Instance.Hide();
                }
            }
        }

        protected void OnNewRewardGet(ref byte[] data, int msgLen)
        {
            Debug.Log("OnNewRewardGet");
            CMD_NEW_REWARD_GETSC proto = new CMD_NEW_REWARD_GETSC();
            proto.Decode(ref data, 0, msgLen);

            byte b = proto.m_bResult;
            // Availability is taken from the raw result before the branches run. Success stores
            // the new cooldown and rewards, closes the panel and restarts the button timer. Fail
            // closes both. Full only tells the player the bag is full.
            _RewardAvailable = b == 0 ? false : true;

            if(b == (byte)resultType.Success)
            {
                float playTime = Time.realtimeSinceStartup;
                _toTime = (uint)playTime + proto.m_wLeftTime;
                Reward = proto.m_astReward;
                NewRewardUI.Instance.HideUI();
                NewRewardBtn.Instance.RefreshCD();
            }
            else if (b == (byte)resultType.Fail)
            {        
                NewRewardUI.Instance.HideUI();
                NewRewardBtn.Instance.Hide();
            }
            else if (b == (byte)resultType.Full)
            {
                UIMsgCenter.Notify(Localization.GetString("bag_full"));
            }
        }
        
	}
}
