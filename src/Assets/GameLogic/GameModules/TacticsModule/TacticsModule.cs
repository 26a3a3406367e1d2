/*
 * Client-side state for the tactics feature. A config type field splits tactics into two kinds:
 * type 1 entries go into the genius dictionary, type 2 into the formation dictionary, and
 * _tacticsDict holds both keyed by id. The constructor loads the TacticsData table, registers
 * three network handlers and precomputes unlock tables from config ids 1 to 20. Info replies
 * rebuild the dictionaries, while upgrade replies replace one entry and start a cooldown. The
 * Judge methods compare an entry's costs with player attributes cached by RefreshAttribute, which
 * runs whenever TacticsRefreshMasterEvent fires. Dispose unregisters the handlers and nulls the
 * collections, so members that use them cannot run afterwards.
 */
using System;
using System.Collections.Generic;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.GameLogic.Data;
using Assets.Core.Network;
using UnityEngine;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.EquipModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.VIPModule;

namespace Assets.GameLogic.GameModules.TacticsModule
{
    public class TacticsModule : IDisposable
    {
        public delegate void TacticsRefreshMasterEventHandler();
        public delegate void TacticsRefreshDictEventHandler();
        public delegate void TacticsRefreshStarNodeEventHandler();

        /// <summary>
        /// Values match the config "type" field. A type of 0, or any other unlisted value, makes
        /// CreateTactics add nothing.
        /// </summary>
        public enum TacticsType
        {
            TypeA = 1,
            TypeB = 2
        }

        /// <summary>
        /// The loop in CreateAllTacticsData stops before this value, so config ids 1 through 20 are
        /// read.
        /// </summary>
        private const uint TacticsCountMax = 21;
        private Player _master;
        private uint _level;
        private uint _currentFeats;
        private uint _gold;
        private Dictionary<uint, Tactics> _geniusDict = new Dictionary<uint, Tactics>();
        private Dictionary<uint, Tactics> _formationDict = new Dictionary<uint, Tactics>();
        private Dictionary<uint, Tactics> _tacticsDict = new Dictionary<uint, Tactics>();
        private Dictionary<uint, TacticsData> _allTacticsData = new Dictionary<uint, TacticsData>();
        /// <summary>
        /// Type A unlocks are keyed by star count, type B unlocks by open level. Each value is the
        /// config id.
        /// </summary>
        private Dictionary<int, uint> _openLevelADict = new Dictionary<int, uint>();
        private Dictionary<int, uint> _openLevelBDict = new Dictionary<int, uint>();
        /// <summary>
        /// Star counts of type A entries in config id order. This list is not sorted.
        /// </summary>
        private List<int> _openACountAList = new List<int>();
        private List<int> _openLevelBList = new List<int>();
        private DataManager<TacticsData> _tacticsDataMgr = new DataManager<TacticsData>();
        private TacticsType _tacticsType;
        private float _startTime;
        public int StarCount = 0;
        /// <summary>
        /// An absolute Time.realtimeSinceStartup value marking when the upgrade cooldown ends. It
        /// is 0 after a successful cooldown purchase.
        /// </summary>
        public float TacticsCDTime { get; set; }
        public bool TacticsVipLimit { get; set; }

        public event TacticsRefreshMasterEventHandler TacticsRefreshMasterEvent;
        public event TacticsRefreshDictEventHandler TacticsRefreshDictEvent;
        public event TacticsRefreshStarNodeEventHandler TacticsRefreshStarNodeEvent;

        private TacticsModule()
        {
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_TACTICS_INFO, OnWarp);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_TACTICS_UPGRADE, OnUpgrade);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_TACTICS_COOLDOWN, OnTacticsCoolDown);
            // Subscribed first, so attribute caching runs before any handlers added later when the
            // master event fires.
            this.TacticsRefreshMasterEvent += this.RefreshAttribute;
            _tacticsDataMgr.Load("Data/TacticsData");

            if (_allTacticsData != null)
            {
                this.CreateAllTacticsData();
            }
        }

        public uint CurrentFeats
        {
            get { return _currentFeats; }
        }

        public uint Gold
        {
            get { return _gold; }
        }

        public Dictionary<uint, TacticsData> AllTacticsData
        {
            get { return _allTacticsData; }
        }

        public List<int> OpenLevelAList
        {
            get { return _openACountAList; }
        }

        public List<int> OpenLevelBList
        {
            get { return _openLevelBList; }
        }

        public Dictionary<int, uint> OpenLevelADict
        {
            get { return _openLevelADict; }
        }

        public Dictionary<int, uint> OpenLevelBDict
        {
            get { return _openLevelBDict; }
        }

        /// <summary>
        /// Returns a new array on each call, empty rather than null when there are none, in
        /// dictionary enumeration order.
        /// </summary>
        public Tactics[] Geniuses
        {
            get
            {
                Tactics[] singleGeniusDict = null;
                Debug.Log(_geniusDict.Values.Count);
                if (_geniusDict.Values.Count > 0)
                {
                    singleGeniusDict = new Tactics[_geniusDict.Values.Count];
                    _geniusDict.Values.CopyTo(singleGeniusDict, 0);
                }
                else
                {
                    singleGeniusDict = new Tactics[0];
                }

                return singleGeniusDict;
            }
        }

        public Tactics[] Formations
        {
            get
            {
                Tactics[] singleFormationDict = null;
                if (_formationDict.Values.Count > 0)
                {
                    singleFormationDict = new Tactics[_formationDict.Values.Count];
                    _formationDict.Values.CopyTo(singleFormationDict, 0);
                }
                else
                {
                    singleFormationDict = new Tactics[0];
                }

                return singleFormationDict;
            }
        }

        /// <summary>
        /// Checks geniuses first, then formations. An id in neither throws KeyNotFoundException.
        /// </summary>
        public Tactics GetTactics(uint TacticasId)
        {
            if (_geniusDict.ContainsKey(TacticasId))
            {
                return _geniusDict[TacticasId];
            }
            else
            {
                return _formationDict[TacticasId];
            }
        }

        public void Dispose()
        {
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_TACTICS_INFO, OnWarp);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_TACTICS_UPGRADE, OnUpgrade);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_TACTICS_COOLDOWN, OnTacticsCoolDown);
            this.TacticsRefreshMasterEvent -= this.RefreshAttribute;
            _geniusDict = null;
            _formationDict = null;
            _tacticsDict = null;
            _allTacticsData = null;
            _openLevelADict = null;
            _openLevelBDict = null;
            _openACountAList = null;
            _openLevelBList = null;
        }

        /// <summary>
        /// Clears all three dictionaries and rebuilds them from the server list. The dict refresh
        /// event fires only if the tactics view is open.
        /// </summary>
        private void OnWarp(ref byte[] data, int msgLen)
        {
            Debug.Log("Sever callback");
            CProto.CMD_TACTICS_INFOSC msg = new CProto.CMD_TACTICS_INFOSC();
            msg.Decode(ref data, 0, msgLen);
            _tacticsDict.Clear();
            _geniusDict.Clear();
            _formationDict.Clear();
            foreach (CProto.TacticsBase tacticsBase in msg.m_astTactics)
            {
                CreateTactics(tacticsBase);
            }
            if (TacticsView.Instance != null && TacticsView.Instance.Opened())
            {
                FireTacticsRefreshDictEvent();
            }
        }

        public int GetStarCount()
        {
            return 0;
        }

        /// <summary>
        /// Whether or not the id is already present, the entry is replaced by a new Tactics built
        /// from the server fields, both in the given dictionary and in _tacticsDict.
        /// </summary>
        private void AddDictionary(Dictionary<uint, Tactics> dictionary, CProto.TacticsBase element, string name, string desc, string icon, int effect)
        {
            if (!dictionary.ContainsKey(element.m_dwTacticsID))
            {
                Tactics tactics = new Tactics(element.m_dwTacticsID,
                                              element.m_dwNextFeat,
                                              element.m_dwTacticsLevel,
                                              element.m_dwNextRoleLevel,
                                              name,
                                              desc,
                                              icon,
                                              effect);
                dictionary[element.m_dwTacticsID] = tactics;
                _tacticsDict[element.m_dwTacticsID] = tactics;
            }
            else
            {
                Tactics tactics = new Tactics(element.m_dwTacticsID,
                                              element.m_dwNextFeat,
                                              element.m_dwTacticsLevel,
                                              element.m_dwNextRoleLevel,
                                              name,
                                              desc,
                                              icon,
                                              effect);
                dictionary[element.m_dwTacticsID] = tactics;
                _tacticsDict[element.m_dwTacticsID] = tactics;
            }
        }

        /// <summary>
        /// Only a zero result is handled. It replaces the upgraded entry, starts the cooldown,
        /// fires the master event and updates the view. A nonzero result does nothing here.
        /// </summary>
        private void OnUpgrade(ref byte[] data, int msgLen)
        {
            Debug.Log("update callback");
            CProto.CMD_TACTICS_UPGRADESC msg = new CProto.CMD_TACTICS_UPGRADESC();
            msg.Decode(ref data, 0, msgLen);
            if (msg.m_bResutl == 0)
            {
                CProto.TacticsBase tacticsBase = msg.m_stNextTactics;
                this.CreateTactics(tacticsBase);
                // The selected item still points to the old Tactics object that CreateTactics just
                // replaced, so it is re-pointed to the new one.
                TacticsView.SelectedTacticsItem.Tactics = _tacticsDict[TacticsView.SelectedTacticsItem.Tactics.ID];

                this._startTime = Time.realtimeSinceStartup;
                // Example: a cooldown of 300 received at 1000.0 s sets TacticsCDTime to 1300.0.
                this.TacticsCDTime = (float)msg.m_dwCoolDownTime + this._startTime;

                this.FireTacticsRefreshMasterEvent();

                // Type A upgrades also switch the current star map to its one-key mode.
                if (TacticsView.Instance.tacticsType == TacticsType.TypeA)
                {
                    UIMsgCenter.Notify(Localization.GetString("tactics_success1"));
                    TacticsView.Instance.StarManager.CurrentStarMap.OneKey = true;
                }
                else
                {
                    UIMsgCenter.Notify(Localization.GetString("tactics_success2"));
                }

                TacticsView.Instance.RefreshTactics();
                AudioManager.Instance.PlayEffect("E27", false);
            }
        }

        /// <summary>
        /// Looks up config by id cast to short. If the config is missing, the type stays 0 and the
        /// entry is added to no dictionary.
        /// </summary>
        private void CreateTactics(CProto.TacticsBase tacticsBase)
        {
            TacticsData singleTactics = this._tacticsDataMgr.GetData((short)tacticsBase.m_dwTacticsID) as TacticsData;
            string name = null;
            string desc = null;
            string icon = null;
            int effect = 0;
            // Reset for each call so the previous entry's type cannot carry over.
            this._tacticsType = 0;
            if (singleTactics != null)
            {
                name = singleTactics.name;
                Debug.Log(name);
                desc = singleTactics.desc;
                icon = singleTactics.iconName;
                effect = singleTactics.Effect;
                this._tacticsType = (TacticsType)singleTactics.type;
            }
            switch (this._tacticsType)
            {
                case TacticsType.TypeA:
                    AddDictionary(_geniusDict, tacticsBase, name, desc, icon, effect);
                    break;
                case TacticsType.TypeB:
                    AddDictionary(_formationDict, tacticsBase, name, desc, icon, effect);
                    break;
            }
        }

        /// <summary>
        /// Builds a preview Tactics from config with a fixed id of 111, zero feats and level, and
        /// the open level as the required level. It also overwrites _tacticsType.
        /// </summary>
        private Tactics CreateTactics(TacticsData tacticsData)
        {
            string name = null;
            string desc = null;
            string icon = null;
            int level = tacticsData.OpenLevel;
            int effect = 0;
            if (tacticsData != null)
            {
                name = tacticsData.name;
                Debug.Log(name);
                desc = tacticsData.desc;
                icon = tacticsData.iconName;
                effect = tacticsData.Effect;
                this._tacticsType = (TacticsType)tacticsData.type;
            }

            return new Tactics(111, 0, 0, (uint)level, name, desc, icon, effect);
        }

        /// <summary>
        /// Clears the four unlock collections, then fills _allTacticsData for config ids 1 to 20.
        /// </summary>
        private void CreateAllTacticsData()
        {
            this._openACountAList.Clear();
            this._openLevelBList.Clear();
            this._openLevelADict.Clear();
            this._openLevelBDict.Clear();
            for (uint i = 1; i < TacticsCountMax; i++)
            {
                TacticsData singleTacitcsData = this._tacticsDataMgr.GetData((short)i) as TacticsData;
                this._allTacticsData[i] = singleTacitcsData;
            }
            foreach (uint index in _allTacticsData.Keys)
            {
                // For two entries with the same star count or open level, the later id wins in the
                // dictionary, but both values stay in the list. Types other than 1 and 2 are
                // ignored.
                switch (this._allTacticsData[index].type)
                {
                    case 1:
                        this._openLevelADict[this._allTacticsData[index].StarCount] = index;
                        this._openACountAList.Add(this._allTacticsData[index].StarCount);
                        break;
                    case 2:
                        this._openLevelBDict[this._allTacticsData[index].OpenLevel] = index;
                        this._openLevelBList.Add(this._allTacticsData[index].OpenLevel);
                        break;
                }
            }

            // Only the type B list is sorted, because CreateNextTactics indexes into it by the
            // number of formations owned.
            _openLevelBList.Sort();
        }

        /// <summary>
        /// Example: with 2 formations owned and a sorted list [5, 10, 20], openLevel is 20, and the
        /// preview is built from the config id unlocked at level 20. When every formation is owned,
        /// 111 is looked up and null is returned unless some config has that open level.
        /// </summary>
        public Tactics CreateNextTactics(TacticsType type)
        {
            int openLevel = 0;
            if (_formationDict.Keys.Count >= _openLevelBList.Count)
            {
                openLevel = 111;
            }
            else
            {
                openLevel = _openLevelBList[_formationDict.Keys.Count];
            }

            if (_openLevelBDict.ContainsKey(openLevel))
            {
                return CreateTactics(_allTacticsData[_openLevelBDict[openLevel]]);
            }

            return null;
        }

        public void FireTacticsRefreshMasterEvent()
        {
            if (TacticsRefreshMasterEvent != null)
            {
                this.TacticsRefreshMasterEvent();
            }
        }

        public void FireTacticsRefreshDictEvent()
        {
            if (TacticsRefreshDictEvent != null)
            {
                Debug.Log("Fire event");
                this.TacticsRefreshDictEvent();
            }
        }

        /// <summary>
        /// Refreshes the master reference and caches level (from the Version attribute),
        /// contribution as feats, and gold.
        /// </summary>
        public void RefreshAttribute()
        {
            this._master = Module<CharacterManager>.Instance.MasterPlayer();
            this._level = this._master.GetAttribute(CProto.CONSTANT.Version);
            this._currentFeats = this._master.GetAttribute(CProto.CONSTANT.LIFEATT_CONTRIBUTION);
            this._gold = this._master.GetAttribute(CProto.CONSTANT.LIFEATT_GOLD);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id missing from _tacticsDict, as do JudgeLevel and
        /// JudgeGold.
        /// </summary>
        public bool JudgeFeats(uint tacticsId)
        {
            uint requiredFeats = _tacticsDict[tacticsId].Feats;
            return requiredFeats <= this._currentFeats ? true : false;
        }

        public bool JudgeLevel(uint tacticsId)
        {
            uint updateLevel = _tacticsDict[tacticsId].UpdateLevel;
            return this._level >= updateLevel ? true : false;
        }

        /// <summary>
        /// Gold cost is ceil(feats / 150). For 400 feats, 400/150 ≈ 2.67 gives 3. The method
        /// returns the cost if it is affordable, otherwise 0, so a free upgrade also returns 0.
        /// </summary>
        public int JudgeGold(uint tacticsId)
        {
            int requiredGold = Mathf.CeilToInt(_tacticsDict[tacticsId].Feats / 150f);
            return requiredGold <= this._gold ? requiredGold : 0;
        }

        /// <summary>
        /// Makes sure _master is set before its role ID is read.
        /// </summary>
        public void RequestData()
        {
            if (this._master == null)
            {
                this.RefreshAttribute();
            }
            Debug.Log("Request update");
            CProto.CMD_TACTICS_INFOCS msg = new CProto.CMD_TACTICS_INFOCS();
            msg.m_dwObjectID = this._master.GetRoleID();
            msg.Cmd = (ushort)MsgID.MSG_TACTICS_INFO;

            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        /// <summary>
        /// After sending, the UI waits for the MSG_TACTICS_UPGRADE reply handled by OnUpgrade.
        /// </summary>
        public void SendRequest(uint tacticsId)
        {
            Debug.Log("send update");
            CProto.CMD_TACTICS_UPGRADECS msg = new CProto.CMD_TACTICS_UPGRADECS();
            msg.m_dwTacticsID = tacticsId;
            msg.Cmd = (ushort)MsgID.MSG_TACTICS_UPGRADE;

            GameOnlineManager.MainConnection.SendMsg(msg);
            UIMsgCenter.WaitForNetMsg(MsgID.MSG_TACTICS_UPGRADE);
        }

        public void SendTacticsCoolDown()
        {
            CProto.CMD_TACTICS_COOLDOWNCS msg = new CProto.CMD_TACTICS_COOLDOWNCS();
            msg.Cmd = (ushort)MsgID.MSG_TACTICS_COOLDOWN;
            // The cost is computed at send time from the remaining cooldown.
            msg.m_dwCostGold = (uint)this.CoolDownCost();
            GameOnlineManager.MainConnection.SendMsg(msg);
            UIMsgCenter.WaitForNetMsg(MsgID.MSG_TACTICS_COOLDOWN);
        }

        private void OnTacticsCoolDown(ref byte[] data, int msgLen)
        {
            CProto.CMD_TACTICS_COOLDOWNSC msg = new CProto.CMD_TACTICS_COOLDOWNSC();
            msg.Decode(ref data, 0, msgLen);

            // On success the cooldown is cleared by resetting TacticsCDTime to 0.
            if (msg.m_bResult == 0)
            {
                this.TacticsCDTime = 0.0f;
                UIMsgCenter.Notify(Localization.GetString("tactics_cooldownsuccess"));
            }
            else
            {
                UIMsgCenter.Warning("Cool down error.");
            }
        }

        /// <summary>
        /// One diamond per started 120 seconds of remaining cooldown: 250 s left gives ceil(2.08) =
        /// 3. An expired cooldown yields 0 or a negative value, which is clamped to 0.
        /// </summary>
        public int CoolDownCost()
        {
            float time = this.TacticsCDTime - Time.realtimeSinceStartup;
            int costDiamond = Mathf.CeilToInt(time / (60 * 2));
            // A nonzero disableTacticsCD in the current VIP data forces the cost to 0.
            bool diamondLimit = Module<VIPManager>.Instance.CurrentVipInfo.BasData.disableTacticsCD == 0 ? false : true;
            if (costDiamond < 0 || diamondLimit)
            {
                costDiamond = 0;
            }

            return costDiamond;
        }
    }
}
