/*
 * Builds the elite chapter model from dungeon records of type 2, grouping copies by chapter, and
 * loads marker transforms from a bundled JSON file. Server replies and map events then update each
 * copy's open, available and sweepable flags through GetCopyByID, and the eliteStateChange event
 * tells listeners to refresh. RequestWorldMapEliteInfo asks the world map module for the state of
 * every copy. OnWorldMapElite applies the reply and stores the reset count that ResetCost and
 * GetChapterCanReset read. The chapter navigation methods walk the chapter dictionary in its
 * enumeration order and count only chapters with at least one open copy.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using Assets.Core;
    using Assets.Core.DataManager;
    using Assets.GameLogic.Data;
    using Assets.GameLogic.GameModules.DataModule;
    using Assets.GameLogic.GameModules.PackModule;
    using Assets.GameLogic.GameModules.VIPModule;
    using CProto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class EliteCopy
    {
        /// <summary>
        /// Number of elite resets already used, taken from the last OnWorldMapElite reply; it
        /// indexes _moneyCost.
        /// </summary>
        private int _nEliteResetCount;
        /// <summary>
        /// Chapter id to chapter, filled once by InitLocalData; the navigation methods depend on
        /// its enumeration order.
        /// </summary>
        private Dictionary<short, EliteChapter> eliteChapterData = new Dictionary<short, EliteChapter>();
        /// <summary>
        /// Raised with true when only a sweep flag changed (SetCopyDataSweep), and with false after
        /// open or availability changes or a full refresh.
        /// </summary>
        public event EliteStateChange eliteStateChange;
        /// <summary>
        /// Marker transforms keyed by the path string given in the JSON entry; LoadPosData fills
        /// it.
        /// </summary>
        private SortedDictionary<string, SElitePosData> _elitePosData = new SortedDictionary<string, SElitePosData>();
        /// <summary>
        /// Cost of the next reset, indexed by the number of resets already used; for example, after
        /// two resets the next one costs 120.
        /// </summary>
        protected int[] _moneyCost = new int[] { 50, 80, 120, 170, 230, 300, 300, 300, 300, 300, 300, 300 };

        /// <summary>
        /// The chapters must exist before any server reply arrives, because GetCopyByID only finds
        /// copies that InitLocalData added.
        /// </summary>
        public EliteCopy()
        {
            this.InitLocalData(DungeonDataMgr.Instance._dungeonDataMgr);
            this.LoadPosData();
        }

        /// <summary>
        /// Indexes the cost table directly, so _nEliteResetCount must lie between 0 and 11; a count
        /// of 0 gives 50.
        /// </summary>
        public int ResetCost
        {
            get
            {
                return this._moneyCost[this._nEliteResetCount];
            }
        }

        /// <summary>
        /// True only if some open copy is no longer available and resets remain. For example, with
        /// copies (open, available) and (open, unavailable), a count of 1 and a VIP limit of 2, the
        /// result is true. An unknown chapter gives false.
        /// </summary>
        public bool GetChapterCanReset(short chapterId)
        {
            bool anyFought = false;
            EliteChapter eliteChapterByKey = this.GetEliteChapterByKey(chapterId);
            if (eliteChapterByKey != null)
            {
                foreach (EliteCopyData data in eliteChapterByKey.copydata)
                {
                    if (!data.isOpen)
                    {
                        continue;
                    }
                    if (!data.isAvailable)
                    {
                        anyFought = true;
                        break;
                    }
                }
            }
            // The reset limit comes from the player's current VIP level, so a VIP change can alter
            // the answer without any change in the chapter.
            int resetEliteTimes = Assets.Core.Module<VIPManager>.Instance.CurrentVipInfo.BasData.resetEliteTimes;
            return (anyFought && (this._nEliteResetCount < resetEliteTimes));
        }

        /// <summary>
        /// True if any copy is both available and sweepable; the open flag is not checked, and an
        /// unknown chapter gives false.
        /// </summary>
        public bool GetChapterCanSweep(short chapterId)
        {
            bool canSweep = false;
            EliteChapter eliteChapterByKey = this.GetEliteChapterByKey(chapterId);
            if (eliteChapterByKey != null)
            {
                foreach (EliteCopyData data in eliteChapterByKey.copydata)
                {
                    if (data.isAvailable && data.isSweepable)
                    {
                        canSweep = true;
                        break;
                    }
                }
            }
            return canSweep;
        }

        /// <summary>
        /// Returns null when no marker was loaded for the path.
        /// </summary>
        public SElitePosData GetPosDataByPath(string strPath)
        {
            SElitePosData data = null;
            this._elitePosData.TryGetValue(strPath, out data);
            return data;
        }

        /// <summary>
        /// Expects a root field "elites" holding a list of entries shaped as [path, [x,y,z]
        /// position, [x,y,z] scale, [x,y,z,w] rotation], with every number read from its string
        /// form. Any exception stops the load silently and keeps the entries already added. A
        /// missing asset leaves the table empty.
        /// </summary>
        private void LoadPosData()
        {
            TextAsset asset = ResourceMgr.Load("Prefabs/Elite/elite") as TextAsset;
            if (asset != null)
            {
                try
                {
                    JSONObject root = new JSONObject(asset.text);
                    JSONObject field = root.GetField("elites");
                    for (int i = 0; i < field.list.Count; i++)
                    {
                        JSONObject elite = field.list[i];
                        string path = elite.list[0].str;
                        SElitePosData data = new SElitePosData();
                        JSONObject pos = elite.list[1];
                        data.pos.x = float.Parse(pos.list[0].str);
                        data.pos.y = float.Parse(pos.list[1].str);
                        data.pos.z = float.Parse(pos.list[2].str);
                        JSONObject scale = elite.list[2];
                        data.scale.x = float.Parse(scale.list[0].str);
                        data.scale.y = float.Parse(scale.list[1].str);
                        data.scale.z = float.Parse(scale.list[2].str);
                        JSONObject rot = elite.list[3];
                        data.rot.x = float.Parse(rot.list[0].str);
                        data.rot.y = float.Parse(rot.list[1].str);
                        data.rot.z = float.Parse(rot.list[2].str);
                        data.rot.w = float.Parse(rot.list[3].str);
                        // Dictionary.Add throws on a repeated path, so a duplicate ends the load
                        // at that entry.
                        this._elitePosData.Add(path, data);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reads every key in the table and keeps only records with dungeonType 2. The first record
        /// seen for a chapter creates that chapter and supplies its name. Each record becomes a
        /// closed copy until server data opens it.
        /// </summary>
        public void InitLocalData(DataManager<DungeonData> datamgr)
        {
            List<object> keyList = null;
            datamgr.GetKeyList(ref keyList);
            foreach (object keyObj in keyList)
            {
                // Convert.ToInt16 throws on keys outside the short range, which would abort the
                // constructor.
                short key = Convert.ToInt16(keyObj);
                DungeonData data = datamgr.GetData(key) as DungeonData;
                if ((data != null) && (data.dungeonType == 2))
                {
                    EliteChapter chapter;
                    if (!this.eliteChapterData.TryGetValue(data.chapter, out chapter))
                    {
                        chapter = new EliteChapter();
                        chapter.name = data.name;
                        chapter.chapterId = data.chapter;
                        this.eliteChapterData[data.chapter] = chapter;
                    }
                    EliteCopyData item = new EliteCopyData(data);
                    // Overrides the EliteCopyData default of true, so a chapter counts as closed
                    // until a reply or OpenMapHandle opens one of its copies.
                    item.isOpen = false;
                    chapter.copydata.Add(item);
                }
            }
        }

        /// <summary>
        /// The list is new on each call, but its chapters are the live objects, so changes to them
        /// affect this model.
        /// </summary>
        public List<EliteChapter> GetEliteChapterList()
        {
            List<EliteChapter> list = new List<EliteChapter>();
            foreach (KeyValuePair<short, EliteChapter> pair in this.eliteChapterData)
            {
                list.Add(pair.Value);
            }
            return list;
        }

        public List<short> GetLiteChapterIdList()
        {
            List<short> list = new List<short>();
            foreach (KeyValuePair<short, EliteChapter> pair in this.eliteChapterData)
            {
                list.Add(pair.Key);
            }
            return list;
        }

        public EliteChapter GetEliteChapterByKey(short key)
        {
            EliteChapter chapter = null;
            this.eliteChapterData.TryGetValue(key, out chapter);
            return chapter;
        }

        /// <summary>
        /// Map ids are narrowed to short before lookup, and a dungeon id of 0 or less means the map
        /// has no dungeon and is ignored. Only the sweep flag changes, so the event is raised with
        /// true.
        /// </summary>
        public void SweepMapHandle(uint mapId)
        {
            short dungeonIdByMapId = Assets.Core.Module<WorldmapModule>.Instance.GetDungeonIdByMapId((short) mapId);
            if (dungeonIdByMapId > 0)
            {
                bool mapSweepable = Assets.Core.Module<WorldmapModule>.Instance.GetMapSweepable(dungeonIdByMapId);
                this.SetCopyDataSweep(dungeonIdByMapId, mapSweepable, true);
            }
        }

        /// <summary>
        /// Marks the copy open and available and reloads its sweep flag from the world map module.
        /// </summary>
        public void OpenMapHandle(uint mapId)
        {
            short dungeonIdByMapId = Assets.Core.Module<WorldmapModule>.Instance.GetDungeonIdByMapId((short) mapId);
            if (dungeonIdByMapId > 0)
            {
                bool mapSweepable = Assets.Core.Module<WorldmapModule>.Instance.GetMapSweepable(dungeonIdByMapId);
                this.SetCopyDataOpen(dungeonIdByMapId, true, true, mapSweepable, true);
            }
        }

        /// <summary>
        /// Returns null unless the record exists, is of elite type and its chapter was built; the
        /// copy is then found by a linear search of that chapter.
        /// </summary>
        private EliteCopyData GetCopyByID(short dungId)
        {
            EliteCopyData data = null;
            DungeonData dungeonData = DungeonDataMgr.Instance._dungeonDataMgr.GetData(dungId) as DungeonData;
            if ((dungeonData != null) && (dungeonData.dungeonType == 2))
            {
                EliteChapter chapter = null;
                if (this.eliteChapterData.TryGetValue(dungeonData.chapter, out chapter))
                {
                    foreach (EliteCopyData copy in chapter.copydata)
                    {
                        if (copy._data.ID == dungId)
                        {
                            data = copy;
                            break;
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Does nothing, and raises no event, when the dungeon id does not match a known elite
        /// copy.
        /// </summary>
        public void SetCopyDataSweep(short dungId, bool bSweep, bool bSendChgMsg = true)
        {
            EliteCopyData copyByID = this.GetCopyByID(dungId);
            if (copyByID != null)
            {
                copyByID.isSweepable = bSweep;
                if (bSendChgMsg && (this.eliteStateChange != null))
                {
                    this.eliteStateChange(true);
                }
            }
        }

        /// <summary>
        /// Sets all three flags together; callers pass bSendChgMsg false when they batch updates
        /// and raise a single event afterwards.
        /// </summary>
        public void SetCopyDataOpen(short dungId, bool bOpen, bool bAvail, bool Sweep, bool bSendChgMsg = true)
        {
            EliteCopyData copyByID = this.GetCopyByID(dungId);
            if (copyByID != null)
            {
                copyByID.isOpen = bOpen;
                copyByID.isAvailable = bAvail;
                copyByID.isSweepable = Sweep;
                if (bSendChgMsg && (this.eliteStateChange != null))
                {
                    this.eliteStateChange(false);
                }
            }
        }

        /// <summary>
        /// Any result other than 0 is ignored. On 0 the whole elite state is fetched again instead
        /// of being patched locally.
        /// </summary>
        public void OnEliteReset(CMD_WORLDMAP_ELITE_RESETSC resetResult)
        {
            if (resetResult.m_bResult == 0)
            {
                this.RequestWorldMapEliteInfo();
            }
        }

        /// <summary>
        /// m_dwMapIds and m_dwStat are read as parallel arrays up to m_dwMapIds_arraylen. The open
        /// flag comes from the world map module, not from the message. A stat of 1 means available,
        /// and any other value means unavailable.
        /// </summary>
        public void OnWorldMapElite(CMD_WORLDMAP_ELITEINFOSC worldmapSc)
        {
            for (int i = 0; i < worldmapSc.m_dwMapIds_arraylen; i++)
            {
                short dungeonIdByMapId = Assets.Core.Module<WorldmapModule>.Instance.GetDungeonIdByMapId((short) worldmapSc.m_dwMapIds[i]);
                if (dungeonIdByMapId > 0)
                {
                    bool mapOpen = Assets.Core.Module<WorldmapModule>.Instance.GetDungeonOpen(dungeonIdByMapId);
                    bool mapSweepable = Assets.Core.Module<WorldmapModule>.Instance.GetMapSweepable(dungeonIdByMapId);
                    // Per-copy events are suppressed so listeners refresh only once, after the
                    // loop.
                    this.SetCopyDataOpen(dungeonIdByMapId, mapOpen, worldmapSc.m_dwStat[i] == 1, mapSweepable, false);
                }
            }
            // The reset count is replaced even when no map in the reply matched a copy.
            this._nEliteResetCount = (int) worldmapSc.m_dwResetCount;
            if (this.eliteStateChange != null)
            {
                this.eliteStateChange(false);
            }
        }

        /// <summary>
        /// Requests every copy of every chapter, closed ones included, so a reply can open copies
        /// that were closed before.
        /// </summary>
        public void RequestWorldMapEliteInfo()
        {
            List<EliteChapter> eliteChapterList = this.GetEliteChapterList();
            List<int> requestList = new List<int>();
            foreach (EliteChapter chapter in eliteChapterList)
            {
                List<short> copyIdList = chapter.GetCopyIdList();
                foreach (short dungeonId in copyIdList)
                {
                    int mapId = Module<WorldmapModule>.Instance.GetMapIdByDungeonId(dungeonId);
                    requestList.Add(mapId);
                }
            }
            Module<WorldmapModule>.Instance.GetWorldMapElite(requestList);
        }

        /// <summary>
        /// Builds one row for each open copy of the chapter, in the chapter's copy order; an
        /// unknown chapter gives an empty list.
        /// </summary>
        public List<SMonGrpIdAndMapId> GetMonGrpMapByChapterId(short nId)
        {
            List<SMonGrpIdAndMapId> list = new List<SMonGrpIdAndMapId>();
            EliteChapter chapter = this.GetEliteChapterByKey(nId);
            if (chapter != null)
            {
                foreach (EliteCopyData data in chapter.copydata)
                {
                    if (!data.isOpen)
                    {
                        continue;
                    }
                    SMonGrpIdAndMapId item = new SMonGrpIdAndMapId();
                    item.MonGrpId = data._data.mongrp1;
                    item.MapId = Module<WorldmapModule>.Instance.GetMapIdByDungeonId(data._data.ID);
                    MonsterGroupData monsterGroupData = Module<MonsterGroupMgr>.Instance.GetMonsterGroupData(data._data.mongrp1);
                    // Falls back to mongrp2 when mongrp1 has no group data. If neither has data,
                    // the row keeps mongrp2 as its id, an empty name and quality 0.
                    if (monsterGroupData == null)
                    {
                        monsterGroupData = Module<MonsterGroupMgr>.Instance.GetMonsterGroupData(data._data.mongrp2);
                        item.MonGrpId = data._data.mongrp2;
                    }
                    if (monsterGroupData != null)
                    {
                        item.monName = monsterGroupData.name;
                        ItemData itemData = Module<PackObjManager>.Instance.GetItemData((short) monsterGroupData.itemID1);
                        if (itemData != null)
                        {
                            item.monQuality = itemData.quality;
                        }
                        else
                        {
                            item.monQuality = 0;
                        }
                    }
                    item.bAvail = data.isAvailable;
                    item.bSweep = data.isSweepable;
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Marks only local state: every open copy of the chapter whose map id matches becomes
        /// unavailable, and no event is raised.
        /// </summary>
        public void OnClickElite(int nMapId, short chapterId)
        {
            EliteChapter chapter = this.GetEliteChapterByKey(chapterId);
            if (chapter != null)
            {
                foreach (EliteCopyData data in chapter.copydata)
                {
                    if (!data.isOpen)
                    {
                        continue;
                    }
                    int mapIdByDungeonId = Module<WorldmapModule>.Instance.GetMapIdByDungeonId(data._data.ID);
                    if (mapIdByDungeonId == nMapId)
                    {
                        data.isAvailable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the last open chapter below nCurrentId and stops at the first key at or above it.
        /// For example, chapters 1 (open), 3 (open), 5, 7 enumerated in that order with nCurrentId
        /// 5 give 3. The result is -1 if there is none.
        /// </summary>
        public short GetPreChapterId(short nCurrentId)
        {
            short preChapterId = -1;
            foreach (KeyValuePair<short, EliteChapter> pair in this.eliteChapterData)
            {
                if ((pair.Key < nCurrentId) && pair.Value.isOpen)
                {
                    preChapterId = pair.Key;
                }
                if (pair.Key >= nCurrentId)
                {
                    break;
                }
            }
            return preChapterId;
        }

        /// <summary>
        /// The index counts only open chapters, and totalCount is the number of open chapters. For
        /// example, with open chapters 1, 2, 4 and chapterId 4, the index is 2 and totalCount is 3.
        /// A closed or unknown chapter gives -1.
        /// </summary>
        public int IndexOf(short chapterId, out int totalCount)
        {
            int index = -1;
            totalCount = 0;
            foreach (KeyValuePair<short, EliteChapter> pair in this.eliteChapterData)
            {
                if (pair.Value.isOpen)
                {
                    if (pair.Value.chapterId == chapterId)
                    {
                        index = totalCount;
                    }
                    totalCount++;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns the first open chapter after nCurrentId in enumeration order, or -1 if there is
        /// none.
        /// </summary>
        public short GetNextChapterId(short nCurrentId)
        {
            short nextChapterId = -1;
            foreach (KeyValuePair<short, EliteChapter> pair in this.eliteChapterData)
            {
                if ((pair.Key > nCurrentId) && pair.Value.isOpen)
                {
                    nextChapterId = pair.Key;
                    break;
                }
            }
            return nextChapterId;
        }

        /// <summary>
        /// True if any open copy of the chapter is still available; a chapter with no open copies
        /// gives false.
        /// </summary>
        public bool GetChapterCanBattle(short currChapter)
        {
            List<SMonGrpIdAndMapId> monGrpMapByChapterId = this.GetMonGrpMapByChapterId(currChapter);
            bool canBattle = false;
            foreach (SMonGrpIdAndMapId id in monGrpMapByChapterId)
            {
                canBattle = canBattle || id.bAvail;
            }
            return canBattle;
        }

        /// <summary>
        /// Falls back from the current chapter to the next open chapter, then to the previous open
        /// chapter, and gives -1 when no chapter is open.
        /// </summary>
        public short GetValidChapterId(short nCurrentId)
        {
            short key = -1;
            EliteChapter chapter = null;
            if (this.eliteChapterData.TryGetValue(nCurrentId, out chapter) && chapter.isOpen)
            {
                return nCurrentId;
            }
            key = this.GetNextChapterId(nCurrentId);
            if (key != -1)
            {
                return key;
            }
            return this.GetPreChapterId(nCurrentId);
        }

        /// <summary>
        /// The argument is true when only sweep flags changed, so listeners can skip a full
        /// rebuild.
        /// </summary>
        public delegate void EliteStateChange(bool bOnlyChangeSweep);
    }
}
