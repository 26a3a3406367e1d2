/*
 * Manages the activity bulletin board's data over the main network connection. The constructor
 * registers five message handlers and a scene-loaded listener, and Dispose removes the same set,
 * so any new message must be added in both places. Request methods send commands, and the matching
 * On handlers decode replies. They update ABList, ABDetail or the reward-flash flag, then notify
 * listeners through events or the board button. On the first qualifying scene load the manager may
 * open the board UI automatically, after which it stops listening for scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using CProto;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.Core.Network;
using Assets.Core.ResMgr;

namespace Assets.GameLogic.GameModules.ActivityBoardModule
{
    public class ActivityBoardManager : System.IDisposable
    {
        /// <summary>
        /// These ids are sent with requests and also route incoming replies.
        /// CMD_ACTIVITYBOARD_AWARD_SPLASH is only ever received here, never sent.
        /// </summary>
        private const int CMD_ACTIVITYBOARD_LIST = 19013;
        private const int CMD_ACTIVITYBOARD_DETAIL = 19014;
        private const int CMD_ACTIVITYBOARD_AWARD = 19015;
        private const int CMD_ACTIVITYBOARD_AWARD_SPLASH = 19016;
        private const int CMD_ACTIVITYBOARD_TEXT = 19019;

        //活动简报列表
        public List<ActivityBoardInfo> ABList = new List<ActivityBoardInfo>();
        //简报详情数据
        public List<ActivityBoardBlock> ABDetail = new List<ActivityBoardBlock>();

        //是否有奖励未领取
        private bool _isFlash;
        /// <summary>
        /// OnFlash sets this to true when the server reports success for the flash message, and a
        /// successful OnReward clears it.
        /// </summary>
        public bool IsFlash {
            get {
                return _isFlash;
            }
        }

        //首次自动弹出界面
        public bool HasShowedText
        {
            // Starts false in the constructor. Once it is true, OnSceneLoaded skips the automatic
            // display.
            set;
            get;
        }

        /// <summary>
        /// Must be assigned before a successful reward reply arrives, because OnReward calls it
        /// without a null check.
        /// </summary>
        public UIDisableButton BtnDis;

        /// <summary>
        /// 初始化
        /// </summary>
        private ActivityBoardManager() 
        {
            GameOnlineManager.MainConnection.RegisterMsg(CMD_ACTIVITYBOARD_LIST, this.OnList);
            GameOnlineManager.MainConnection.RegisterMsg(CMD_ACTIVITYBOARD_DETAIL, this.OnDetail);
            GameOnlineManager.MainConnection.RegisterMsg(CMD_ACTIVITYBOARD_AWARD, this.OnReward);
            GameOnlineManager.MainConnection.RegisterMsg(CMD_ACTIVITYBOARD_AWARD_SPLASH, this.OnFlash);
            GameOnlineManager.MainConnection.RegisterMsg(CMD_ACTIVITYBOARD_TEXT, OnText);

            HasShowedText = false;
            // This subscription is undone either by Dispose or by OnSceneLoaded removing itself.
            SceneManager.Instance.SceneLoadedEvent += OnSceneLoaded;
        }


        #region===向服务器请求===
        /// <summary>
        /// 活动列表请求
        /// </summary>
        public void RequestList()
        {
            CMD_ACTIVITYBOARD_LISTCS req = new CMD_ACTIVITYBOARD_LISTCS();
            // Uses the master player's role database ID, so the character must already be loaded
            // when this is called.
            uint id = Module<CharacterManager>.Instance.MasterPlayer().GetRoleDBID();
            req.m_dwRoleId = id;
            req.Cmd = CMD_ACTIVITYBOARD_LIST;
            GameOnlineManager.MainConnection.SendMsg(req);

            UIMsgCenter.WaitForNetMsg(CMD_ACTIVITYBOARD_LIST, 1.5f, 20.0f);
        }

        /// <summary>
        /// 公告文本请求
        /// </summary>
        public void RequestText()
        {
            CMD_ACTIVITYBOARD_TEXTCS req = new CMD_ACTIVITYBOARD_TEXTCS();
            req.Cmd = CMD_ACTIVITYBOARD_TEXT;
            GameOnlineManager.MainConnection.SendMsg(req);
        }

        /// <summary>
        /// Decodes the whole message from offset 0. Only a success result replaces the list. On
        /// failure ABList keeps its previous contents and no event fires.
        /// </summary>
        private void OnList(ref byte[] data, int msgLen)
        {
            CMD_ACTIVITYBOARD_LISTSC reqResult = new CMD_ACTIVITYBOARD_LISTSC();
            reqResult.Decode(ref data, 0, msgLen);

            if (reqResult.m_dwResult == (uint)ErrorCode.SUCC)
            {
                ABList.Clear();
                // Copies only the first m_activityInfo_arraylen entries. With a count of 3,
                // exactly three items end up in ABList, whatever the array's size.
                for (int i = 0; i < reqResult.m_activityInfo_arraylen; i++)
                    ABList.Add(reqResult.m_activityInfo[i]);

                // Fired only after the list is rebuilt, so listeners read the new contents.
                FireRefreshABListEvent();
            }
        }

        /// <summary>
        /// 请求详细内容
        /// </summary>
        /// <param name="id">活动号</param>
        public void RequestInfoDetail(uint id)
        {
            CMD_ACTIVITYBOARD_DETAILCS req = new CMD_ACTIVITYBOARD_DETAILCS();
            req.m_dwActivityID = id;
            req.Cmd = CMD_ACTIVITYBOARD_DETAIL;
            GameOnlineManager.MainConnection.SendMsg(req);

            UIMsgCenter.WaitForNetMsg(CMD_ACTIVITYBOARD_DETAIL, 1.5f, 20.0f);
        }

        /// <summary>
        /// Works like OnList but fills ABDetail. On failure it shows a notice, and ABDetail still
        /// holds whatever blocks it held before.
        /// </summary>
        private void OnDetail(ref byte[] data, int msgLen)
        {
            CMD_ACTIVITYBOARD_DETAILSC reqResult = new CMD_ACTIVITYBOARD_DETAILSC();
            reqResult.Decode(ref data, 0, msgLen);

            if (reqResult.m_dwResult == (uint)ErrorCode.SUCC)
            {
                ABDetail.Clear();
                for (int i = 0; i < reqResult.m_blocks_arraylen; i++)
                    ABDetail.Add(reqResult.m_blocks[i]);

                FireRefreshABDetailEvent();
            }
            else
            {
                UIMsgCenter.Notify(Localization.GetString("ab_data_false"), false);
            }
        }

        /// <summary>
        /// The parameters map to activity id, block id and item id. Unlike the list and detail
        /// requests, this one does not call WaitForNetMsg.
        /// </summary>
        public void RequestReward(uint id, uint blockID, uint index)
        {
            CMD_ACTIVITYBOARD_GET_AWARDCS req = new CMD_ACTIVITYBOARD_GET_AWARDCS();
            req.m_dwActivityID = id;
            req.m_dwBlockId = blockID;
            req.m_dwItemId = index;

            req.Cmd = CMD_ACTIVITYBOARD_AWARD;
            GameOnlineManager.MainConnection.SendMsg(req);
        }

        /// <summary>
        /// Compares the result against ActivityBoardCode rather than ErrorCode. Any result other
        /// than the three handled codes produces no feedback.
        /// </summary>
        private void OnReward(ref byte[] data, int msgLen)
        {
            CMD_ACTIVITYBOARD_GET_AWARDSC reqResult = new CMD_ACTIVITYBOARD_GET_AWARDSC();
            reqResult.Decode(ref data, 0, msgLen);

            if (reqResult.m_dwResult == (uint)ActivityBoardCode.SUCC)
            {
                UIMsgCenter.Notify(Localization.GetString("ab_reward_success"), false);
                BtnDis.EnableButton(false, null);

                //重置
                _isFlash = false;
                // ResetBtn runs after the flag is cleared. The null check covers the case where no
                // button instance exists.
                if (ActivityBoardBtn.Instance != null)
                {
                    ActivityBoardBtn.Instance.ResetBtn();
                }
            }
            else if (reqResult.m_dwResult == (uint)ActivityBoardCode.FULL)
            {
                UIMsgCenter.Notify(Localization.GetString("bag_full"), false);
            }
            else if (reqResult.m_dwResult == (uint)ActivityBoardCode.AWARD_FAIL)
            {
                UIMsgCenter.Notify(Localization.GetString("ab_reward_false"), false);
            }
        }

        private void OnFlash(ref byte[] data, int msgLen)
        {
            CMD_ACTIVITYBOARD_AWARD_SPLASHSC reqResult = new CMD_ACTIVITYBOARD_AWARD_SPLASHSC();
            reqResult.Decode(ref data, 0, msgLen);
            // Any result other than SUCC clears the flag, so each flash message overwrites the
            // flag rather than only setting it.
            _isFlash = (reqResult.m_uiResult == (uint)ActivityBoardCode.SUCC) ? true : false;

            if (ActivityBoardBtn.Instance != null)
            {
                ActivityBoardBtn.Instance.ResetBtn();
            }
        }

        /// <summary>
        /// There is no result check here. Every text reply goes as-is to RefreshTextEvent
        /// subscribers, and nothing happens when there are none.
        /// </summary>
        private void OnText(ref byte[] data, int msgLen)
        {
            CMD_ACTIVITYBOARD_TEXTSC reqResult = new CMD_ACTIVITYBOARD_TEXTSC();
            reqResult.Decode(ref data, 0, msgLen);

            if (RefreshTextEvent != null)
                RefreshTextEvent(reqResult);
        }

        #endregion

        #region===事件获取刷新===
        /// <summary>
        /// 更新活动列表
        /// </summary>
        public delegate void RefreshABListEventHandler();

        /// <summary>
        /// 更新文本
        /// </summary>
        public delegate void RefreshTextEventHandler(CMD_ACTIVITYBOARD_TEXTSC info);

        /// <summary>
        /// 更新详细数据内容
        /// </summary>
        public delegate void RefreshABDetailEventHandler();


        public event RefreshABListEventHandler RefreshABListEvent;
        public event RefreshTextEventHandler RefreshTextEvent;
        public event RefreshABDetailEventHandler RefreshABDetailEvent;

        /// <summary>
        /// The null check is needed because in C# an event with no subscribers is null.
        /// </summary>
        public void FireRefreshABListEvent()
        {
            if (RefreshABListEvent != null)
                RefreshABListEvent();
        }


        public void FireRefreshABDetailEvent()
        {
            if (RefreshABDetailEvent != null)
                RefreshABDetailEvent();
        }
        #endregion

        #region===注销===
        /// <summary>
        /// Removes exactly what the constructor added. Removing the scene handler is harmless even
        /// if OnSceneLoaded already removed itself, because removing an absent delegate from an
        /// event does nothing.
        /// </summary>
        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(CMD_ACTIVITYBOARD_LIST, this.OnList);
            GameOnlineManager.MainConnection.UnregisterMsg(CMD_ACTIVITYBOARD_DETAIL, this.OnDetail);
            GameOnlineManager.MainConnection.UnregisterMsg(CMD_ACTIVITYBOARD_AWARD, this.OnReward);
            GameOnlineManager.MainConnection.UnregisterMsg(CMD_ACTIVITYBOARD_AWARD_SPLASH, this.OnFlash);
            GameOnlineManager.MainConnection.UnregisterMsg(CMD_ACTIVITYBOARD_TEXT, OnText);

            SceneManager.Instance.SceneLoadedEvent -= OnSceneLoaded;
        }
        #endregion

        /// <summary>
        /// Runs on every scene load until it unsubscribes. It returns early and stays subscribed
        /// when HasShowedText is true, when the bulletin flag is off, or when the state is neither
        /// InMainCityState nor DungeonState.
        /// </summary>
        private void OnSceneLoaded(string sceneName)
        {
            if (HasShowedText)
                return;

            //标志位未打开
            if (UrlMgr.Instance.CanShowActivityBulletin == false)
                return;

            //主城场景或野外场景才有可能开启
            string stateName = StateManager.Instance.CurrentStateName;
            if (stateName == "InMainCityState" || stateName == "DungeonState")
            {

                uint nDays = Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CONSTANT.LIFEATT_SEVENDAY_COUNT);

                //获取7day前提条件
                bool blocked = (Module<GameSettingModule.GameSettingModule>.Instance.OpenFunction[4] != 0
                    && (nDays < 7 && Module<SevenDaysGiftModule.SevenDaysGiftManager>.Instance.GiftGotten == false))
                    || Module<BenefitModule.BenefitModule>.Instance.LogIned == false;

                // The board is blocked in two cases. The first is when the OpenFunction entry at
                // index 4 is non-zero, fewer than 7 days are counted and the seven-day gift is not
                // yet taken. The second is when the benefit module reports no login. For example,
                // entry 1 with 3 days and the gift not taken is blocked, while the same with 7
                // days is shown if login is true.
                if (!blocked)
                {
                    // Opens the UI only if it is not already open, so a board that is already
                    // showing is not shown again.
                    UIBlock block = MainUI.Instance.GetUIBlock("TransitionActivityBoardUI");
                    if (block == null || block.Opened == false)
                        MainUI.Instance.ShowUIBlock("TransitionActivityBoardUI", true);
                }

                // Unsubscribes in a main city or dungeon state whether or not the board was shown.
                // A blocked first attempt is therefore not retried on later scene loads.
                Assets.Core.SceneManager.Instance.SceneLoadedEvent -= OnSceneLoaded;
            }
        }
 
    }
    }
