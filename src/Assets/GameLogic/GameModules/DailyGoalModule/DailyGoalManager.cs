/*
 * Tracks the master player's daily activity quests and award tiers, using replies from the server.
 * The constructor loads the quest and award tables, registers three reply handlers and sends a
 * query. The query reply replaces the quest and award arrays, sorts quests by table level and
 * raises RefreshViewEventHandler. Completion replies update one quest and the activity total, and
 * may light the goal button. Award replies mark a tier accepted and raise
 * RefreshGetAwardCellEventHandler. Award entries are matched by item ID, and the award table
 * converts between item IDs and award keys in both directions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.GameLogic.GameModules.DailyGoalModule
{
    public class DailyGoalManager : IDisposable
    {
        private uint _oldLevel;
        private uint _enlivenValue;
        private CProto.SDailyQuest[] _quests;
        private CProto.SDailyAward[] _awards;
        private DataManager<Data.DailyEnlivenQuestData> _questData;
        private DataManager<Data.DailyEnlivenAwardData> _awardData;

        /// <summary>
        /// One flag per award tier, indexed like _awards, recording that the button was already lit
        /// for that tier; entries are only added or set to true, never cleared.
        /// </summary>
        private List<bool> _lightedList = new List<bool>();

        public DailyGoalManager()
        {
            _questData = new DataManager<Data.DailyEnlivenQuestData>();
            _awardData = new DataManager<Data.DailyEnlivenAwardData>();

            _questData.Load("Data/DailyEnlivenQuestData");
            _awardData.Load("Data/DailyEnlivenAwardData");

            // Handlers are registered before EnlivenQuestQuery sends its request; Dispose removes
            // the same three.
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_ENLIVEN_QUEST_QUERYSC, OnEnlivenQuestQuery);
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_ENLIVEN_QUEST_COMPLETESC, OnEnlivenQuestComplete);
            GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_ENLIVEN_GET_AWARDSC, OnEnlivenGetAward);

            EnlivenQuestQuery();


            _oldLevel = Module<CharacterModule.CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.Version);
            _enlivenValue = 50;
            // Until a query reply arrives, the getters expose these locally built values: ten
            // quests with IDs 1 to 10, each available at 3 of 5 completions, and four awards at
            // value 20, the first two flagged accepted.
            _quests = new CProto.SDailyQuest[10];
            _awards = new CProto.SDailyAward[4];

            for (int i = 0; i < 10; ++i)
            {
                CProto.SDailyQuest quest = new CProto.SDailyQuest();
                quest.m_uiAvailable = 1;
                quest.m_uiCompNums = 5;
                quest.m_uiHasCompNums = 3;
                quest.m_uiID = (uint)(i + 1);
                _quests[i] = quest;
            }

            for (int i = 0; i < 4; ++i)
            {
                CProto.SDailyAward award = new CProto.SDailyAward();
                award.m_uiAcceptFlag = (uint)(i < 2 ? 1 : 0);
                award.m_uiAwardValue = 20;
                award.m_uiID = 250;
                _awards[i] = award;
                _lightedList.Add(false);
            }
        }

        public uint OldLevel
        {
            get { return _oldLevel; }
        }

        public uint EnlivenValue
        {
            get { return _enlivenValue; }
        }

        public CProto.SDailyQuest[] Quests
        {
            get { return _quests; }
        }

        public CProto.SDailyAward[] Awards
        {
            get { return _awards; }
        }

        public delegate void RefreshGetAwardCellHandler(uint rewardID);
        public event RefreshGetAwardCellHandler RefreshGetAwardCellEventHandler;

        public delegate void RefreshViewHandler();
        public event RefreshViewHandler RefreshViewEventHandler;

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_ENLIVEN_QUEST_QUERYSC, OnEnlivenQuestQuery);
            GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_ENLIVEN_QUEST_COMPLETESC, OnEnlivenQuestComplete);
            GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_ENLIVEN_GET_AWARDSC, OnEnlivenGetAward);
        }

        /// <summary>
        /// True only when a quest with this ID exists and its m_uiAvailable flag is 1; unknown IDs
        /// give false.
        /// </summary>
        public bool IsItemAvailable(uint id)
        {
            CProto.SDailyQuest quest = FindQuestByID(id);

            return quest != null && quest.m_uiAvailable == 1;
        }

        public Data.DailyEnlivenQuestData GetQuestData(short id)
        {
            return _questData.GetData(id) as Data.DailyEnlivenQuestData;
        }

        private void OnEnlivenQuestQuery(ref byte[] data, int msgLen)
        {

            CProto.CMD_ENLIVEN_QUEST_QUERYSC sc = new CProto.CMD_ENLIVEN_QUEST_QUERYSC();
            sc.Decode(ref data, 0, msgLen);

            // The reply's arrays replace the current ones outright, so arrays taken earlier from
            // Quests or Awards keep the old contents.
            _enlivenValue = sc.m_uiCurEnlivenValue;
            _quests = sc.m_aDailyQuestList;
            _awards = sc.m_aDailyAwardList;

            SortDailyQuest();

            // init list
            for (int index = 0; index < _awards.Length; ++index)
            {
                // Grows _lightedList to at least one flag per award while keeping existing flags,
                // so a tier lit earlier stays lit after a refresh.
                if (_lightedList.Count <= index)
                {
                    _lightedList.Add(false);
                }
            }

            if (RefreshViewEventHandler != null)
            {
                RefreshViewEventHandler();
            }
        }

        private void OnEnlivenQuestComplete(ref byte[] data, int msgLen)
        {
            CProto.CMD_ENLIVEN_QUEST_COMPLETESC sc = new CProto.CMD_ENLIVEN_QUEST_COMPLETESC();
            sc.Decode(ref data, 0, msgLen);
            Data.DailyEnlivenQuestData _data = GetQuestData((short)sc.m_uiQuestID);
            uint playerLv = Module<CharacterModule.CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.Version);
            // Progress is applied only when the player's attribute reaches the quest row's level;
            // otherwise the reply changes nothing and no refresh is raised.
            if (playerLv >= _data.level)
            {
                CProto.SDailyQuest questItem = FindQuestByID(sc.m_uiQuestID);
                // Clamps reported progress to the quest's target: a reported 7 against a target of
                // 5 stores 5.
                questItem.m_uiHasCompNums = sc.m_uiNum > questItem.m_uiCompNums ? questItem.m_uiCompNums : sc.m_uiNum;
                questItem.m_uiAvailable = 1;
                _enlivenValue = sc.m_uiCurToltalEnlivenVal;               
                string _notifyStr =null;
                // A finished quest reports the row's activity value as "+" plus the value; an
                // unfinished one reports progress such as 3/5.
                if (questItem.m_uiHasCompNums == questItem.m_uiCompNums)
                {
                   _notifyStr = string.Format(Localization.GetString("dailygoal_notify"), _data.name, "+" + _data.value + Localization.GetString("dailygoal_enliven"));
                }
                else
                {
                   _notifyStr=string.Format(Localization.GetString("dailygoal_notify"), _data.name, questItem.m_uiHasCompNums + "/" + questItem.m_uiCompNums);
                }
                UIMsgCenter.Notify(_notifyStr);
                
                //换灯光
                for (int i = 0; i < _awards.Length; ++i)
                {
                    // Lights the button for the first tier that the new total reaches and that is
                    // neither accepted nor already lit, then stops, so one reply lights at most
                    // one tier. With a total of 45, thresholds 20, 40 and 60, and only the first
                    // accepted, index 1 is lit.
                    if (_enlivenValue >= _awards[i].m_uiAwardValue && _awards[i].m_uiAcceptFlag != 1 && !_lightedList[i])
                    {
                        if (DailyGoalBtn.Instance != null)
                        {
                            DailyGoalBtn.Instance.HighLight(true);
                        }                    
                        _lightedList[i] = true;
                        break;
                    }
                }

                if (RefreshViewEventHandler != null)
                {
                    RefreshViewEventHandler();
                }
            }
        }

        private void OnEnlivenGetAward(ref byte[] data, int msgLen)
        {

            CProto.CMD_ENLIVEN_GET_AWARDSC sc = new CProto.CMD_ENLIVEN_GET_AWARDSC();
            sc.Decode(ref data, 0, msgLen);

            uint awardID = sc.m_uiAwardID;
            uint result = sc.m_uiResult;

            // Only result 0 maps the reply's award key to an item ID through the award table (the
            // key itself when no row exists). Result 10003 also marks the entry accepted but
            // passes the entry's own m_uiID, and 10002 changes no state.
            if (result == 0)
            {
                CProto.SDailyAward award = FindAwardByID(awardID);
                award.m_uiAcceptFlag = 1;

                Data.DailyEnlivenAwardData itemData = _awardData.GetData((short)awardID) as Data.DailyEnlivenAwardData;

                uint itemID = (uint)(itemData == null ? (int)awardID : itemData.itemID);
                if (RefreshGetAwardCellEventHandler != null)
                {
                    RefreshGetAwardCellEventHandler(itemID);
                }
                UIMsgCenter.Notify(Localization.GetString("dailygoal_succ"));
            }
            else if (result == 10002)
            {
                UIMsgCenter.Notify(Localization.GetString("dailygoal_bag_full"));
            }
            else if (result == 10003)
            {
                CProto.SDailyAward award = FindAwardByID(awardID);
                award.m_uiAcceptFlag = 1;
                if (RefreshGetAwardCellEventHandler != null)
                {
                    RefreshGetAwardCellEventHandler(award.m_uiID);
                }
                UIMsgCenter.Notify(Localization.GetString("dailygoal_repeat"));
            }
            else
            {
               UIMsgCenter.Warning( Localization.GetString("dailygoal_error"));
            }
        }

        public void EnlivenQuestQuery()
        {

            CProto.CMD_ENLIVEN_QUEST_QUERYCS cs = new CProto.CMD_ENLIVEN_QUEST_QUERYCS();
            cs.m_uiUid = 0;
            cs.Cmd = CProto.MSG.CMD_ENLIVEN_QUEST_QUERYCS;
            GameOnlineManager.MainConnection.SendMsg(cs);

            UIMsgCenter.WaitForNetMsg(CProto.MSG.CMD_ENLIVEN_QUEST_QUERYSC, 2f, 60f);
        }

        /// <summary>
        /// Takes an item ID, as held in an award entry's m_uiID, and sends the matching award table
        /// key; when no row has that item ID, the key sent is 0.
        /// </summary>
        public void EnlivenGetAward(uint awardId)
        {
            CProto.CMD_ENLIVEN_GET_AWARDCS cs = new CProto.CMD_ENLIVEN_GET_AWARDCS();
            cs.m_uiAwardID =(uint) GetAwardIDByItemID(awardId);
            cs.Cmd = CProto.MSG.CMD_ENLIVEN_GET_AWARDCS;
            GameOnlineManager.MainConnection.SendMsg(cs);
        }

        /// <summary>
        /// Keeps the last quest with a matching ID, or null when none match.
        /// </summary>
        public CProto.SDailyQuest FindQuestByID(uint questID)
        {
            CProto.SDailyQuest question = null;
            foreach (CProto.SDailyQuest quest in _quests)
            {
                if (quest.m_uiID == questID)
                {
                    question = quest;
                }
            }
            return question;
        }

        /// <summary>
        /// Looks up the award row keyed by awardID and returns the last entry whose m_uiID equals
        /// that row's itemID, or equals awardID itself when no row exists; null if none match.
        /// </summary>
        private CProto.SDailyAward FindAwardByID(uint awardID)
        {
            CProto.SDailyAward award = null;
            foreach (CProto.SDailyAward _award in _awards)
            {
                Data.DailyEnlivenAwardData data = _awardData.GetData((short)awardID) as Data.DailyEnlivenAwardData;
                if (_award.m_uiID == (data == null ? (int)awardID : data.itemID))
                {
                    award = _award;
                }
            }
            return award;
        }


        private void SortDailyQuest()
        {
            if (_quests != null)
            {
                Array.Sort(_quests, new DailyQuestComparer());
            }
        }

        /// <summary>
        /// Scans every table key, converted with Convert.ToInt16, and returns the first key whose
        /// row's itemID equals itemID, or 0 when none does.
        /// </summary>
        private short GetAwardIDByItemID(uint itemID)
        {
            short awardID = 0;
            List<object> indexList=null;
            _awardData.GetKeyList(ref indexList);
            for(int i=0;i<indexList.Count;i++){
                    short id=Convert.ToInt16(indexList[i]);
                    Data.DailyEnlivenAwardData data= _awardData.GetData(id) as Data.DailyEnlivenAwardData;
                    if(data.itemID==itemID){
                        awardID = id;
                        break;
                    }
            }
            return awardID;
        }


        /// <summary>
        /// Sorts quests by their table rows' level in ascending order; a pair with a missing row
        /// compares equal. Rows are read through Module&lt;DailyGoalManager&gt;.Instance rather
        /// than through the manager doing the sort.
        /// </summary>
        internal class DailyQuestComparer : IComparer<CProto.SDailyQuest>
        {
            public int Compare(CProto.SDailyQuest a, CProto.SDailyQuest b)
            {
                Data.DailyEnlivenQuestData _a = Module<DailyGoalManager>.Instance.GetQuestData((short)a.m_uiID);
                Data.DailyEnlivenQuestData _b = Module<DailyGoalManager>.Instance.GetQuestData((short)b.m_uiID);
                return (_a != null && _b != null) ? _a.level.CompareTo(_b.level) : 0;
            }
        }
    }
}
