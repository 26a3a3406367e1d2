/*
 * Keeps the client's view of the world map and acts on it: the list of maps sent by the server,
 * the current map and warping between maps, auto-battle runs on normal and elite dungeons, and
 * gang bidding on PVP maps. The private constructor builds a dungeon-to-map lookup from config,
 * registers one handler per server message, caches two scene states, and sends the first map-info
 * and PVP-map requests. Replies then flow through the On* handlers, which decode the message,
 * update the map dictionary, current map and flags, and raise events for UI code to react to.
 * Request methods and their handlers work in pairs: Warp sets _inWarping and OnWarp clears it, and
 * each auto-battle action is answered in OnAutoBattle. Dispose undoes the registrations and state
 * caching made in the constructor.
 */
using UnityEngine;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.PackModule;
using Player = Assets.GameLogic.GameModules.CharacterModule.Player;

namespace Assets.GameLogic.GameModules.Worldmap
{
    public class WorldmapModule : System.IDisposable
    {
        private WorldmapModule()
        {
            // Runs before any request is sent, so dungeon-to-map lookups are filled before any
            // reply can reach GetDungeonOpen, GetMapSweepable or GetMapIdListByDungeonList.
            InitDungeonIdMapId();

            // Every RegisterMsg here has a matching UnregisterMsg in Dispose; a new handler needs
            // both, or it stays attached to MainConnection after disposal.
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapWarp, OnWarp);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapInfo, OnWorldMapInfo);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapOpen, OnMapOpen);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapUnlock, OnMapUnlock);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapSweepable, OnMakeMapSweepable);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapAutobattle, OnAutoBattle);

            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapElite, OnWorldMapElite);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapSP, OnSPINFO);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)RequestCode.WorldmapEliteReset, OnEliteReset);

            // These two PVP messages are keyed by ServerID values rather than RequestCode, but
            // they go through the same connection and are removed the same way in Dispose.
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)ServerID.IDLIST_SSID_GANG_BID_MAPSC, OnPVPMapInfo);
            GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg((int)ServerID.IDLIST_SSID_GANG_BIDSC, OnBidInfo);
            // This gang-bid config is looked up by map id in CreatePVPInfo to give each PVP map
            // its base data (links and level limit).
            _gangbidDataMgr.Load("Data/GangbidData");

            // These are the two states CheckState pushes after a successful warp; Dispose uncaches
            // the same two names.
            StateManager.Instance.CacheState("InMainCityState");
            StateManager.Instance.CacheState("DungeonState");

            //  request map info from Server
            CProto.CMD_WORLDMAP_INFOCS cs = new CProto.CMD_WORLDMAP_INFOCS();
            cs.m_bType = 0;
            cs.Cmd = (int)RequestCode.WorldmapInfo;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cs);

            InPVP = false;
            InPVPImperial = false;
			
			_eliteCopy = new EliteCopy();

            // The master player's gang attribute is sent as is; the reply goes to OnPVPMapInfo,
            // and a successful bid later repeats this same request.
            Player player = Module<CharacterModule.CharacterManager>.Instance.MasterPlayer();
            RequestPVPMapInfo(player.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID));
        }

        /// <summary>
        /// Stored only through the Reason property; nothing in this class reads it back.
        /// </summary>
        public enum HintReason
        {
            Null = 0,     //无引导
            Question = 1, //擂台赛
            EquipAssemble = 2,   //兑换材料
        }

        public event WarpHandle warpHandle;

        /// <summary>
        /// True from the moment Warp sends its request until OnWarp has finished with the reply,
        /// including its early-return paths.
        /// </summary>
        private bool _inWarping = false;
        public bool InWarping { get { return _inWarping; } }

        public bool InPVP { get; set; }

        public bool InPVPImperial { get; set; }

        public event OpenMapHandle openMapHandle;

		public event SweepMapHandle sweepMapHandle;

        public event OnAutoBattleStateChangeHandle autoBattleChangeHandle;
        public event AutoBattleStartEventHandle autoBattleStartEvent;
        public event AutoBattleStopEventHandle autoBattleStopEvent;
        public event AutoBattleGainEventHandle autoBattleGainEvent;
        public event AutoBattleMonsterEventHandle autoBattleMonsterEvent;
        public event AutoBattleFinishEventHandle autoBattleFinishEvent;
        public event AutoBattleAccelerateEventHandle autoBattleAccelerateEvent;
        public event AutoBattleOpenEventHandle autoBattleOpenEvent;

        public delegate void AutoBattleAccelerateEventHandle(int costTime);
        public delegate void AutoBattleFinishEventHandle();
        public delegate void AutoBattleGainEventHandle(int Coin, int Clover, int Exp, int Contribution,	int Popularity);
        public delegate void AutoBattleMonsterEventHandle(System.Collections.Hashtable data);
        public delegate void AutoBattleOpenEventHandle(int mapID,int costTime);
        public delegate void AutoBattleStartEventHandle(int mapId, int costTime, int updateTime, bool bIsElite);
        public delegate void AutoBattleStopEventHandle();
        
        public delegate void WorldMapOpenEventHandle(bool para);
        public event WorldMapOpenEventHandle worldMapOpenEvent;

        public delegate void RefreshPVPMapInfoEventHandler();
        public event RefreshPVPMapInfoEventHandler refreshPVPMapInfoEvent;

        /// <summary>
        /// Maps an item base id to the count from the most recent auto-battle gain; a repeat of the
        /// same id overwrites rather than adds, so awards (5,2) and (5,3) leave 5 -&gt; 3.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> _countDict = new System.Collections.Generic.Dictionary<int, int>();

        /// <summary>
        /// 活动剩余时间
        /// </summary>
        private int _costTime;

        /// <summary>
        /// Returns the value OnAutoBattle copies from m_dwCostTime, which is refreshed on every
        /// auto-battle reply whatever its action.
        /// </summary>
        public int GetCostTime()
        {
            return _costTime;
        }

        public EliteCopy EliteCopyInst
        {
            get { return _eliteCopy; }
        }

        /// <summary>
        /// Must mirror the constructor: each handler registered there is unregistered here and the
        /// two cached states are uncached. Of the public events, only openMapHandle and
        /// autoBattleChangeHandle are reset.
        /// </summary>
        public void Dispose()
        {
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapWarp, OnWarp);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapInfo, OnWorldMapInfo);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapOpen, OnMapOpen);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapUnlock, OnMapUnlock);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapSweepable, OnMakeMapSweepable);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapAutobattle, OnAutoBattle);

            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapElite, OnWorldMapElite);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapSP, OnSPINFO);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)RequestCode.WorldmapEliteReset, OnEliteReset);

            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)ServerID.IDLIST_SSID_GANG_BID_MAPSC, OnPVPMapInfo);
            GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg((int)ServerID.IDLIST_SSID_GANG_BIDSC, OnBidInfo);

            StateManager.Instance.UncacheState("InMainCityState");
            StateManager.Instance.UncacheState("DungeonState");

            _countDict = null;

            NearMaps.Clear();
            OwnMaps.Clear();
            PvpMapInfos.Clear();
            
            _eliteCopy = null;

            openMapHandle = null;
            autoBattleChangeHandle = null;
        }

        /// <summary>
        /// Null until OnWarp gets a successful reply for a map id present in _mapDict;
        /// OnWorldMapInfo sets it back to null.
        /// </summary>
        public SceneMap CurrentMap { get { return _currentMap; } }

        public int CurrentMapEntry { get { return _currentMapEntry; } }

        public string BattleScene
        {
            get { return _battleScene; }
            set { _battleScene = value; }
        }

        /// <summary>
        /// The setter raises autoBattleChangeHandle with the new value every time, even when the
        /// value does not change.
        /// </summary>
        public bool IsAutoBattle
        {
            get { return _isAutoBattle; }
            set
            {
				_isAutoBattle = value;
                autoBattleChangeHandle(value);
            }
        }

        /// <summary>
        /// 精英副本
        /// </summary>
        public bool IsElite
        {
            get { return _isElite; }
        }

        /// <summary>
        /// Write-only; LoadCurrentMap passes it to the scene loader, and OnWorldMapInfo forces it
        /// to true before its own warp.
        /// </summary>
        public bool ShowLoading { set { _showLoading = value; } }

        /// <summary>
        /// Looks up _mainCityId, so it returns null until OnWorldMapInfo has set that id and put a
        /// map with it into _mapDict.
        /// </summary>
        public SceneMap MainCity { get { return GetSceneMap(_mainCityId); } }

        /// <summary>
        /// Builds a fresh array copy of the dictionary values on each read, so loops such as
        /// GetDungeonOpen copy every map per call; an empty dictionary gives an empty array, not
        /// null.
        /// </summary>
        public SceneMap[] SceneMaps
        {
            get
            {
                SceneMap[] mapArray = null;
                if (_mapDict.Values.Count > 0)
                {
                    mapArray = new SceneMap[_mapDict.Values.Count];
                    _mapDict.Values.CopyTo(mapArray, 0);
                }
                else
                {
                    mapArray = new SceneMap[0];
                }

                return mapArray;
            }
        }

        /// <summary>
        /// Returns null for ids not sent by the server in the last map-info message.
        /// </summary>
        public SceneMap GetSceneMap(uint id)
        {
            SceneMap scene = null;
            if (_mapDict.ContainsKey(id))
            {
                scene = _mapDict[id];
            }

            return scene;
        }

        /// <summary>
        /// Walks the current map's neighbours in order and returns the first one whose template id
        /// matches; returns 0 when there is no current map, no neighbour matches, or a neighbour id
        /// is missing from _mapDict.
        /// </summary>
        public uint GetAdjoinMapId(uint templateId)
        {
            if (_currentMap != null)
            {
                foreach (uint mapId in _currentMap.AdjoinMaps)
                {
                    SceneMap map = GetSceneMap(mapId);
                    if (map != null)
                    {
                        if (map.TemplateId == templateId)
                            return mapId;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads _currentMap directly, so it needs a successful warp to have set the current map
        /// first.
        /// </summary>
        public bool IsCurrentScene(string sceneName)
        {
            return sceneName == _currentMap.SceneName;
        }

        /// <summary>
        /// With no current map the comparison is against 0, so it is true then only if _mainCityId
        /// is also 0.
        /// </summary>
        public bool InMainCity()
        {
            return _mainCityId == (_currentMap != null ? _currentMap.Id : 0);
        }

        /// <summary>
        /// Loads the scene of _currentMap, so a successful warp must have set it first.
        /// </summary>
        public void LoadCurrentMap()
        {
			SceneManager.Instance.LoadLevelScene(_currentMap.SceneName, _showLoading);
        }

        public bool WarpMainCity()
        {
            return Warp(_mainCityId, 0);
        }

        /// <summary>
        /// Always returns true; the result comes later in OnWarp. _inWarping stays true until that
        /// reply is processed, and UIMsgCenter is told to wait for the WorldmapWarp reply.
        /// </summary>
        public bool Warp(uint mapId, uint nodeId, uint activityId = 0, uint roomid = 0)
        {
            _inWarping = true;
            CProto.CMD_WORLDMAP_WARPCS cs = new CProto.CMD_WORLDMAP_WARPCS();
            cs.m_dwNodeID = nodeId;
            cs.m_dwMapID = mapId;
            cs.m_dwActivityID = activityId;
            cs.m_dwRoomID = roomid;
            cs.Cmd = (int)RequestCode.WorldmapWarp;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cs);
            UIMsgCenter.WaitForNetMsg((int)RequestCode.WorldmapWarp, 2f, 60f);
            return true;
        }

        /// <summary>
        /// Warps to another node of the current map; returns false and sends nothing when there is
        /// no current map.
        /// </summary>
        public bool ReWarp(uint nodeId)
        {
            SceneMap map = CurrentMap;
            if (map != null)
            {
                return Warp(map.Id, nodeId);
            }
            return false;
        }

        //精英副本

        private bool _isElite;
        private uint _mainCityId;
        private string _battleScene;
        private bool _isAutoBattle;
        private bool _showLoading;
        private SceneMap _currentMap;
        private int _currentMapEntry;

        private int _itemCount = 0;


        /// <summary>
        /// Keyed by server map id; filled only by OnWorldMapInfo, which clears it first, and read
        /// by every map lookup in this class.
        /// </summary>
        private System.Collections.Generic.Dictionary<uint, SceneMap> _mapDict =
            new System.Collections.Generic.Dictionary<uint, SceneMap>();

		/// <summary>
		/// DungeonID to MapID
		/// </summary>
		private System.Collections.Generic.Dictionary<short, short> _DungeonId2MapId = new System.Collections.Generic.Dictionary<short, short>();
		

		/// <summary>
		/// Created in the constructor and set to null in Dispose; elite info, reset, open and
		/// sweepable replies are forwarded to it.
		/// </summary>
		protected EliteCopy _eliteCopy;

		/// <summary>
		/// The length field is a byte, so a list of 256 ids would be sent with length 0; the reply
		/// is handled by OnWorldMapElite.
		/// </summary>
		public void GetWorldMapElite(System.Collections.Generic.List<int> mapIds)
		{
            CProto.CMD_WORLDMAP_ELITEINFOCS cmd = new CProto.CMD_WORLDMAP_ELITEINFOCS();
            cmd.m_dwMapIds_arraylen = (byte)mapIds.Count;
            cmd.m_dwMapIds = mapIds.ToArray();
            cmd.Cmd = (int)RequestCode.WorldmapElite;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cmd);
		}

		/// <summary>
		/// Unlike GetDungeonIDList, this takes every copy in the chapter without checking whether
		/// it is open or sweepable. Dungeons that are not in _DungeonId2MapId are dropped when
		/// converting to map ids, and an unknown chapter sends an empty list.
		/// </summary>
		public void ResetElite(short chapterId)
		{
            System.Collections.Generic.List<int> dungeonIds = new System.Collections.Generic.List<int>();
            EliteChapter chapter = Module<WorldmapModule>.Instance.EliteCopyInst.GetEliteChapterByKey(chapterId);
            if (chapter != null)
            {
                foreach (EliteCopyData copy in chapter.copydata)
                {
                    dungeonIds.Add(copy._data.ID);
                }
            }

            System.Collections.Generic.List<int> mapIds = GetMapIdListByDungeonList(dungeonIds);

            CProto.CMD_WORLDMAP_ELITE_RESETCS cmd = new CProto.CMD_WORLDMAP_ELITE_RESETCS();
            cmd.m_dwMapIds_arraylen = (byte)mapIds.Count;
            cmd.m_dwMapIds = mapIds.ToArray();
            cmd.Cmd = (int)RequestCode.WorldmapEliteReset;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cmd);
		}

		/// <summary>
		/// For each config row, maps its serverID to its ID; if two rows share a serverID, the
		/// later row in key order wins. GetKeyList fills mapIdList through the ref argument before
		/// the loop.
		/// </summary>
		protected void InitDungeonIdMapId()
		{
			System.Collections.Generic.List<object> mapIdList = null;
			WorldMapDataMgr.Instance._mapDataMgr.GetKeyList(ref mapIdList);
			foreach (var id in mapIdList)
			{
				short worlMapId = System.Convert.ToInt16(id);
				Assets.GameLogic.Data.WorldMapData data = WorldMapDataMgr.Instance._mapDataMgr.GetData(worlMapId) as Assets.GameLogic.Data.WorldMapData;
				if (data != null)
				{
                    _DungeonId2MapId[data.serverID] = data.ID;
				}
			}
		}

        /// <summary>
        /// Reads the config row directly instead of inverting _DungeonId2MapId; returns -1 when the
        /// map id has no config row.
        /// </summary>
        public short GetDungeonIdByMapId(short mapId)
        {
            short dungeonId = -1;
            var mapData = WorldMapDataMgr.Instance._mapDataMgr.GetData(mapId) as Assets.GameLogic.Data.WorldMapData;
            if (mapData != null)
            {
                dungeonId = mapData.serverID;
            }
            return dungeonId;
        }

		/// <summary>
		/// TryGetValue assigns the default 0 to its out argument when the key is missing, so an
		/// unknown dungeon id yields 0, not the initial -1.
		/// </summary>
		public short GetMapIdByDungeonId(short dungId)
		{
			var mapId = (short)-1;
			if (_DungeonId2MapId.TryGetValue(dungId, out mapId))
			{
			}
			return mapId;
		}

		/// <summary>
		/// Converts the dungeon id to a map id, then scans the current map list; returns false when
		/// the dungeon is unknown or the server sent no map with that id.
		/// </summary>
		public bool GetDungeonOpen(short dungId)
		{
            bool isopen = false;
            short worlMapId = -1;

            if (_DungeonId2MapId.TryGetValue(dungId, out worlMapId))
            {
                foreach (SceneMap map in SceneMaps)
                {
                    if (map.Id == worlMapId)
                    {
                        isopen = map.Open;
                        break;
                    }
                }
            }

            return isopen;
		}

        /// <summary>
        /// Same lookup as GetDungeonOpen but reads the Sweepable flag, which OnWorldMapInfo sets
        /// initially and OnMakeMapSweepable can later turn on.
        /// </summary>
        public bool GetMapSweepable(short dungId)
        {
            bool isSweepable = false;
            short worlMapId = -1;

            if (_DungeonId2MapId.TryGetValue(dungId, out worlMapId))
            {
                foreach (SceneMap map in SceneMaps)
                {
                    if (map.Id == worlMapId)
                    {
                        isSweepable = map.Sweepable;
                        break;
                    }
                }
            }
            return isSweepable;
        }

		/// <summary>
		/// Keeps the input order and silently skips unknown dungeons, so the result can be shorter
		/// than the input; each id is cast to short before lookup.
		/// </summary>
		public System.Collections.Generic.List<int> GetMapIdListByDungeonList(System.Collections.Generic.List<int> dungeonIdList)
		{
            System.Collections.Generic.List<int> mapIdList = new System.Collections.Generic.List<int>();
			foreach (int dungeonId in dungeonIdList)
			{
                short mapId = 0;
				if (_DungeonId2MapId.TryGetValue((short)dungeonId, out mapId))
				{
					mapIdList.Add(mapId);
				}
			}
			return mapIdList;
		}
        #region AutoBattle
        //精英副本挂机
        public bool AutoBattleElite(short chapterId, byte bAction)
        {
            // Only copies that are available, open and sweepable are included, and they are then
            // turned into map ids.
            System.Collections.Generic.List<int> dungeonIds = GetDungeonIDList(chapterId);
            System.Collections.Generic.List<int> mapIds = GetMapIdListByDungeonList(dungeonIds);

            CProto.CMD_WORLDMAP_AUTOBATTLECS battleData = new CProto.CMD_WORLDMAP_AUTOBATTLECS();
            battleData.Cmd = (int)RequestCode.WorldmapAutobattle;
            // The protocol array has five slots and the loop writes one per map id, so a chapter
            // must give at most five eligible maps.
            battleData.m_dwMapIds = new int[5];
            for(int i=0;i<mapIds.Count;i++)
            {
                    battleData.m_dwMapIds[i] = mapIds[i];
            }
            battleData.m_dwMapIds_arraylen = (byte)mapIds.Count;
            // The reply echoes this flag, and OnAutoBattle copies it into _isElite.
            battleData.m_bIsElite = 1;
            battleData.m_bAction = bAction;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(battleData);
            return true;
        }
        /// <summary>
        /// Sends one map in slot 0 with a length of 1; rounds is passed only on this non-elite
        /// path.
        /// </summary>
        public bool AutoBattle(int mapId, byte bAction, int rounds)
        {
            CProto.CMD_WORLDMAP_AUTOBATTLECS battleData = new CProto.CMD_WORLDMAP_AUTOBATTLECS();
            battleData.Cmd = (int)RequestCode.WorldmapAutobattle;

            battleData.m_dwMapIds = new int[5];
            battleData.m_dwMapIds[0] = mapId;
            battleData.m_dwMapIds_arraylen = 1;
            battleData.m_bIsElite = 0;

            battleData.m_bAction = bAction;
            battleData.m_dwRounds = rounds;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(battleData);
            // Gain requests do not block the UI waiting for a reply; all other actions do.
            if(bAction!=(int)WorldMapActionCode.Gain)
                UIMsgCenter.WaitForNetMsg((int)RequestCode.WorldmapAutobattle, 2f, 60f);
            return true;
        }

        /// <summary>
        /// Decodes the message and hands it to the elite-copy object, which keeps the per-chapter
        /// state.
        /// </summary>
        private void OnWorldMapElite(ref byte[] data, int msgLen)
        {
            CProto.CMD_WORLDMAP_ELITEINFOSC cmd = new CProto.CMD_WORLDMAP_ELITEINFOSC();
            cmd.Decode(ref data, 0, msgLen);

            _eliteCopy.OnWorldMapElite(cmd);
        }

        private void OnEliteReset(ref byte[] data, int msgLen)
        {
            CProto.CMD_WORLDMAP_ELITE_RESETSC cmd = new CProto.CMD_WORLDMAP_ELITE_RESETSC();
            cmd.Decode(ref data, 0, msgLen);

            _eliteCopy.OnEliteReset(cmd);
        }


        /// <summary>
        /// Dispatches on the action byte. _costTime, _isElite and the view's elite flag are updated
        /// for every action before the branch runs.
        /// </summary>
        private void OnAutoBattle(ref byte[] data, int msgLen)
        {
            SpyBehavior.PostBehavior("WorldmapAutoBattle", string.Empty, string.Empty);
            CProto.CMD_WORLDMAP_AUTOBATTLESC battleData = new CProto.CMD_WORLDMAP_AUTOBATTLESC();
            battleData.Decode(ref data, 0, msgLen);
            byte action = battleData.m_bAction;
            byte result = battleData.m_bResult;
            byte isrun = battleData.m_bIsRuning;
            _costTime = battleData.m_dwCostTime;
            _isElite = (battleData.m_bIsElite == 1);

             if(WorldMapView.Instance!=null)
                WorldMapView.Instance.isElite = _isElite;
            if (action == (int)WorldMapActionCode.Start)
            {
                // A start that did not succeed changes nothing beyond the fields already copied
                // above.
                if (result == (int)WorldMapResultCode.Success)
                {
                    _objts = null;
                    IsAutoBattle = true;
                    FireAutobattleStartEvent(battleData.m_dwMapID, _costTime, battleData.m_dwCostTimePerRound,
                                             battleData.m_bIsElite == 1);
                }
            }
            else if (action == (int)WorldMapActionCode.Stop)
            {
                // When the bag is full, auto-battle state is left unchanged and the player is
                // asked whether to open the bag; any other stop result ends auto-battle and fires
                // the finish event.
                if (result == (int)WorldMapResultCode.BagIsFull)
                {
                    UIMsgCenter.MsgBox(Localization.GetString("autobattle_bagfull"), UIMsgBox.ButtonType.YESNO, EnsureTransfer);
                }
                else
                {
                    _objts = null;
                    IsAutoBattle = false;
                    FireAutobattleFinishEvent();
                }
            }
            else if (action == (int)WorldMapActionCode.Gain)
            {
                // _objts is cleared first and rebuilt only when the award has items, so GetObjects
                // returns null after an empty gain; _itemCount keeps the length sent by the
                // server.
                _objts = null;
                _itemCount = battleData.m_dwAwardItem_arraylen;
                if (_itemCount > 0)
                {
                    CreateItems(battleData.m_dwAwardItem);
                };

                if(WorldMapView.Instance!=null)
                    WorldMapView.Instance.isElite = _isElite;
                FireAutobattleGainEvent(battleData.m_dwGainMoney, battleData.m_dwGainClover, battleData.m_dwGainExp,
                                        battleData.m_dwGainContribution, battleData.m_dwGainPopularity);
            }
            else if (action == (int)WorldMapActionCode.Query)
            {
                // The query reply carries the running flag, the map and cost time, and the monster
                // list used by AutoBattleQueryMonsters.
                AutoBattleQueryMonsters(ref battleData);
            }
            else if (action == (int)WorldMapActionCode.Accelerate)
            {
                FireAutobattleAccelerateEvent(_costTime);
            }
            else if (action == (int)WorldMapActionCode.AutoStop)
            {
                FireAutobattleStopEvent();
            }
        }
        /// <summary>
        /// Answer callback for the bag-full dialog; only YES opens the bag UI, and auto-battle
        /// stays as it was either way.
        /// </summary>
        private void EnsureTransfer(UIMsgBox.Result result)
        {
            if (result.ResultID == UIMsgBox.ButtonID.YES)
            {
                MainUI.Instance.ToggleUIBlock("ItemBagUI");
            }  
        }

		/// <summary>
		/// Sets IsAutoBattle from the running flag, which raises autoBattleChangeHandle. When
		/// running and the AutoDoAll object is absent, it asks the world map view to open it and
		/// searches again.
		/// </summary>
		private void AutoBattleQueryMonsters(ref CProto.CMD_WORLDMAP_AUTOBATTLESC battleData)
		{
            GameObject topmenuView = GameObject.Find("AutoDoAll");
            if (battleData.m_bIsRuning == 0)
            {
                IsAutoBattle = false;
            }
            else
            {
                IsAutoBattle = true;
            }

            if (IsAutoBattle && topmenuView == null && WorldMapView.Instance != null)
            {
                WorldMapView.Instance.OnAutoDoAll();
                topmenuView = GameObject.Find("AutoDoAll");
            }

			// Without the AutoDoAll object, neither the open event nor the monster event is fired.
			if(topmenuView == null)
				return;

            AutoBattle battle = topmenuView.GetComponent<AutoBattle>(); 
            if (IsAutoBattle)
            {
                // When not running, the open event gets zeros so listeners can show an idle state.
                FireAutobattleOpenEvent(battleData.m_dwMapID, battleData.m_dwCostTime); 
            } 
            else
            {
                FireAutobattleOpenEvent(0, 0);
            }
			// Counts how often each monster id appears, for example [7, 7, 9] becomes {7: 2, 9:
			// 1}. Keys are boxed shorts, so a listener that looks up with an int key will not find
			// them.
			System.Collections.Hashtable monsters = new System.Collections.Hashtable();
            for (int i = 0; i < battleData.m_monsters_arraylen; i++)
            {
                short monsterId = (short)battleData.m_monsters[i];
				if(monsters[monsterId] == null)
				{
					monsters[monsterId] = 1;
				}
				else
				{
					monsters[monsterId] = (int)monsters[monsterId] + 1;
				}
            }
            
			FireAutobattleMonsterEvent(monsters);
		}

        /// <summary>
        /// The array is allocated only when there are items. A null entry leaves a null slot, which
        /// FlyGainIcon skips, and only non-null items are counted.
        /// </summary>
        private void CreateItems(CProto.Item[] items)
        {
            if (items.Length > 0)
            {
                _objts = new PackObject[items.Length];
            }
            for (int i = 0; i < items.Length; ++i)
            {
                if (items[i] != null)
                {
                    _objts[i] = Module<PackModule.PackObjManager>.Instance.CreatePackObj((short)items[i].m_wBaseID, items[i].m_bCount);
                    AddCountDict(items[i]);
                }
            }
        }

		/// <summary>
		/// Overwrites any earlier count for the same base id instead of adding to it.
		/// </summary>
		private void AddCountDict(CProto.Item item)
		{
			_countDict[(int)item.m_wBaseID] = (int)item.m_bCount;
		}

		/// <summary>
		/// Returns 0 for ids not in the latest gain.
		/// </summary>
		public int GetItemCount(int id)
		{
			int count = 0;
			if(_countDict.ContainsKey(id))
			{
				count = _countDict[id];
			}
			return count;
		}

        private PackObject[] _objts;

		public PackObject[] GetObjects()
		{
			if(_objts != null)
			{
				return _objts;
			}
			return null;
		}

        /// <summary>
        /// Returns the award length from the last Gain reply, including any null entries in it.
        /// </summary>
        public int GetItemsCount()
        {
            return _itemCount;
        }

        /// <summary>
        /// Reads _objts.Length, so it needs the array built by the last Gain that had items. Icon
        /// ids are zero-padded to four digits, for example 12 becomes "item0012".
        /// </summary>
        public void FlyGainIcon()
        {
            if (_objts.Length > 0)
            {
                foreach (PackObject po in _objts)
                {
                    if(po != null && IconFlyin.Instance != null)
                        IconFlyin.Instance.AddIcon("item" + po.Data.iconID.ToString("D4"), IconFlyin.FlyTarget.Bag);
                }
            }
        }
        #endregion

        public WorldmapModule.HintReason Reason
        {
            set;
            get;
        }

        /// <summary>
        /// Clears _inWarping on every path, including the early returns.
        /// </summary>
        private void OnWarp(ref byte[] data, int msgLen)
        {
            SpyBehavior.PostBehavior("OnWarp", string.Empty, string.Empty); 
            // With no master object, the reply is dropped without being decoded.
            if (Module<CharacterModule.CharacterManager>.Instance.Master == null)
            {
                _inWarping = false;
                return;
            }


            CProto.CMD_WORLDMAP_WARPSC cs = new CProto.CMD_WORLDMAP_WARPSC();
            cs.Decode(ref data, 0, msgLen);

            GameObject master = Module<CharacterModule.CharacterManager>.Instance.Master;
            Player player = master.GetComponent<Player>();
            uint isTempRole = player.GetAttribute(CProto.CONSTANT.LIFEATT_IS_TEMP_ROLE);
            // A temporary role warping to the main city returns here, before the tutorial UI,
            // warpHandle or the current map are touched.
            if(isTempRole > 0 )
            {
                if (cs.m_dwMapID == _mainCityId)
                {
                    _inWarping = false;
                    return;
                }
            }
            bool show = false;
            if (isTempRole > 0)
            {
                show = true;
            }
            
            TyroUI.Instance.ShowTyro(show);

            // Fired before _currentMap changes, so handlers still see the previous map and get the
            // raw result code for failures too.
            if (warpHandle != null)
            {
                warpHandle(cs.m_bResult, cs.m_dwMapID);
            }

            if (cs.m_bResult == (int)WorldmapWarpResult.SUCESS)
            {
                // If the id is not in _mapDict, _currentMap becomes null and no state change is
                // made.
                _currentMap = GetSceneMap(cs.m_dwMapID);
                _currentMapEntry = (int)cs.m_dwNodeID;
                if(_currentMap!=null)
                {
                    CheckState(_currentMap.Type);
                }

            }
            else if (cs.m_bResult == (int)WorldmapWarpResult.NODE)
            {
                WarpMainCity();
            }
            else if (cs.m_bResult == (int)WorldmapWarpResult.MAP)
            {
                if (_currentMap == null)
                    WarpMainCity();
            }
            // After a fallback WarpMainCity has set _inWarping to true, this line sets it back to
            // false while that second request is still waiting for its reply.
            _inWarping = false;
        }

        /// <summary>
        /// Rebuilds all map state from scratch. _currentMap is cleared together with the
        /// dictionary, so the current map is only set again by the warp that follows.
        /// </summary>
        private void OnWorldMapInfo(ref byte[] data, int msgLen)
        {
            CProto.CMD_WORLDMAP_INFOSC cs = new CProto.CMD_WORLDMAP_INFOSC();
            cs.Decode(ref data, 0, msgLen);

            _currentMap = null;
            _mapDict.Clear();

            foreach (CProto.MapTile mapData in cs.m_maps)
            {
                // The first tile with a given id wins; later duplicates are logged and dropped.
                if (!_mapDict.ContainsKey(mapData.m_dwMapID))
                {
                    string mapName = null;
                    string mapDesc = null;
                    // A map without a config row still gets added, with a null name and
                    // description.
                    Assets.GameLogic.Data.WorldMapData cfg = WorldMapDataMgr.Instance._mapDataMgr.GetData((short)mapData.m_dwMapID) as Assets.GameLogic.Data.WorldMapData;
                    if (cfg != null)
                    {
                        mapName = cfg.name;
                        mapDesc = cfg.desc;
                    }

                    SceneMap map = new SceneMap(mapData.m_bType, mapData.m_dwMapID, mapName, mapDesc, mapData.m_dwSceneTemplateID);
                    map.Open = mapData.m_bOpen != 0 ? true : false;
                    map.Unlock = mapData.m_bUnlock != 0 ? true : false;
                    map.Sweepable = mapData.m_bSweepable != 0 ? true : false;

                    foreach (uint adjoinMapId in mapData.m_adjoinMaps)
                    {
                        map.AdjoinMaps.Add(adjoinMapId);
                    }

                    _mapDict[mapData.m_dwMapID] = map;
                }
                else
                {
                    UnityEngine.Debug.LogWarning("Same map id founded when inserting in worldmap module");
                }
            }
            
            _mainCityId = cs.m_dwMainCityID;
            Player p = Module<CharacterModule.CharacterManager>.Instance.MasterPlayer();
            // A temporary role with the value 1 is sent straight into BattleState with a fixed
            // battle scene and a challenge request, and no warp is made.
            if (p != null && p.GetAttribute(CProto.CONSTANT.LIFEATT_IS_TEMP_ROLE) == 1)
            {
                Module<WorldmapModule>.Instance.BattleScene = "BattleScene_posuichengzhan";
                StateManager.Instance.PushState("BattleState");
                CProto.CMD_CHALLENGE_MONSTERGROUPCS monster = new CProto.CMD_CHALLENGE_MONSTERGROUPCS();
                monster.Cmd = (int)RequestCode.FuBenSweepOne;
                monster.m_monsterGrpID = 1002;
                GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(monster);
            }
            else if (_currentMap == null || _currentMap.Id != cs.m_dwCurrentMapID)
            {
                _showLoading = true;
                UnityEngine.Debug.Log("WorldMapModule.OnWorldMapInfo mapid:" + cs.m_dwCurrentMapID.ToString() + " activityId:" + cs.m_dwActivityID.ToString());
                Module<ActivityModule.ActivityManager>.Instance._nActivityId = (int)cs.m_dwActivityID;
                Warp(cs.m_dwCurrentMapID, cs.m_dwCurrentNodeID, cs.m_dwActivityID, cs.m_dwRoomID);
            }                

        }

        /// <summary>
        /// The event and the elite copy are told about the opened map before its SceneMap flag is
        /// set, and even when the map is not in _mapDict.
        /// </summary>
        private void OnMapOpen(ref byte[] data, int msgLen)
        {
            CProto.CMD_WORLDMAP_OPENSC cs = new CProto.CMD_WORLDMAP_OPENSC();
            cs.Decode(ref data, 0, msgLen);


            if (openMapHandle != null)
            {
                openMapHandle(cs.m_dwMapID);
            }

            _eliteCopy.OpenMapHandle(cs.m_dwMapID);
            SceneMap map = GetSceneMap(cs.m_dwMapID);
            if (map != null)
            {
                map.Open = true;
            }
        }

        /// <summary>
        /// Unknown map ids are ignored; only the Unlock flag changes.
        /// </summary>
        private void OnMapUnlock(ref byte[] data, int msgLen)
        {
            CProto.CMD_WORLDMAP_UNLOCKSC cs = new CProto.CMD_WORLDMAP_UNLOCKSC();
            cs.Decode(ref data, 0, msgLen);

            SceneMap map = GetSceneMap(cs.m_dwMapID);
            if (map != null)
            {
                map.Unlock = true;
            }
        }

        /// <summary>
        /// The flag is set first and then the elite copy is told; the elite copy is told even when
        /// the map is unknown.
        /// </summary>
        private void OnMakeMapSweepable(ref byte[] data, int msgLen)
        {
            CProto.CMD_WORLDMAP_SWEEPABLESC cs = new CProto.CMD_WORLDMAP_SWEEPABLESC();
            cs.Decode(ref data, 0, msgLen);

            SceneMap map = GetSceneMap(cs.m_dwMapID);
            if (map != null)
            {
                map.Sweepable = true;
            }
            _eliteCopy.SweepMapHandle(cs.m_dwMapID);
        }

        /// <summary>
        /// Shows a system notice only when the amount is positive; the amount is formatted into the
        /// localized hint text.
        /// </summary>
        private void OnSPINFO(ref byte[] data, int msgLen)
        {
            CProto.CMD_WORLDMAP_SPINFOSC cs = new CProto.CMD_WORLDMAP_SPINFOSC();
            cs.Decode(ref data, 0, msgLen);

            if (cs.m_dwSPSub > 0)
            {
                string strMsg = string.Format(Localization.GetString("worldmap_sphint"), cs.m_dwSPSub);
                UIMsgCenter.SystemNotify(strMsg, false);
            }
        }

        /// <summary>
        /// Scene type 1 selects the main-city state and types 2 or 3 select the dungeon state;
        /// other types leave states alone. If InGameState is in the stack but not on top, the stack
        /// is popped down to it, and the new state is pushed only when InGameState is then current.
        /// For example, a type-1 map while in DungeonState above InGameState pops to InGameState
        /// and then pushes InMainCityState.
        /// </summary>
        private void CheckState(int sceneType)
        {
            string newState = null;
            if (sceneType == 1)
            {
                newState = "InMainCityState";
            }
            else if (sceneType == 2 || sceneType == 3)
            {
                newState = "DungeonState";
            }

            if (string.IsNullOrEmpty(newState))
            {
                return;
            }
            // check InGameState first
            string curState = "InGameState";
            if (StateManager.Instance.CurrentStateName != curState && StateManager.Instance.ContainState(curState))
                StateManager.Instance.PopToState(curState);

            if (StateManager.Instance.CurrentStateName == curState)
                StateManager.Instance.PushState(newState);

        }

        #region Event Function
        /// <summary>
        /// Like the other Fire methods, this does nothing when no listener is attached.
        /// </summary>
        public void FireAutobattleStartEvent(int mapId, int costTime, int updateTime, bool bIsElite)
        {
            if (autoBattleStartEvent != null)
            {
                autoBattleStartEvent(mapId, costTime, updateTime, bIsElite);
            }
        }

        public void FireAutobattleStopEvent()
        {
            if (autoBattleStopEvent != null)
            {
                autoBattleStopEvent();
            }
        }

        public void FireAutobattleFinishEvent()
        {
            if (autoBattleFinishEvent != null)
            {
                autoBattleFinishEvent();
            }
        }

        public void FireAutobattleAccelerateEvent(int costTime)
        {
            if (autoBattleAccelerateEvent != null)
            {
                autoBattleAccelerateEvent(costTime);
            }
        }

        public void FireAutobattleMonsterEvent(System.Collections.Hashtable data)
        {
            if(autoBattleMonsterEvent != null)
            {
                autoBattleMonsterEvent(data);
            }
        }

        public void FireAutobattleGainEvent(int Coin, int Clover, int Exp, int Contribution, int Popularity)
        {
            if (autoBattleGainEvent != null)
            {
                autoBattleGainEvent(Coin, Clover, Exp, Contribution, Popularity);
            }
        }

        public void FireAutobattleOpenEvent(int mapID, int costTime)
        {
            if (autoBattleOpenEvent != null)
            {
                autoBattleOpenEvent(mapID, costTime);
            }
        }

        public void FireWorldMapOpenEvent(bool para)
        {
            if (worldMapOpenEvent != null)
                worldMapOpenEvent(para);
        }
        #endregion

        #region PVP
        /// <summary>
        /// Fixed at 30 entries. CopyTo overwrites only as many slots as the server sent, so entries
        /// beyond that keep older data and are used again by CreatePVPInfo, and more than 30 maps
        /// would make CopyTo throw.
        /// </summary>
        private CProto.MapData[] _pvpMapData = new CProto.MapData[30];

        public CProto.MapData[] PVPMapData
        {
            get{
                return _pvpMapData;
            }
        }

        /// <summary>
        /// All four lists are rebuilt in CreatePVPInfo from _pvpMapData; Dispose clears three of
        /// them.
        /// </summary>
        public System.Collections.Generic.List<PVPMapInfo> NearMaps = new System.Collections.Generic.List<PVPMapInfo>();
        public System.Collections.Generic.List<PVPMapInfo> OwnMaps = new System.Collections.Generic.List<PVPMapInfo>();
        public System.Collections.Generic.List<PVPMapInfo> PvpMapInfos = new System.Collections.Generic.List<PVPMapInfo>();
        public System.Collections.Generic.List<PVPMapInfo> ShowPvpMapInfos = new System.Collections.Generic.List<PVPMapInfo>();

        private Core.DataManager.DataManager<Assets.GameLogic.Data.GangbidData> _gangbidDataMgr = new Core.DataManager.DataManager<Assets.GameLogic.Data.GangbidData>();

        /// <summary>
        /// The reply goes to OnPVPMapInfo; UIMsgCenter is told to wait for it.
        /// </summary>
        public void RequestPVPMapInfo(uint gangID)
        {
            CProto.CMD_SSID_GANG_BID_MAPCS cs = new CProto.CMD_SSID_GANG_BID_MAPCS();
            cs.m_dwGangId = gangID;
            cs.Cmd = (int)ServerID.IDLIST_SSID_GANG_BID_MAPCS;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cs);
            UIMsgCenter.WaitForNetMsg((int)ServerID.IDLIST_SSID_GANG_BID_MAPCS, 2f, 20f);
        }

        public void OnPVPMapInfo(ref byte[] data, int msgLen)
        {
            CProto.CMD_SSID_GANG_BID_MAPSC cs = new CProto.CMD_SSID_GANG_BID_MAPSC();
            cs.Decode(ref data, 0, msgLen);

            // A reply with no maps changes nothing, including CurrentPVPState and LeftTime.
            if (cs.m_stBidMap.m_stMaps != null && cs.m_stBidMap.m_stMaps.Length > 0)
            {
                CurrentPVPState = cs.m_stBidMap.m_dwMapStat;
                LeftTime = cs.m_stBidMap.m_dwStatLastTime;

                cs.m_stBidMap.m_stMaps.CopyTo(_pvpMapData, 0);
                CreatePVPInfo(_pvpMapData);
            }
        }

        /// <summary>
        /// Compared against PVP_State values in CheckOwnAndNearMap.
        /// </summary>
        public int CurrentPVPState; 
        public uint LeftTime; 

        public void FireRefreshPVPMapInfoEvent()
        {
            if (refreshPVPMapInfoEvent != null)
            {
                refreshPVPMapInfoEvent();
            }
        }

        /// <summary>
        /// Null slots are skipped. The show list and own/near lists are built before the refresh
        /// event, so listeners see complete lists.
        /// </summary>
        private void CreatePVPInfo(CProto.MapData[] data)
        {
            PvpMapInfos.Clear();
            OwnMaps.Clear();
            NearMaps.Clear();

            foreach (CProto.MapData mapdata in data)
            {
                if (mapdata != null)
                {
                    Assets.GameLogic.Data.GangbidData info = _gangbidDataMgr.GetData((short)mapdata.m_dwMapID) as Assets.GameLogic.Data.GangbidData;
                    PVPMapInfo mapInfo = new PVPMapInfo(mapdata, info, 0);
                    PvpMapInfos.Add(mapInfo);
                }    
            }

            CreateShowList();
            CheckOwnAndNearMap();
            FireRefreshPVPMapInfoEvent();
        }

        /// <summary>
        /// A player with no gang (id 0) leaves OwnMaps and NearMaps empty, since CreatePVPInfo has
        /// already cleared them.
        /// </summary>
        private void CheckOwnAndNearMap()
        {
            Player player = Module<CharacterModule.CharacterManager>.Instance.MasterPlayer();
            uint m_MyArmyGroupID = player.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            if (m_MyArmyGroupID == 0)
                return;

            CreateOwn(m_MyArmyGroupID);

            // Adjacency-based near maps are only worked out in the FRESHMEN or END states;
            // challenged maps are added below in every state.
            if ((CurrentPVPState == (int)PVP_State.PVP_STAT_FRESHMEN) || (CurrentPVPState == (int)PVP_State.PVP_STAT_END))
        	{
		        if(OwnMaps.Count > 0)
		        {
		            NearMethodHaveOwn();
		        }
		        else
		        {
		           NearMethodNoHaveOwn();
		        }
            }

            CheckSpecialNear(m_MyArmyGroupID);
        }
        
        /// <summary>
        /// A map belongs to the gang when its owner gang id equals the player's gang id.
        /// </summary>
        private void CreateOwn(uint agID)
        {
            foreach(PVPMapInfo info in PvpMapInfos)
            {
                if (info.MapData.m_dwOwnerGangID == agID)
                {
                    OwnMaps.Add(info);
                }
            }
        }

        /// <summary>
        /// False when the master has no army-group info; otherwise true when the group level is at
        /// least the map's level limit, for example level 3 against a limit of 3 passes.
        /// </summary>
        private bool CheckAGLevle(PVPMapInfo info)
        {
            bool iscan = false;
            Assets.GameLogic.GameModules.ArmyGroupModule.ArmyGroupInfo temp =
                Module<Assets.GameLogic.GameModules.ArmyGroupModule.ArmyGroupManager>.Instance.GetMasterAGInfo();

            if (temp != null && temp.AGLevel >= info.BaseData.levelLimit)
            {
                iscan = true;
            }

            return iscan;
        }

        /// <summary>
        /// True when this gang is the map's recorded challenger.
        /// </summary>
        private bool CheckAGChallenge(PVPMapInfo info, int agID)
        {
            bool iscan = false;
            if ((int)info.MapData.m_dwChallengeGangID == agID)
            {
                iscan = true;
            }

            return iscan;
        }
        
        /// <summary>
        /// One-way test: data2 counts as near when its id equals any of data1's seven link fields,
        /// so a link listed only on data2 does not count.
        /// </summary>
        private bool CheckNear(PVPMapInfo data1, PVPMapInfo data2)
        {
            bool isnear = false;

            isnear = ( (data2.BaseData.ID == data1.BaseData.link1)
                        ||(data2.BaseData.ID == data1.BaseData.link2)
                        ||(data2.BaseData.ID == data1.BaseData.link3)
                        ||(data2.BaseData.ID == data1.BaseData.link4)
                        ||(data2.BaseData.ID == data1.BaseData.link5)
                        ||(data2.BaseData.ID == data1.BaseData.link6)
                        ||(data2.BaseData.ID == data1.BaseData.link7));

            return isnear;
        }

        /// <summary>
        /// A map is added at most once and never if the gang owns it; it must pass the level check
        /// and be linked from at least one owned map.
        /// </summary>
        private void NearMethodHaveOwn()
        {
            foreach (PVPMapInfo ownInfo in OwnMaps)
            {
                foreach (PVPMapInfo info in PvpMapInfos)
                {
                    if ((!NearMaps.Contains(info)) && (!OwnMaps.Contains(info)))  
                    {
                        if (CheckAGLevle(info))
                        {
                            if (CheckNear(ownInfo, info))
                            {
                                NearMaps.Add(info);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no owned map, every map that passes the level check counts as near, regardless of
        /// links.
        /// </summary>
        private void NearMethodNoHaveOwn()
        {
            foreach (PVPMapInfo info in PvpMapInfos)
            {
                if (CheckAGLevle(info))
                {
                    NearMaps.Add(info);
                }
            }
        }

        /// <summary>
        /// Maps the gang is already challenging are added even if they fail the level or link
        /// tests, skipping maps already listed or owned.
        /// </summary>
        private void CheckSpecialNear(uint agID)
        {
            foreach (PVPMapInfo info in PvpMapInfos)
            {
                if (CheckAGChallenge(info, (int)agID))
                {
                    if ((!NearMaps.Contains(info)) && (!OwnMaps.Contains(info)))
                    {
                        NearMaps.Add(info);
                    }
                }
            }

        }
        /// <summary>
        /// The gang id and role id come from the master player at send time; the reply goes to
        /// OnBidInfo.
        /// </summary>
        public void SendBidInfo(uint mapID, int count)
        {
            CProto.CMD_SSID_GANG_BIDCS cs = new CProto.CMD_SSID_GANG_BIDCS();
            Player player = Module<CharacterModule.CharacterManager>.Instance.MasterPlayer();
            cs.m_dwGangId = player.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            cs.m_dwMapID = mapID;
            cs.m_dwRoleId = player.GetRoleDBID();
            cs.m_dwBids = count;
            cs.Cmd = (int)ServerID.IDLIST_SSID_GANG_BIDCS;
            GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cs);
			UIMsgCenter.WaitForNetMsg((int)ServerID.IDLIST_SSID_GANG_BIDCS, 2f, 20f);
        }

        /// <summary>
        /// Success refreshes the PVP map data and the army-group list and hides the compete box;
        /// each known failure shows its own notice, and an unlisted result code does nothing.
        /// </summary>
        public void OnBidInfo(ref byte[] data, int msgLen)
        {
            CProto.CMD_SSID_GANG_BIDSC cs = new CProto.CMD_SSID_GANG_BIDSC();
            cs.Decode(ref data, 0, msgLen);

            if(cs.m_dwResult == (int)ServerCProtoState.BID_SUCCESS)
            {
                Player player = Module<CharacterModule.CharacterManager>.Instance.MasterPlayer();
                RequestPVPMapInfo(player.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID));
                UIMsgCenter.Notify(Localization.GetString("armygroup_bidding_success"));

                WorldMapView.Instance.CompeteBox.SetActiveRecursively(false);
                Module<ArmyGroupModule.ArmyGroupManager>.Instance.SendListRequest();
            }
            else if (cs.m_dwResult == (int)ServerCProtoState.BID_NOTENOUGH)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_bidding_notenough"));
            }
            else if (cs.m_dwResult == (int)ServerCProtoState.BID_EXIST)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_bidding_havebid"));
            }
            else if (cs.m_dwResult == (int)ServerCProtoState.BID_NOTENOUGH_LEVEL)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_bidding_notenoughlevel"));
            }
            else if (cs.m_dwResult == (int)ServerCProtoState.BID_NOT_BID)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_bidding_notbid"));
            }
            else if (cs.m_dwResult == (int)ServerCProtoState.BID_NUM_NOT_CHANGE)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_count_max"));
            }
        }

        /// <summary>
        /// Only maps with a non-zero challenger gang id are shown.
        /// </summary>
        private void CreateShowList()
        {
            ShowPvpMapInfos.Clear();

            foreach (PVPMapInfo info in PvpMapInfos)
            {
                if (info.MapData.m_dwChallengeGangID != 0)
                    ShowPvpMapInfos.Add(info);
            }
        }
        #endregion

        #region fuben

        /// <summary>
        /// Returns dungeon ids of copies that are available, open and sweepable, in chapter order;
        /// an unknown chapter gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<int> GetDungeonIDList(int chapterID)
        {
            System.Collections.Generic.List<int> dungids = new System.Collections.Generic.List<int>();
            EliteChapter currentChapter = Module<WorldmapModule>.Instance.EliteCopyInst.GetEliteChapterByKey((short)chapterID);
            if (currentChapter != null)
            {
                foreach (EliteCopyData item in currentChapter.copydata)
                {
                    if (item.isAvailable && item.isOpen && item.isSweepable == true)
                    {
                        dungids.Add((int)item._data.ID);
                    }

                }
            }
            return dungids;
        }
        #endregion

    }
}
