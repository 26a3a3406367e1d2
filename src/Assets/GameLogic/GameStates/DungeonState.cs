/*
 * Runs a dungeon: entering creates DungeonModule, activates the virtual pad and, when MainUI
 * exists, folds its buttons and refreshes it for the master. Exiting stops music, destroys the
 * module and deactivates the pad.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.DungeonModule;

namespace Assets.GameLogic.GameStates
{
    public class DungeonState : IState
    {
        public string Name()
        {
            return "DungeonState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }
		
		public void OnEnter()
        {
			Debug.Log("Dungeon state entered.");
			Module<DungeonModule>.Create();
			VirtualPad.Activate(true);
			if(MainUI.Instance != null)
			{
				MainUI.Instance.ButtonController.FoldButtons(true);
				MainUI.Instance.showMainUIbyMaster();
			}
        }
		
		public void Update()
        {

        }
		
		public void OnExit()
        {
			AudioManager.Instance.TerminateMusic();
			Module<DungeonModule>.Destroy();
			VirtualPad.Activate(false);
        }
		
		/// <summary>
		/// Overlap pauses the dungeon and only hides the pad rather than destroying anything;
		/// resume does not unpause directly but reloads the current world map with the loading
		/// display on.
		/// </summary>
		public void OnOverlap()
        {
			AudioManager.Instance.TerminateMusic();
			Module<DungeonModule>.Instance.Pause();
			VirtualPad.Show = false;
        }
		
		public void OnResume()
        {
			GameModules.Worldmap.WorldmapModule.Instance.ShowLoading = true;
			GameModules.Worldmap.WorldmapModule.Instance.LoadCurrentMap();
        }
    }
}
