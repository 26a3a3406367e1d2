/*
 * Runs the main city. Entering records an analytics flow event, creates MainCityModule, loads the
 * current map, unfolds the main UI buttons, refreshes the quick quest list and shows the invite
 * code UI. Update ticks the city and teaching modules and opens the compass each frame. Overlap
 * and resume simply call OnExit and OnEnter, so those hooks fully tear down and rebuild the city,
 * and the analytics event and invite code UI fire again on each resume.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.MainCityModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.MiracleModule;
using Assets.GameLogic.GameModules.Worldmap;
using Assets.GameLogic.GameModules.InviteCodeModule;
using Assets.GameLogic.GameModules.TeachingModule;

namespace Assets.GameLogic.GameStates
{
    public class InMainCityState : IState
    {
        public string Name()
        {
            return "InMainCityState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }
		
		public void OnEnter()
        {
			//log主场景开始
            TalkingDataFacade.Inst.OnEventFlowBegin(TalkingDataFacade.FRESH_FIRST_MAINCITY);
            // Begin and end are sent back to back, so the flow marks the moment of entry rather
            // than timing anything.
            TalkingDataFacade.Inst.OnEventFlowEnd(TalkingDataFacade.FRESH_FIRST_MAINCITY);

			Debug.Log("In main city state entered.");
			Module<MainCityModule>.Create();
			Module<WorldmapModule>.Instance.LoadCurrentMap();
			if (MainUI.Instance)
			{
				MainUI.Instance.ButtonController.FoldButtons(false);
			}
			
			if(QuickQuestController.Instance != null)
			{
				QuickQuestController.Instance.UpdateQuestList();
			}
			
			Module<InviteCodeModule>.Instance.ShowInviteCodeUI();
        }
		
		public void Update()
        {
			if (Module<MainCityModule>.Instance != null)
				Module<MainCityModule>.Instance.Update();
			if(Module<TeachingManager>.Instance != null)
				Module<TeachingManager>.Instance.Update();
			if(null != FunctionView.Instance)
            {
                FunctionView.Instance.OpenCompass();
            }
		}
		
		public void OnExit()
        {
			AudioManager.Instance.TerminateMusic();
			// The master's position is remembered before the player is removed from the scene, and
			// the current pet is removed afterwards; each removal is skipped when no player or pet
			// exists.
			Module<CharacterManager>.Instance.RememberMasterPos();
			Player player = Module<CharacterManager>.Instance.MasterPlayer();
			if (null != player)
			{
				player.RemoveFromScene();
			}
			
			Pet pet = Module<MiracleMgr>.Instance.PetMgr.CurrentPet;
			if(null != pet)
			{
				pet.RemoveFromScene();
			}
			
			Module<MainCityModule>.Destroy();
        }
		
		public void OnOverlap()
        {
			OnExit();
        }
		
		public void OnResume()
        {
			OnEnter();
        }
    }
}
