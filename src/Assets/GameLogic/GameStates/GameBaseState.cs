/*
 * Root game state that loads the global configuration, creates the long-lived game modules and
 * then pushes the login state on top of itself. While it stays on the stack, its Update ticks the
 * online connection manager, the battle formation manager and the buddy manager every frame. The
 * login, account login, in-game and battle states reach these modules through Module<T>.Instance,
 * so they rely on this state having entered first. Exiting clears interchange objects, destroys
 * every module created on entry and clears the UI cursor.
 */
using UnityEngine;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.Core.ResMgr;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.MessageModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.TattooModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.VIPModule;
using Assets.GameLogic.GameModules.GiftBagModule;
using Assets.GameLogic.GameModules.ShopModule;
using Assets.GameLogic.GameModules.QuestModule;
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.BattleFormation;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.EquipModule;
using Assets.GameLogic.GameModules.TacticsModule;
using Assets.GameLogic.GameModules.ArenaModule;
using Assets.GameLogic.GameModules.ArmyRankModule;
using Assets.GameLogic.GameModules.RelationshipModule;
using Assets.GameLogic.GameModules.RechargeGiftModule;
using Assets.GameLogic.GameModules.InviteCodeModule;
using Assets.GameLogic.GameModules.SevenDaysGiftModule;
using Assets.GameLogic.GameModules.MallModule;
using Assets.GameLogic.GameModules.LevelRewardModule;
using Assets.GameLogic.GameModules.InlayModule;
using Assets.GameLogic.GameModules.MiracleModule;
using Assets.GameLogic.GameModules.LotteryManager;
using Assets.GameLogic.GameModules.SnatchingModule;
using Assets.GameLogic.GameModules.CommentManager;
using CProto;

namespace Assets.GameLogic.GameStates
{
    public class GameBaseState : IState
    {
        public string Name()
        {
            return "GameBaseState";
        }

        public bool IsState(string name)
        {
            return (name == Name());
        }

        public void OnEnter()
        {
            Debug.Log("Game base state entered.");
            // The global configuration table is loaded from "Data/GlobalConf", and its entry at
            // index 0 becomes GameDefines.CSConfig; the as cast leaves CSConfig null if that entry
            // is not a GlobalConfig.
            DataManager<GlobalConfig> globalConfigMgr = new DataManager<GlobalConfig>();
            globalConfigMgr.Load("Data/GlobalConf");
            GameDefines.CSConfig = globalConfigMgr.GetData(0) as GlobalConfig;

			// GameOnlineManager comes first: AccountLoginState requests the server list through
			// it, and BattleState registers message handlers on its main connection.
			Module<GameOnlineManager>.Create();
			Module<CharacterManager>.Create();
			Module<MessageModule>.Create();
			Module<VIPManager>.Create();
			Module<GiftBagModule>.Create();
			Module<ShopModule>.Create();
			Module<BuddyManager>.Create();
			Module<BattleFormationMgr>.Create();
			Module<PackObjManager>.Create();
            Module<ItemBag>.Create();
            Module<TattooBagModule>.Create();
			Module<QuestModule>.Create();
			Module<GameSettingModule>.Create();
			Module<TeachingManager>.Create();
			Module<TalkMessageManager>.Create();
			Module<QuestDataManager>.Create();
			Module<ConductDataManager>.Create();
			Module<TreasureDataManager>.Create();
			Module<MapNpcDataManager>.Create();
			// EquipManager is created here rather than in InGameState, so it outlives the in-game
			// state, which binds its warp handler when MainUI loads and unbinds it on exit.
			Module<EquipManager>.Create();
			Module<TacticsModule>.Create();
			Module<ArenaManager>.Create();
			Module<ArmyRankMod>.Create();
			Module<RelationshipManager>.Create();
			Module<RechargeGiftManager>.Create();
			Module<InviteCodeModule>.Create();
			Module<SevenDaysGiftManager>.Create();
			Module<MallManager>.Create();
			Module<LevelRewardModule>.Create();
			Module<InlayManager>.Create();
			Module<MiracleMgr>.Create();
			Module<LotteryManager>.Create();
			Module<SnatchingManager>.Create();
			Module<CommentManager>.Create();
			Module<ShareManager>.Create();
            // Pushed only after every module above exists, so the login flow and the states pushed
            // from it find them ready.
            StateManager.Instance.PushState("LoginState");
        }
		
		public void Update()
        {
			// Only these three of the modules created in OnEnter are ticked per frame by this
			// state.
			Module<GameOnlineManager>.Instance.Update();
			Module<BattleFormationMgr>.Instance.Update();
			Module<BuddyManager>.Instance.Update();
		}
		
		public void OnExit()
        {
			SceneManager.Instance.DeleteAllInterchangeObject();
			
			Debug.Log("Game base state exited.");
			
			// The destroy order differs from the creation order, but each module created in
			// OnEnter has a matching Destroy here; a module added to OnEnter needs one added here
			// too.
			Module<CommentManager>.Destroy();
			Module<ShareManager>.Destroy();
			Module<LotteryManager>.Destroy();
			Module<InlayManager>.Destroy();
			Module<GiftBagModule>.Destroy();
			Module<ArmyRankMod>.Destroy();
			Module<MessageModule>.Destroy();
			Module<VIPManager>.Destroy();
			Module<CharacterManager>.Destroy();
			Module<ShopModule>.Destroy();
			Module<BuddyManager>.Destroy();
			Module<BattleFormationMgr>.Destroy();
			Module<PackObjManager>.Destroy();
			Module<ItemBag>.Destroy();
			Module<TattooBagModule>.Destroy();
			Module<TeachingManager>.Destroy();
			Module<MallManager>.Destroy();
			Module<QuestModule>.Destroy();
			Module<TalkMessageManager>.Destroy();
			Module<QuestDataManager>.Destroy();
			Module<ConductDataManager>.Destroy();
			Module<TreasureDataManager>.Destroy();
			Module<MapNpcDataManager>.Destroy();
			Module<GameSettingModule>.Destroy();
			Module<EquipManager>.Destroy();
			Module<TacticsModule>.Destroy();
			Module<ArenaManager>.Destroy();
			Module<RelationshipManager>.Destroy();
			Module<RechargeGiftManager>.Destroy();
			Module<SevenDaysGiftManager>.Destroy();
			Module<InviteCodeModule>.Destroy();
			Module<LevelRewardModule>.Destroy();
			Module<SnatchingManager>.Destroy();
			// GameOnlineManager, created first, is destroyed near the end, after most of the
			// modules that other states use alongside it.
			Module<GameOnlineManager>.Destroy();
			Module<MiracleMgr>.Destroy();
			
			UICursor.Clear();
        }

        public void OnOverlap()
        {

        }

        public void OnResume()
        {

        }
    }
}
