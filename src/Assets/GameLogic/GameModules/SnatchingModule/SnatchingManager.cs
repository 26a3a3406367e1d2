/*
 * Client-side state and messaging for the snatching feature. It sends fight, competitor-list and
 * record-list requests over the main connection and decodes the server replies into the lists and
 * counters that UI code reads. The five reply handlers are registered in the private constructor
 * and unregistered in Dispose. The info, competitor-list and record-list replies raise
 * RefreshEvent with a reason naming the part that changed. A fight result instead sets a one-shot
 * flag, which ShowFightResult reports and reading FightResult clears. CanSnatch gates new fights
 * on remaining attempts and on a ten-second gap since the last fight request.
 */
using Assets.Core;
using Assets.Core.DataManager;
using Assets.Core.Helper;
using Assets.Core.Network;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.InlayModule;
using Assets.GameLogic.GameModules.Worldmap;
using CProto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.GameLogic.GameModules.SnatchingModule
{
    /// <summary>
    /// Holds the snatching data read by the UI, and converts between DiamondType and the wire gem
    /// type: requests send the enum value minus one, and decoded records add one back.
    /// </summary>
    public class SnatchingManager : IDisposable
    {
        public delegate void SnatchingDelegate(SnatchingRefreshReason reason);
        /// <summary>
        /// Raised with SnatchingInfo, CompetitorList or RecordList after the matching reply has
        /// been applied to this object's state.
        /// </summary>
        public event SnatchingDelegate RefreshEvent;

        /// <summary>
        /// Copied into WorldmapModule.BattleScene just before BattleState is pushed in
        /// OnRequestFighting.
        /// </summary>
        public string battleScene = "BattleScene_posuichengzhan";

        /// <summary>
        /// Starts with five seeded entries from the constructor; every competitor-list reply clears
        /// it and refills it.
        /// </summary>
        private List<SnatchingCompetitorInfo> _competitorInfoList = new List<SnatchingCompetitorInfo>();
        public List<SnatchingCompetitorInfo> CompetitorInfoList
        {
            get
            {
                return this._competitorInfoList;
            }
        }

        /// <summary>
        /// Holds at most five records, oldest first, trimmed by FIFORecordList.
        /// </summary>
        private List<SnatchingRecordInfo> _recordInfoList = new List<SnatchingRecordInfo>();
        public List<SnatchingRecordInfo> RecordInfoList
        {
            get
            {
                return this._recordInfoList;
            }
        }

        /// <summary>
        /// Attempt limit, used count and the recover value (taken from m_dwAddMinite) are
        /// overwritten together by each info reply, and stay 0 until the first one arrives.
        /// </summary>
        private uint _maxSnatchingTimes;
        public uint MaxSnatchingTimes
        {
            get
            {
                return this._maxSnatchingTimes;
            }
        }

        private uint _snatchedTimes;
        public uint SnatchedTimes
        {
            get
            {
                return this._snatchedTimes;
            }
        }

        private uint _recoverTime;
        public uint RecoverTime
        {
            get
            {
                return this._recoverTime;
            }
        }

        /// <summary>
        /// Six counts in a fixed order: green, blue, purple, gold, orange, red. Empty until the
        /// first info reply.
        /// </summary>
        private List<uint> _pieceComCntList = new List<uint>();
        public List<uint> PieceComCntList
        {
            get
            {
                return this._pieceComCntList;
            }
        }

        /// <summary>
        /// Set when a fight is requested. Because it starts at 0, CanSnatch also refuses during the
        /// first ten seconds after the application starts.
        /// </summary>
        private float _fightTime;
        private bool _showFightResult;
        public bool ShowFightResult
        {
            get
            {
                return this._showFightResult;
            }
        }

        private CMD_ROB_FIGHT_RESULTSC _fightResult;
        public CMD_ROB_FIGHT_RESULTSC FightResult
        {
            get
            {
                // Reading this getter has a side effect: it clears the flag. A second read returns
                // the same message, but ShowFightResult will already be false.
                this._showFightResult = false;
                return this._fightResult;
            }
            set
            {
                _showFightResult = true;
                _fightResult = value;
            }
        }

        /// <summary>
        /// Read by GetCurrentDiamondPieceIcon; request methods take the gem type as a parameter
        /// instead of reading this field.
        /// </summary>
        public DiamondType CurDiamType = DiamondType.GreenDiamond;
        public string TmpEnemyName;

        private SnatchingManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_ROB_REFRESH_LIST, OnRequestCompetitorList);
            GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_ROB_FIGHT, OnRequestFighting);
            GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_ROB_FIGHT_RESULT, OnFightResult);
            GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_ROB_INFO, OnSnatchingInfo);
            GameOnlineManager.MainConnection.RegisterMsg(MsgID.MSG_ROB_FIGHT_LIST, OnRequestRecordList);

            // Seeds five identical entries so CompetitorInfoList is not empty before the first
            // competitor-list reply replaces them.
            for (int i = 0; i < 5; ++i)
            {
                SnatchingCompetitorInfo info = new SnatchingCompetitorInfo();
                info.IsFakePlayer = false;
                info.Name = "流弊";
                info.Level = 100;
                info.CombatAbility = 12000;
                info.SuRate = 20;
                info.ArmyRank = 6;
                info.BaseID = 4;
                info.RoleID = 100;

                this._competitorInfoList.Add(info);
            }
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_ROB_REFRESH_LIST, OnRequestCompetitorList);
            GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_ROB_FIGHT, OnRequestFighting);
            GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_ROB_FIGHT_RESULT, OnFightResult);
            GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_ROB_INFO, OnSnatchingInfo);
            GameOnlineManager.MainConnection.UnregisterMsg(MsgID.MSG_ROB_FIGHT_LIST, OnRequestRecordList);
        }

        /// <summary>
        /// Booleans go out as 1 or 0, and the gem type is the enum value minus one (a DiamondType
        /// of 3 is sent as 2). The battle itself starts only when the MSG_ROB_FIGHT reply reaches
        /// OnRequestFighting.
        /// </summary>
        public void RequestFighting(bool isFakePlayer, int roleID, bool isRevenge, DiamondType gemType)
        {
            CMD_ROB_FIGHTCS msg = new CMD_ROB_FIGHTCS();
            msg.m_dwRoleID = roleID;
            msg.m_dwFakeRole = isFakePlayer == true ? 1 : 0;
            msg.m_dwRevenge = isRevenge == true ? 1 : 0;
            msg.m_dwGemType = (int)gemType - 1;
            msg.Cmd = (ushort)MsgID.MSG_ROB_FIGHT;

            GameOnlineManager.MainConnection.SendMsg(msg);

            // Sets the timestamp that CanSnatch measures its ten-second gap from.
            _fightTime = Time.realtimeSinceStartup;
        }

        public void RequestCompetitorList(DiamondType diamType)
        {
            CMD_ROB_REFRESH_LISTCS msg = new CMD_ROB_REFRESH_LISTCS();
            // Uses the same minus-one gem encoding as RequestFighting, but as an unsigned value.
            msg.m_dwGemType = (uint)diamType - 1;
            msg.Cmd = (ushort)MsgID.MSG_ROB_REFRESH_LIST;

            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void RequestRecordList()
        {
            CMD_ROB_FIGHT_LISTCS msg = new CMD_ROB_FIGHT_LISTCS();
            msg.m_dwID = 0;
            msg.Cmd = (ushort)MsgID.MSG_ROB_FIGHT_LIST;

            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        /// <summary>
        /// Replaces all counters and rebuilds the six-entry piece list in colour order, then
        /// notifies listeners.
        /// </summary>
        private void OnSnatchingInfo(ref byte[] data, int msgLen)
        {
            CMD_ROB_INFOSC msg = new CMD_ROB_INFOSC();
            msg.Decode(ref data, 0, msgLen);

            this._snatchedTimes = msg.m_dwRobCnt;
            this._maxSnatchingTimes = msg.m_dwRobMaxCnt;
            this._recoverTime = msg.m_dwAddMinite;

            this._pieceComCntList.Clear();
            this._pieceComCntList.Add(msg.m_dwGemGreenCombine);
            this._pieceComCntList.Add(msg.m_dwGemBlueCombine);
            this._pieceComCntList.Add(msg.m_dwGemPurpleCombine);
            this._pieceComCntList.Add(msg.m_dwGemGoldCombine);
            this._pieceComCntList.Add(msg.m_dwGemOrangeCombine);
            this._pieceComCntList.Add(msg.m_dwGemRedCombine);

            FireRefreshEvent(SnatchingRefreshReason.SnatchingInfo);
        }

        /// <summary>
        /// Stores the result through the FightResult setter, which raises the one-shot flag. No
        /// RefreshEvent is fired, so consumers must poll ShowFightResult.
        /// </summary>
        private void OnFightResult(ref byte[] data, int msgLen)
        {
            CMD_ROB_FIGHT_RESULTSC msg = new CMD_ROB_FIGHT_RESULTSC();
            msg.Decode(ref data, 0, msgLen);

            FightResult = msg;
        }

        /// <summary>
        /// The decoded reply fields are not inspected. Any reply switches to battle.
        /// </summary>
        private void OnRequestFighting(ref byte[] data, int msgLen)
        {
            CMD_ROB_FIGHTSC msg = new CMD_ROB_FIGHTSC();
            msg.Decode(ref data, 0, msgLen);

            // Marks the snatching UI block to stay on the UI stack, if it exists, while the battle
            // state is pushed over it.
            UIBlock snatchUI = MainUI.Instance.GetUIBlock("SnatchingUI");
            if (snatchUI != null)
            {
                snatchUI.KeepInStack = true;
            }

            // The scene must be set before PushState so the battle state picks up this scene.
            Module<WorldmapModule>.Instance.BattleScene = this.battleScene;
            StateManager.Instance.PushState("BattleState");
        }

        /// <summary>
        /// Rebuilds the competitor list from the reply. A fake player whose RoleID, cast to short,
        /// has no monster group data is skipped, so the list can be shorter than
        /// m_arrList_arraylen.
        /// </summary>
        private void OnRequestCompetitorList(ref byte[] data, int msgLen)
        {
            CMD_ROB_REFRESH_LISTSC msg = new CMD_ROB_REFRESH_LISTSC();
            msg.Decode(ref data, 0, msgLen);

            this._competitorInfoList.Clear();
            for (int i = 0; i < msg.m_arrList_arraylen; ++i)
            {
                RobRole robRole = msg.m_arrList[i];
                SnatchingCompetitorInfo info = new SnatchingCompetitorInfo();

                info.Name = DRAVEVANHelper.ConvertToString(robRole.m_szName);
                info.RoleID = robRole.m_RoleID;
                info.Level = robRole.m_bLevel;
                info.BaseID = (int)robRole.m_baseID;
                info.CombatAbility = robRole.m_dwCombat;
                info.ArmyRank = robRole.m_dwArmyRank;
                info.SuRate = robRole.m_nSuRate;
                info.IsFakePlayer = robRole.m_bFakePlayer == 1;

                if (info.IsFakePlayer && Module<MonsterGroupMgr>.Instance.GetMonsterGroupData((short)info.RoleID) == null)
                {
                    continue;
                }

                this._competitorInfoList.Add(info);
            }

            FireRefreshEvent(SnatchingRefreshReason.CompetitorList);
        }

        /// <summary>
        /// Rebuilds the records in reply order through FIFORecordList. With seven records in a
        /// reply, only the last five survive.
        /// </summary>
        private void OnRequestRecordList(ref byte[] data, int msgLen)
        {
            CMD_ROB_FIGHT_LISTSC msg = new CMD_ROB_FIGHT_LISTSC();
            msg.Decode(ref data, 0, msgLen);

            this._recordInfoList.Clear();
            for (int i = 0; i < msg.m_arrList_arraylen; ++i)
            {
                RobRecord record = msg.m_arrList[i];
                SnatchingRecordInfo info = new SnatchingRecordInfo();
                info.RoleID = record.m_dwRoleId;
                info.Name = DRAVEVANHelper.ConvertToString(record.m_szRoleName);
                // Reverses the minus-one encoding used on requests: a wire gem type of 0 becomes
                // DiamondType value 1.
                info.PieceType = (DiamondType)(record.m_dwGemType + 1);

                FIFORecordList(info);
            }

            FireRefreshEvent(SnatchingRefreshReason.RecordList);
        }

        /// <summary>
        /// Skips the call when nothing is subscribed.
        /// </summary>
        private void FireRefreshEvent(SnatchingRefreshReason reason)
        {
            if (RefreshEvent != null)
            {
                RefreshEvent(reason);
            }
        }

        // First In First Out
        private void FIFORecordList(SnatchingRecordInfo info)
        {
            // Appends first and then drops index 0 once the count exceeds five, so the newest five
            // are kept.
            this._recordInfoList.Add(info);
            if (this._recordInfoList.Count > 5)
            {
                this._recordInfoList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Checks attempts before the cooldown, and each failure shows its own localized warning.
        /// With 3 of 3 attempts used it returns false, and with a max of 0 it always returns false.
        /// </summary>
        public bool CanSnatch()
        {
            if (this._snatchedTimes >= this._maxSnatchingTimes)
            {
                UIMsgCenter.Warning(Localization.GetString("snatch_canotfitht"));
                return false;
            }

            // Example: a fight requested at 100.0 s blocks further fights until 110.0 s.
            if (Time.realtimeSinceStartup - this._fightTime < 10.0f)
            {
                UIMsgCenter.Warning(Localization.GetString("snatch_fighttime"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps CurDiamType to a piece icon name and returns null for any value not listed.
        /// </summary>
        public string GetCurrentDiamondPieceIcon()
        {
            string tmp = null;
            switch (this.CurDiamType)
            {
                case DiamondType.GreenDiamond:
                    {
                        tmp = "greenpiece";
                        break;
                    }
                case DiamondType.BlueDiamond:
                    {
                        tmp = "bluepiece";
                        break;
                    }
                case DiamondType.PurpleDiamond:
                    {
                        tmp = "purplepiece";
                        break;
                    }
                case DiamondType.GoldDiamond:
                    {
                        tmp = "goldpiece";
                        break;
                    }
                case DiamondType.OrangeDiamond:
                    {
                        tmp = "orangepiece";
                        break;
                    }
                case DiamondType.RedDiamond:
                    {
                        tmp = "redpiece";
                        break;
                    }
            }

            return tmp;
        }
    }
}
