/*
 * Runs a battle. Entering creates the battle-only modules, shows the fight UI with the menu
 * buttons hidden, loads the battle scene and registers a handler for the server's temporary-role
 * deletion message. Update drives BattleModule once an optional start delay has run out. Exiting
 * unregisters the handler, destroys the same modules and restores the main UI and tutorial
 * overlay. The delay is set only when the master player is a temporary role, and in that case the
 * CG UI scene is also loaded.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.BattleModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;
using Assets.Core.Network;

namespace Assets.GameLogic.GameStates
{
    public class BattleState : Assets.Core.IState
    {
        public string Name()
        {
            return "BattleState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }
		
		public void OnEnter()
        {
			Debug.Log("Battle state entered.");
					
			Module<BattleModule>.Create();
			Module<BuffDataManager>.Create();
			Module<FightParamMgr>.Create();
			Module<GameModules.OperaModule.OperaModule>.Instance.operaMgr.clear();
			
			// With the fight UI switch set to "1", FightUI is flagged to stay in the UI stack for
			// the battle; OnExit clears the same flag under the same test.
			if(Assets.Core.ResMgr.UrlMgr.Instance.fightUISwitch == "1")
			{
				UIBlock ub = MainUI.Instance.GetUIBlock("FightUI");
				if(ub != null)
				{
					ub.KeepInStack = true;
				}
			}	
			MainUI.Instance.ShowUIBlock("FightUI", true);
			MainUI.Instance.ButtonController.ShowButtons(false);
			
			Module<FailPromptDataManager>.Create();
			Module<ArmyRankBuffDataManager>.Create();
			
			
			// The world map module may name a specific battle scene; a null or empty name falls
			// back to "BattleScene".
			string scene = Module<Assets.GameLogic.GameModules.Worldmap.WorldmapModule>.Instance.BattleScene;
			if (string.IsNullOrEmpty(scene))
				scene = "BattleScene";
			SceneManager.Instance.LoadLevelScene(scene, true);
			
			TyroUI.Instance.ShowTyro(false);
			
			Player player = GameModules.CharacterModule.CharacterManager.Instance.MasterPlayer();
			// A master whose temporary-role attribute is exactly 1 gets a 3 second delay before
			// BattleModule updates, and the CG UI scene is loaded.
			if(player != null && player.GetAttribute(CProto.CONSTANT.LIFEATT_IS_TEMP_ROLE) == 1 )
			{
				delayTime = 3;
				SceneManager.Instance.LoadUIScene("CG");
			}
			
			GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_DELTMPROLE_SC, OnDelTmpRole);
        }
		
		/// <summary>
		/// Seconds left before Update starts forwarding to BattleModule; for example, 3 with frames
		/// of 0.02 s takes 150 frames to reach zero, after which it is clamped to 0 and stays
		/// there.
		/// </summary>
		float delayTime = 0;
		
		public void Update()
        {
			delayTime -= Time.deltaTime;
			if(delayTime <= 0)
			{
				delayTime = 0;
				if (Module<BattleModule>.Instance != null)
	            	Module<BattleModule>.Instance.Update();
			}
		}

        public void OnExit()
        {
			// The handler is removed before the modules are destroyed, so no deletion message is
			// handled by this state during or after teardown.
			GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_DELTMPROLE_SC, OnDelTmpRole);
			
			Module<BattleModule>.Destroy();
			Module<BuffDataManager>.Destroy();
			Module<FightParamMgr>.Destroy();
			Module<FailPromptDataManager>.Destroy();
			Module<ArmyRankBuffDataManager>.Destroy();
			
			if(Assets.Core.ResMgr.UrlMgr.Instance.fightUISwitch == "1")
			{
				UIBlock ub = MainUI.Instance.GetUIBlock("FightUI");
				if(ub != null)
				{
					ub.KeepInStack = false;
				}
			}
			MainUI.Instance.ButtonController.ShowButtons(true);
			MainUI.Instance.ShowUIBlock("FightUI", false);
			MainUI.Instance.showMainUIbyMaster();
			GameObject master = GameModules.CharacterModule.CharacterManager.Instance.Master;
				
			if(master != null)
			{
				Player player = master.GetComponent<Player>();
				uint tmp = player.GetAttribute(CProto.CONSTANT.LIFEATT_IS_TEMP_ROLE);
				bool isTyro = false;
				// Any nonzero temporary-role value turns the tutorial overlay back on, while
				// OnEnter's delay test needs the value 1.
				if(tmp > 0)
				{
					isTyro = true;
				}
				
				TyroUI.Instance.ShowTyro(isTyro);
			}
			// Reset so the next battle starts without a delay unless OnEnter sets one again.
			delayTime = 0;
        }
		
		/// <summary>
		/// Handles the server's temporary-role deletion message by destroying the master character,
		/// clearing the quest manager and resetting the barrack.
		/// </summary>
		private void OnDelTmpRole(ref byte[] data, int msgLen)
		{
			GameModules.CharacterModule.CharacterManager.Instance.DestroyMaster();
			Module<GameModules.QuestModule.QuestModule>.Instance.QuestMgr.clear();
			Module<GameModules.BuddyModule.BuddyManager>.Instance.Barrack.Reset();
		}

        public void OnOverlap()
        {

        }

        public void OnResume()
        {

        }

    }
}
