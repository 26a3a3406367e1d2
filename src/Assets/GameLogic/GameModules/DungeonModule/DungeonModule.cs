#define SERVER_CLIENT

using System;
using System.Collections.Generic;

using UnityEngine;

using CProto;
using Assets;
using Assets.Core;
using Assets.Core.Network;
using Assets.Core.DataManager;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules;
using Assets.GameLogic.GameModules.Worldmap;
using Assets.GameLogic.GameModules.PackModule;

using Assets.GameLogic.GameModules.MessageModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.MiracleModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.BuddyModule;

namespace Assets.GameLogic.GameModules.DungeonModule
{
	public class DungeonModule : IDisposable
	{
		#region Data
		private GamePlayData _gameplayData;
		private uint _ownerId;
		private GameObject _checkerPrefab;

		private CheckerController _checker;
		private TeamController _team;
		private DungeonController _controller;

		private Transform _eventRoot;
		private Transform _petRoot;
		private Transform _pathRoot;
		private Camera _lastCamera;

		private DataManager<GamePlayData> _gameplayDataMgr = new DataManager<GamePlayData>();
		private LinkState _state = new LinkState();

		private int _stateCode;
		private int _subStateCode;

		List<Material> _matCache = new List<Material>();

		private SceneLoadedEventHandler _sceneLoadedEventHandler;
		private GameObject _checkerPetObj;
		#endregion

		#region Functions
		public DungeonModule()
		{
			_gameplayDataMgr.Load("Data/GamePlayData");
			_checkerPrefab = ResourceMgr.Load("Prefabs/Template/CheckerPrefab") as GameObject;

			// register scene loaded event
			_sceneLoadedEventHandler = new SceneLoadedEventHandler(OnSceneLoaded);
			SceneManager.Instance.SceneLoadedEvent += _sceneLoadedEventHandler;
            Module<MiracleMgr>.Instance.PetMgr.RegisterEvent(new MiracleMgr.MiracleChange(MiraclePetInfo));
			// register net event
#if SERVER_CLIENT
			GameOnlineManager.MainConnection.RegisterMsg(CMDDEFINE.CMD_MAPEVENT_LOADSC, OnEventLoad);
			GameOnlineManager.MainConnection.RegisterMsg(CMDDEFINE.CMD_DUNGEON_REFRESHSC, OnDungeonRefresh);
			GameOnlineManager.MainConnection.RegisterMsg(CMDDEFINE.CMD_DUNGEON_QUICK_REVIVESC, OnDungeonRevive);
			GameOnlineManager.MainConnection.RegisterMsg(CMDDEFINE.CMD_DELTMPROLE_SC, OnDelTmpRole);
#endif
			// register dungeon refresh handler
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_STATE] = DoStateChange;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_MESSAGE] = DoMsgNotify;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_COUNTDOWN] = DoCountDown;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_TREASURE] = DoTreasureExtra;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_STREAK] = DoStreakChange;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_RECOVER] = DoHpRecover;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_PVE_TREASURE] = DoPlayPVETreasure;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_CRYSTAL] = DoPlayPVPCrystal;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_WORLDBOSS] = DoPlayPVPWorldBoss;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_GANGBOSS] = DoPlayPVPGangBoss;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_BATTLEFIELD] = DoPlayPVPBattleField;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_LORDBOSS] = DoPlayPVPLordBoss;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_OWNER] = DoOwnerChange;
			m_refreshDispatcher[(byte)DungeonRefreshReason.DUNGEON_REFRESH_REVERSEDAMAGE] = DoReverseDamage;
		}

		public void Dispose()
		{

			if (UIConductEvent.Instance != null)
				UIConductEvent.Instance.HideIcon();

			if (_gameplayData != null)
			{
				TopRightUIManager.Hide(_gameplayData.dungeonUI, true);
			}

			Module<MessageModule.MessageModule>.Instance.MessageMgr.addNotifyString("CountDownUI", NotifyType._hideUI);

			if (UIStreakControl.Instance != null)
				UIStreakControl.Instance.Show(false);

			VirtualPad.UnregisterReceiver(_controller);

			if (_team != null)
			{
				_team.Terminate();
			}

			_state.Dispose();

#if SERVER_CLIENT
			GameOnlineManager.MainConnection.UnregisterMsg(CMDDEFINE.CMD_MAPEVENT_LOADSC, OnEventLoad);
			GameOnlineManager.MainConnection.UnregisterMsg(CMDDEFINE.CMD_DUNGEON_REFRESHSC, OnDungeonRefresh);
			GameOnlineManager.MainConnection.UnregisterMsg(CMDDEFINE.CMD_DUNGEON_QUICK_REVIVESC, OnDungeonRevive);
			GameOnlineManager.MainConnection.UnregisterMsg(CMDDEFINE.CMD_DELTMPROLE_SC, OnDelTmpRole);
#endif
			SceneManager.Instance.SceneLoadedEvent -= _sceneLoadedEventHandler;
			Module<MiracleMgr>.Instance.PetMgr.UnregisterEvent(new MiracleMgr.MiracleChange(MiraclePetInfo));
		}

		public int DungeonType
		{
			get
			{
				if (_gameplayData != null)
					return _gameplayData.ID;
				return 0;
			}
		}

		public bool ShowPlayerHP
		{
			get
			{
				if (_gameplayData != null)
					return _gameplayData.showHP != 0;
				return false;
			}
		}

		public uint DungeonOwner
		{
			get { return _ownerId; }
		}

		public CheckerController Checker
		{
			get { return _checker; }
		}

		public TeamController Team
		{
			get { return _team; }
		}

		public DungeonController Controller
		{
			get { return _controller; }
		}

		public Transform EventRoot
		{
			get { return _eventRoot; }
		}

		public Transform PetRoot
		{
			get { return _petRoot; }
		}

		public Transform PathRoot
		{
			get { return _pathRoot; }
		}

		public Camera LastCamera
		{
			get { return _lastCamera; }
		}

        public LinkState State
        {
            get { return _state; }
        }

		public void Pause()
		{
			if (UIConductEvent.Instance != null)
				UIConductEvent.Instance.HideIcon();

			if (_gameplayData != null)
				TopRightUIManager.Hide(_gameplayData.dungeonUI, false);

			if (_team != null)
			{
				_team.Terminate();
			}

			_state.Suspend();
		}

		public void Resume()
		{
			_state.Continue(true);
		}

		private Material FindCachedMaterial(Material sharedMat, int rq)
		{
			Material cacheMat = null;
			foreach (Material cMat in _matCache)
			{
				if (cMat.shader == sharedMat.shader && cMat.mainTexture == sharedMat.mainTexture && cMat.renderQueue == rq)
				{
					cacheMat = cMat;
					break;
				}
			}

			if (cacheMat == null)
			{
				if (sharedMat.renderQueue == rq)
				{
					_matCache.Add(sharedMat);
					cacheMat = sharedMat;
				}
				else
				{
					cacheMat = Material.Instantiate(sharedMat) as Material;
					cacheMat.renderQueue = rq;
					_matCache.Add(cacheMat);
				}
			}

			return cacheMat;
		}

		#endregion

		#region Dungeon Events
		private void OnEventLoad(ref byte[] data, int msgLen)
		{
			Pause();

			// decode
			var proto = new CMD_MAPEVENT_LOADSC();
			proto.Decode(ref data, 0, msgLen);

			// set gameplay data
			_gameplayData = _gameplayDataMgr.GetData(proto.m_bType) as GamePlayData;

			// set owner
			_ownerId = proto.m_dwOwner;

			_checker = null;
			_team = null;
			_state.Reset();

			// fill proto data
			foreach (MapEvent e in proto.m_events)
			{
				_state.AddEvent(e);
			}
            _state.Entry = Module<WorldmapModule>.Instance.CurrentMapEntry;

			// load map
			Module<WorldmapModule>.Instance.LoadCurrentMap();
		}

		delegate void DungeonRefreshHandler(CMD_DUNGEON_REFRESHSC proto);
		Dictionary<byte, DungeonRefreshHandler> m_refreshDispatcher = new Dictionary<byte, DungeonRefreshHandler>();

		private void OnDungeonRefresh(ref byte[] data, int msgLen)
		{
			var proto = new CMD_DUNGEON_REFRESHSC();
			proto.Decode(ref data, 0, msgLen);

			DungeonRefreshHandler handler;
			if (m_refreshDispatcher.TryGetValue(proto.m_bReason, out handler))
				handler(proto);
		}
		private void OnDungeonRevive(ref byte[] data, int msgLen)
		{
			var proto = new CMD_DUNGEON_QUICK_REVIVESC();
			proto.Decode(ref data, 0, msgLen);

			if (proto.m_dwObjectID != 0 && proto.m_bCount == 0)
			{
				ItemData itemData = Module<PackObjManager>.Instance.GetItemData((short)proto.m_dwObjectID);
				if (itemData != null)
				{
					string msg = string.Format(Localization.GetString("dungeon_revive_lack_item"), itemData.name);
					UIMsgCenter.SystemNotify(msg, false);
					UIMsgCenter.Notify(msg);
				}
			}

		}
		private void OnDelTmpRole(ref byte[] data, int msgLen)
		{
			Module<CharacterManager>.Instance.DestroyMaster();

			Module<Assets.GameLogic.GameModules.QuestModule.QuestModule>.Instance.QuestMgr.clear();

			// player barrack
			Module<BuddyManager>.Instance.Barrack.Reset();
		}
		#endregion

		#region Dungeon Refresh

		private void OnSceneLoaded(string sceneName)
		{
			if (Module<WorldmapModule>.Instance.IsCurrentScene(sceneName))
			{
				// hook
				var levelObj = GameObject.Find(SceneManager.Instance.CurrentLevelScene());

				// get event root reference
				var eventRootObj = GameObject.Find("/" + sceneName + "/EventRoot");
				if (eventRootObj == null)
				{
					var go = new GameObject("EventRoot");
					_eventRoot = go.transform;
					_eventRoot.parent = levelObj.transform;
				}
				else
					_eventRoot = eventRootObj.transform;

				// create pet root
				var petRootObj = GameObject.Find("/" + sceneName + "/PetRoot");
				if (petRootObj == null)
				{
					petRootObj = new GameObject("PetRoot");
					_petRoot = petRootObj.transform;
					_petRoot.parent = levelObj.transform;
				}
				else
					_petRoot = petRootObj.transform;
                // team
                _team = levelObj.transform.Find("HoverTeam").GetComponent<TeamController>();
				_team.Init();

				// cache scene camera
				_lastCamera = Camera.main;
				Camera cameraChild = _team.GetComponentInChildren<Camera>();
				if (cameraChild != null)
				{
					_lastCamera = cameraChild;
				}
				// render order
				var feature = levelObj.transform.Find("Plain/Feature");
				if (null != feature)
				{
					foreach (Renderer r in feature.GetComponentsInChildren<Renderer>())
					{
						int renderQueue = (int)(r.transform.position.y * 1000);
						var sharedMat = r.sharedMaterial;
						r.sharedMaterial = FindCachedMaterial(sharedMat, 3000 + renderQueue);
					}
				}

				if (Module<WorldmapModule>.Instance.CurrentMap.PvpScene)
				{
					feature = levelObj.transform.Find("Plain/PVPFeature");
					if (feature != null)
					{
						foreach (Renderer r in feature.GetComponentsInChildren<Renderer>())
						{
							int renderQueue = (int)(r.transform.position.y * 1000);
							var sharedMat = r.sharedMaterial;
							r.sharedMaterial = FindCachedMaterial(sharedMat, 3000 + renderQueue);
						}
					}

					feature = levelObj.transform.Find("Plain/PVEFeature");
					if (feature != null)
					{
						feature.gameObject.SetActiveRecursively(false);
					}
				}
				else
				{
					feature = levelObj.transform.Find("Plain/PVEFeature");
					if (feature != null)
					{
						foreach (Renderer r in feature.GetComponentsInChildren<Renderer>())
						{
							int renderQueue = (int)(r.transform.position.y * 1000);
							var sharedMat = r.sharedMaterial;
							r.sharedMaterial = FindCachedMaterial(sharedMat, 3000 + renderQueue);
						}
					}

					feature = levelObj.transform.Find("Plain/PVPFeature");
					if (feature != null)
					{
						feature.gameObject.SetActiveRecursively(false);
					}
				}

				// links and nodes
				_pathRoot = levelObj.transform.Find("Link/Path");
				if (_pathRoot.childCount > 0)
				{
					LinkPath p = _pathRoot.GetChild(0).GetComponent<LinkPath>();
					if (p != null)
						p.ResetRenderMatters();
				}

				var nodeRoot = levelObj.transform.Find("Link/Node");
				_state.ClearLinkNodes();
				foreach (Transform t in nodeRoot)
				{
					LinkNode n = t.GetComponent<LinkNode>();
					_state.AddLinkNode(n);
				}

				// init all event data
				_state.EmbodyAllEvents();
				_state.InitCurrent();

				// link node controller
				var currentNode = _state.Current;
				currentNode.ResetRenderMatters();

				// instantiate checker
				var checkerObj = GameObject.Instantiate(_checkerPrefab) as GameObject;
				checkerObj.name = "Checker";
				currentNode.Reside(checkerObj, true, new Vector3(0, 0.1f, 0));
				var checkerTransform = checkerObj.transform;
				checkerTransform.parent = levelObj.transform;
				var lastNode = _state.Last;
				if (lastNode != null && lastNode != currentNode)
				{
					checkerTransform.localRotation = _state.GetNodeRotation(_state.Last, currentNode);
				}

				// link and event state
				_checker = checkerObj.GetComponent<CheckerController>();
				_checker.Init();

				// dungeon controller
				var camera = Camera.main;
				_controller = camera.GetComponent<DungeonController>();
				_controller.Init();

				_state.ControlDirection = GameDefines.Dir.Center;

                //miracle pet
                var petmgr = Module<MiracleMgr>.Instance.PetMgr;
                if(petmgr.PetId != 0)
                {
                    _checkerPetObj = petmgr.CreatePetInDungeon(petmgr.PetInfo, _checker.gameObject);
                    if(_checkerPetObj != null)
                    {
                        _checker.PetController = _checkerPetObj.GetComponent<CheckerPetController>();
                        _checkerPetObj.transform.parent = _petRoot;
						Player master = Module<CharacterManager>.Instance.MasterPlayer();
						Pet pet = _checkerPetObj.GetComponent<Pet>();
						pet.SetMasterName(master.Name);
						pet.UpdateBar(); 
                    }
                }

				// load settings
				RenderSettings.ambientLight = Color.white;
				// start
				Resume();

				TopRightUIManager.Show(_gameplayData.dungeonUI);
			}
		}

		private void DoStateChange(CMD_DUNGEON_REFRESHSC proto)
		{
			_stateCode = proto.m_bState;
			_subStateCode = proto.m_bSubState;

			if (_stateCode == 1)
			{
				if (_subStateCode == 1)
				{
					_state.Ground();
				}
				else if (_subStateCode == 0)
				{
					Module<MessageModule.MessageModule>.Instance.MessageMgr.addNotifyString("CountDownUI", NotifyType._hideUI);
					_state.Liberalize();
				}
			}
		}

		private void DoMsgNotify(CMD_DUNGEON_REFRESHSC proto)
		{
			string content = System.Text.Encoding.UTF8.GetString(proto.m_szInfo);
			UIMsgCenter.Notify(content, false);
		}

		private void DoCountDown(CMD_DUNGEON_REFRESHSC proto)
		{
			CountDownView.SetCountDownTime(proto.m_dwCoundown, (int)proto.m_bCoundownType);
			Module<MessageModule.MessageModule>.Instance.MessageMgr.addNotifyString("CountDownUI", NotifyType._showUI);
		}

		private void DoTreasureExtra(CMD_DUNGEON_REFRESHSC proto)
		{
			string awardHolder = System.Text.Encoding.UTF8.GetString(proto.m_szAwardHolder);
			string prize = null;
			string prizeName = null;
			CProto.TreasureEventResult extraEvent = proto.m_awardExtra;
			if (extraEvent.m_wBaseID0 != 0 && extraEvent.m_bCount0 != 0)
			{
				prizeName = Module<PackObjManager>.Instance.GetItemData((short)extraEvent.m_wBaseID0).name;
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_bCount0);
			}

			if (extraEvent.m_wBaseID1 != 0 && extraEvent.m_bCount1 != 0)
			{
				prizeName = Module<PackObjManager>.Instance.GetItemData((short)extraEvent.m_wBaseID1).name;
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_bCount1);
			}

			if (extraEvent.m_wBaseID2 != 0 && extraEvent.m_bCount2 != 0)
			{
				prizeName = Module<PackObjManager>.Instance.GetItemData((short)extraEvent.m_wBaseID2).name;
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_bCount2);
			}

			if (extraEvent.m_wBaseID3 != 0 && extraEvent.m_bCount3 != 0)
			{
				prizeName = Module<PackObjManager>.Instance.GetItemData((short)extraEvent.m_wBaseID3).name;
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_bCount3);
			}

			if (extraEvent.m_dwCopper != 0)
			{
				prizeName = Localization.GetString("tips_coin");
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_dwCopper);
			}

			if (extraEvent.m_dwGold != 0)
			{
				prizeName = Localization.GetString("tips_crystal");
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_dwGold);
			}

			if (extraEvent.m_dwExp != 0)
			{
				prizeName = Localization.GetString("tips_exp");
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_dwExp);
			}

			if (extraEvent.m_dwContribution != 0)
			{
				prizeName = Localization.GetString("tips_feats");
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_dwContribution);
			}

			if (extraEvent.m_dwReputation != 0)
			{
				prizeName = Localization.GetString("tips_reputation");
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_dwReputation);
			}

			if (extraEvent.m_dwClover != 0)
			{
				prizeName = Localization.GetString("tips_4leaf_grass");
				prize += string.Format(" {0} x{1}", prizeName, extraEvent.m_dwClover);
			}

			if (proto.m_bAwardResult == 1)
			{
				string msg = string.Format(Localization.GetString("event_extra_award_success_c"), awardHolder, prize);
				UIMsgCenter.SystemNotify(msg, false);
                msg = string.Format(Localization.GetString("event_extra_award_success_n"), awardHolder, prize);
                UIMsgCenter.Notify(msg);
			}
			else if (proto.m_bAwardResult == 2)
			{
				string msg = string.Format(Localization.GetString("event_extra_award_fail_c"), awardHolder, prize);
				UIMsgCenter.SystemNotify(msg, false);
				msg = string.Format(Localization.GetString("event_extra_award_fail_n"), awardHolder, prize);
				UIMsgCenter.Notify(msg);
			}
		}

		private void DoStreakChange(CMD_DUNGEON_REFRESHSC proto)
		{
			UIStreakControl.Instance.Streak = proto.m_wStreak;

			if (proto.m_bNotify > 0)
			{
				string godName = System.Text.Encoding.UTF8.GetString(proto.m_szGodName);
				string notify = string.Format(Localization.GetString("dungeon_pvp_player_streak"), godName, proto.m_wStreak);
				UIStreakControl.Instance.StreakNotify(notify);
			}
		}

		private void DoHpRecover(CMD_DUNGEON_REFRESHSC proto)
		{
			string notify = null;
			string systemNotify = null;

			if (proto.m_bRecoverType == 0)
			{
				if (proto.m_dwTotalRecover > 0)
				{
					notify = string.Format(Localization.GetString("dungeon_teamhp_recover_succ_n"), proto.m_dwTotalRecover);
					string allCost = string.Empty;
					if (proto.m_bMinorItem != 0)
					{
						allCost += string.Format(Localization.GetString("dungeon_teamhp_recover_succ_use_c"),
						Module<PackObjManager>.Instance.GetItemData(proto.m_bMinorItem).name, proto.m_bMinorCost);
					}
					if (proto.m_bModerateItem != 0)
					{
						allCost += string.Format(Localization.GetString("dungeon_teamhp_recover_succ_use_c"),
						Module<PackObjManager>.Instance.GetItemData(proto.m_bModerateItem).name, proto.m_bModerateCost);
					}
					if (proto.m_bMajorItem != 0)
					{
						allCost += string.Format(Localization.GetString("dungeon_teamhp_recover_succ_use_c"),
						Module<PackObjManager>.Instance.GetItemData(proto.m_bMajorItem).name, proto.m_bMajorCost);
					}
					systemNotify = string.Format(Localization.GetString("dungeon_teamhp_recover_succ_c"), allCost, proto.m_dwTotalRecover);
				}
				else
				{
					notify = Localization.GetString("dungeon_teamhp_recover_fail_n");
				}
			}
			else if (proto.m_bRecoverType == 1)
			{
                notify = Localization.GetString("dungeon_teamhp_recover_system_n");

                var effect = ResourceMgr.Load("Prefabs/Effect/UI/zhiliao") as GameObject;
                if (effect != null)
                {
                    foreach (Renderer r in effect.GetComponentsInChildren<Renderer>())
                    {
                        r.material.renderQueue = (int)GameDefines.RenderQueue.Particle;
                    }
                    NGUITools.AddChild(_checker.gameObject, effect);
                }
			}

			if (notify != null)
				UIMsgCenter.Notify(notify);
			if (systemNotify != null)
				UIMsgCenter.SystemNotify(systemNotify, false);
		}

		private void DoPlayPVETreasure(CMD_DUNGEON_REFRESHSC proto)
		{
			if (proto.m_treasureRefresh.m_bCount > 0)
			{
					UIMsgCenter.Notify(Localization.GetString("dungeon_treasure_refresh_note"));
			}
		}

		private void DoPlayPVPCrystal(CMD_DUNGEON_REFRESHSC proto)
		{
			string godName = System.Text.Encoding.UTF8.GetString(proto.m_crystalRefresh.m_szName);
			var conductData = Module<ConductDataManager>.Instance.GetConductData((Int16)proto.m_crystalRefresh.m_wConductID);
			if (conductData != null)
			{
				string notify = string.Format(Localization.GetString("dungeon_crystal_refresh_note"), conductData.name, godName);
				UIMsgCenter.Notify(notify);
			}
		}

		private void DoPlayPVPWorldBoss(CMD_DUNGEON_REFRESHSC proto)
		{
			WorldBossDungeonRefresh wb = proto.m_worldbossRefresh;
			if (wb.m_bSettle != 0)
			{
				Player player = Module<CharacterManager>.Instance.MasterPlayer();
				string selfName = player.Name;
				string finalStrike = System.Text.Encoding.UTF8.GetString(wb.m_szFinalStrike).Trim();
				if (selfName != finalStrike)
				{
					string msg = string.Format(Localization.GetString("dungeon_pvp_worldboss_finalstrike_c"), finalStrike);
					UIMsgCenter.SystemNotify(msg, true);
					msg = string.Format(Localization.GetString("dungeon_pvp_worldboss_finalstrike_n"), finalStrike);
					UIMsgCenter.Notify(msg, true);
				}
				PVPWorldBossUIView.PopSettleInfo(wb);
			}
			else
			{
				string msg = string.Format(Localization.GetString("dungeon_pvp_worldboss_round_coin"), wb.m_dwGold);
				UIMsgCenter.SystemNotify(msg, false);
				UIMsgCenter.Notify(msg);
			}
		}

		private void DoPlayPVPGangBoss(CMD_DUNGEON_REFRESHSC proto)
		{
			WorldBossDungeonRefresh gb = proto.m_gangBossRefresh;
			if (gb.m_bSettle != 0)
			{
				PVPWorldBossUIView.PopSettleInfo(gb);
			}
			else
			{
				string notify = string.Format(Localization.GetString("dungeon_pvp_worldboss_round_contribution"), gb.m_dwGold, gb.m_dwExtraIncome);
				UIMsgCenter.SystemNotify(notify, false);
				UIMsgCenter.Notify(notify);
			}
		}

		private void DoPlayPVPBattleField(CMD_DUNGEON_REFRESHSC proto)
		{
			BattleFieldDungeonRefresh bf = proto.m_battlefieldRefresh;
			if (bf.m_bReason == 0)
			{
				PVPAGBattleUIView.PopSettleInfo(bf);
			}
			else if (bf.m_bReason == 1)
			{
				string notify = string.Format(Localization.GetString("dungeon_pvp_bf_provision_gain"), bf.m_wProvision, bf.m_wContribution1, bf.m_wCopper1);
				UIMsgCenter.SystemNotify(notify, false);
			}
			else if (bf.m_bReason == 2)
			{
				string notify = null;
				if (bf.m_bWin != 0)
				{
					string playerName = System.Text.Encoding.UTF8.GetString(bf.m_szName).Trim();
					notify = string.Format(Localization.GetString("dungeon_pvp_bf_win_contribution"), playerName, bf.m_wContribution2);
				}
				else
				{
					notify = string.Format(Localization.GetString("dungeon_pvp_bf_fail_contribution"), bf.m_wContribution2);
				}
				if (!string.IsNullOrEmpty(notify))
					UIMsgCenter.SystemNotify(notify, false);
			}
			else if (bf.m_bReason == 3)
			{
				string notify = string.Format(Localization.GetString("dungeon_pvp_bf_contribution"), bf.m_wContribution3, bf.m_wCopper3);
				UIMsgCenter.SystemNotify(notify, false);
			}
			else if (bf.m_bReason == 4)
			{
				string notify = null;
				if (bf.m_bFortressState == 1)
				{
					string playerName = System.Text.Encoding.UTF8.GetString(bf.m_szName).Trim();
					notify = string.Format(Localization.GetString("dungeon_pvp_bf_fortress_state1"), playerName);
				}
				else if (bf.m_bFortressState == 2)
				{
					string playerName = System.Text.Encoding.UTF8.GetString(bf.m_szName).Trim();
					notify = string.Format(Localization.GetString("dungeon_pvp_bf_fortress_state2"), playerName);
				}
				if (!string.IsNullOrEmpty(notify))
					UIMsgCenter.Notify(notify);
			}
			else if (bf.m_bReason == 5)
			{
				string playerName = System.Text.Encoding.UTF8.GetString(bf.m_szName).Trim();
				ArmyGroupInfo agInfo = Module<ArmyGroupManager>.Instance.GetAGInfo((int)bf.m_dwGang);
				string notify = string.Format(Localization.GetString("dungeon_pvp_bf_fortress_transfer"), playerName, agInfo.AGName);
				UIMsgCenter.Notify(notify);
			}
			else if (bf.m_bReason == 6)
			{
				string notify = null;
				if (bf.m_bCastleState == 1)
				{
					string playerName = System.Text.Encoding.UTF8.GetString(bf.m_szName).Trim();
					notify = string.Format(Localization.GetString("dungeon_pvp_bf_castle_state1"), playerName);
				}
				else if (bf.m_bCastleState == 2)
				{
					string playerName = System.Text.Encoding.UTF8.GetString(bf.m_szName).Trim();
					notify = string.Format(Localization.GetString("dungeon_pvp_bf_castle_state2"), playerName);
				}
				if (!string.IsNullOrEmpty(notify))
					UIMsgCenter.Notify(notify);
			}
			else if (bf.m_bReason == 7)
			{
				string playerName = System.Text.Encoding.UTF8.GetString(bf.m_szName).Trim();
				ArmyGroupInfo agInfo = Module<ArmyGroupManager>.Instance.GetAGInfo((int)bf.m_dwGang);
				string notify = string.Format(Localization.GetString("dungeon_pvp_bf_castle_transfer"), playerName, agInfo.AGName);
				UIMsgCenter.Notify(notify);
			}
		}

		private void DoPlayPVPLordBoss(CMD_DUNGEON_REFRESHSC proto)
		{
			PVPLordBossUIView.PopSettleInfo(proto.m_bLordBossNotify != 0);
		}

		private void DoOwnerChange(CMD_DUNGEON_REFRESHSC proto)
		{
			if (proto.m_dwSceneOwner != _ownerId)
			{
				//update map info
				_ownerId = proto.m_dwSceneOwner;
			}
		}

		private void DoReverseDamage(CMD_DUNGEON_REFRESHSC proto)
		{
			string playerName = null;
			string notify = null;
			if (proto.m_bReverseBiter != 0)
			{
				playerName = System.Text.Encoding.UTF8.GetString(proto.m_szRDSufferName);
				notify = Localization.GetString("dungeon_reverse_damage_biter");
			}
			else
			{
				playerName = System.Text.Encoding.UTF8.GetString(proto.m_szRDBiterName);
				notify = Localization.GetString("dungeon_reverse_damage_suffer");
			}
			if (!string.IsNullOrEmpty(playerName) && !string.IsNullOrEmpty(notify))
			{

				notify = string.Format(notify,
				playerName,
				proto.m_dwReverseDamage,
				proto.m_dwPhyAttackDamage,
				proto.m_dwPhyDefenceDamage,
				proto.m_dwMagicAttackDamage,
				proto.m_dwMagicDefenceDamage,
				proto.m_dwStuntAttackDamage,
				proto.m_dwStuntDefenceDamage);
				UIMsgCenter.Notify(notify);
				UIMsgCenter.SystemNotify(notify, false);
			}
			
		}
		#endregion

        private void MiraclePetInfo(MiracleChangeReason reason)
        {
            if (reason == MiracleChangeReason.Info)
            {
                var petmgr = Module<MiracleMgr>.Instance.PetMgr;
                var petob = _checkerPetObj;
                if(petob != null)
                {
                    var pet = petob.GetComponent<Pet>();
                    if(pet.BaseID != petmgr.PetId)
                    {
                        var obj = petmgr.CreatePetInDungeon(petmgr.PetInfo, _checker.gameObject);
                        if(obj != null)
                        {
                            obj.transform.position = petob.transform.position;
                            obj.transform.forward = petob.transform.forward;
                            _checkerPetObj = obj;
                            _checker.PetController = _checkerPetObj.GetComponent<CheckerPetController>();
                            _checkerPetObj.transform.parent = _petRoot;
                            
							Player master = Module<CharacterManager>.Instance.MasterPlayer();
                            var p = _checkerPetObj.GetComponent<Pet>();
							p.SetMasterName(master.Name);
							p.UpdateBar();
                            
                            GameObject.Destroy(petob);
                        }
                    }
                    else
                    {
                        pet.DynInfo = petmgr.PetInfo;
                    }
                }
                else if(_checkerPetObj == null && petmgr.PetId != 0 && _checker != null)
                {
                    _checkerPetObj = petmgr.CreatePetInDungeon(petmgr.PetInfo, _checker.gameObject);
                    if (_checkerPetObj != null)
                    {
                        _checker.PetController = _checkerPetObj.GetComponent<CheckerPetController>();
                        _checkerPetObj.transform.parent = _petRoot;
						Player master = Module<CharacterManager>.Instance.MasterPlayer();
						var p = _checkerPetObj.GetComponent<Pet>();
						p.SetMasterName(master.Name);
						p.UpdateBar();
                    }
                }
            }
        }
	}
}
