/*
 * Manages the in-game session around the MainUI scene. Entering saves the current account as the
 * most recent one, resets the master-spawned flag, subscribes to scene-load events and asks for
 * MainUI. Most in-game modules are created only when MainUI reports loaded, which also sets
 * isEntered. Update ticks the opera, message and chat modules once isEntered is set and starts an
 * unload-and-GC pass when enough time has passed. Exiting destroys MainUI, drops the scene handler
 * and destroys the modules built on load.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.ChatModule;
using Assets.GameLogic.GameModules.MessageModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.ActivityBoardModule;
using Assets.GameLogic.GameModules.Worldmap;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.OperaModule;
using Assets.GameLogic.GameModules.RechargeActivityModule;
using Assets.GameLogic.GameModules.StatueModule;
using Assets.GameLogic.GameModules.PracticeModule;
using Assets.GameLogic.GameModules.BenefitModule;
using Assets.GameLogic.GameModules.TattooModule;
using Assets.GameLogic.GameModules.ActivityModule;
using Assets.GameLogic.GameModules.NewRewardModule;
using Assets.GameLogic.GameModules.InviteCodeModule;
using Assets.GameLogic.GameModules.DailyGoalModule;
using Assets.GameLogic.GameModules.BabelModule;
using Assets.GameLogic.GameModules.BulletinMod;
using Assets.GameLogic.GameModules.BibleModule;
using Assets.GameLogic.GameModules.EquipModule;
using Assets.GameLogic.GameModules.QuestModule;

namespace Assets.GameLogic.GameStates
{
    public class InGameState : IState
    {
		/// <summary>
		/// Set when MainUI finishes loading and the modules are created; it keeps Update from
		/// ticking OperaModule and ChatManager before they exist.
		/// </summary>
		private bool isEntered = false;
		
        public string Name()
        {
            return "InGameState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }
		
		public void OnEnter()
        {
			Debug.Log("In-game state entered.");
			// Copies the current account into RecentAccount and saves it, so the account that
			// reached the game is the one stored.
			Module<GameOnlineManager>.Instance.AccountManager.RecentAccount = Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount;
			Module<GameOnlineManager>.Instance.AccountManager.Save();
			
			Module<CharacterManager>.Instance.MasterSpawned = false;
			// The handler is attached before MainUI is requested, so a load reported during
			// LoadUIScene is still caught.
			SceneManager.Instance.SceneLoadedEvent += OnSceneLoaded;
			SceneManager.Instance.LoadUIScene("MainUI");
			// The UI camera comes from the GUIRoot component on SceneManager's guiRoot and is
			// handed to SceneLoading disabled.
			GUIRoot guiRoot = SceneManager.Instance.guiRoot.GetComponent<GUIRoot>();
			SceneLoading.Instance.UICamera = guiRoot.UICamera;
			SceneLoading.Instance.UICamera.enabled = false;
        }
		
		/// <summary>
		/// Reacts to scene loads: MainUI triggers creation of the in-game modules and the warp
		/// handler binding, MainCity triggers the quest manager's festival scene display, and other
		/// names are ignored.
		/// </summary>
		private void OnSceneLoaded(string sceneName)
		{
			if ("MainUI" == sceneName)
			{
				Module<ArmyGroupManager>.Create();
				Module<ChatManager>.Create();
				Module<WorldmapModule>.Create();
				Module<SkillDataManager>.Create();
				Module<NPCDataManager>.Create();
				Module<BuildingDataManager>.Create();
				Module<MonsterGroupMgr>.Create();
				Module<OperaModule>.Create();
				Module<DramaDataManager>.Create();
				Module<PracticeModule>.Create();
				Module<ActivityBoardManager>.Create();
				Module<RechargeActivityManager>.Create();
				Module<StatueModule>.Create();
				Module<TattooModule>.Create();
				Module<ActivityManager>.Create();
				Module<NewRewardManager>.Create();
				// NewRewardManager is the only module here that gets an explicit Initialize call
				// after Create.
				Module<NewRewardManager>.Instance.Initialize();
				Module<BenefitModule>.Create();
				Module<BulletinModule>.Create();
				Module<DailyGoalManager>.Create();
				Module<BabelManager>.Create();
				Module<BibleModule>.Create();
				isEntered = true;
				
				// Bound after isEntered is set; OnExit unbinds it before the in-game modules are
				// destroyed.
				Module<EquipManager>.Instance.BindWarpHandler();
			}
			else if ("MainCity" == sceneName)
			{
				//加载完成触发节日动作
				Module<QuestModule>.Instance.QuestMgr.DisplayFestivalScene();
			}
		}
		
		public void Update()
        {
			if(isEntered)
			{
				Module<OperaModule>.Instance.Update();
				Module<MessageModule>.Instance.Update();
				Module<ChatManager>.Instance.Update();
			}
			
			// Elapsed game time since fLastGCTime; for example, 100 there and Time.time 301 give
			// 201, which passes the 200 second threshold and starts an unload-and-GC pass.
			float timeSinceStartup = Time.time - Assets.Core.Helper.DRAVEVANHelper.fLastGCTime;
			
			if (timeSinceStartup > 200f)
			{
				Assets.Core.Helper.DRAVEVANHelper.UnloadUnuseAndGC();
			}
		}
		
		public void OnExit()
        {
			Debug.Log("In-game state exited.");
			SceneManager.Instance.DestroyUIScene("MainUI");
			// Unsubscribing here stops a later MainUI or MainCity load from running this state's
			// handler after it has exited.
			SceneManager.Instance.SceneLoadedEvent -= OnSceneLoaded;
			
			Module<EquipManager>.Instance.UnbindWarpHandler();
			Module<ArmyGroupManager>.Destroy();
			Module<BulletinModule>.Destroy();
			Module<WorldmapModule>.Destroy();
			Module<SkillDataManager>.Destroy();
			Module<NPCDataManager>.Destroy();
			Module<BuildingDataManager>.Destroy();
			Module<MonsterGroupMgr>.Destroy();
			Module<OperaModule>.Destroy();
			Module<DramaDataManager>.Destroy();
			Module<ActivityBoardManager>.Destroy();
			Module<RechargeActivityManager>.Destroy();
			Module<StatueModule>.Destroy();
			Module<PracticeModule>.Destroy();
			Module<ChatManager>.Destroy();
			Module<BenefitModule>.Destroy();
			Module<TattooModule>.Destroy();
			Module<ActivityManager>.Destroy();
			Module<NewRewardManager>.Destroy();
			Module<DailyGoalManager>.Destroy();
			Module<BabelManager>.Destroy();
			Module<BibleModule>.Destroy();
			// The tutorial overlay and its children are deactivated only if an instance exists.
			if (null != TyroUI.Instance)
			{
				TyroUI.Instance.gameObject.SetActiveRecursively(false);
			}
        }

        public void OnOverlap()
        {

        }

        public void OnResume()
        {

        }

    }
}
