/*
 * Shows a boss-advice entrance (sprite, label and collider) only while the current state matches
 * showState and the dungeon module reports DungeonType 2. Clicking it toggles the
 * "RecommendBossUI" block. Visibility is checked again on every FixedUpdate.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.DungeonModule;

public class BossAdvise : MonoBehaviour {
    public UISprite background;
    public UILabel label;
	public Collider collider;
    public string[] shutdownUIs;
	public string showState = "DungeonState";
	void FixedUpdate () {
		// With an empty showState nothing is changed, so the widgets keep whatever enabled state
		// they already had.
		if(!string.IsNullOrEmpty(showState)) {
			IState cur = StateManager.Instance.CurrentState();
			if(cur != null && cur.IsState(showState)) {
				if(Module<DungeonModule>.Instance != null && Module<DungeonModule>.Instance.DungeonType == 2) {
					background.spriteName = "eliteEntrance";
					// The scale and sprite are reapplied on every FixedUpdate while the entrance
					// is visible.
					background.transform.localScale = new Vector3(110f, 110f, 1f);
					label.text = Localization.GetString("boss_advise_title");
					background.enabled = true;
					label.enabled = true;
					collider.enabled = true;
				} else {
					background.enabled = false;
					label.enabled = false;
					collider.enabled = false;
				}
			} else {
				background.enabled = false;
				label.enabled = false;
				collider.enabled = false;
			}
		}
	}

	void OnClick(){
        MainUI.Instance.ToggleUIBlock("RecommendBossUI");
    }
}
