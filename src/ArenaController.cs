/*
 * Each frame, enables the arena button and sets its caption depending on whether the current world
 * map's Type is 3. When OnUIPoped is called it shows or closes a teaching prompt on the button.
 * The map check and the prompt are independent of each other.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.GameLogic.GameModules.Worldmap;
using Assets.Core;

public class ArenaController : TeachController {
    public UISprite background;
    public UILabel label;
	public Collider collider;
	public string showState = "InMainCityState";

	void Update () {
        // Stays false when there is no worldmap module or no current map, so the button is then
        // disabled and shows the "arena_false" text.
        bool canUserArena = false;
        WorldmapModule module = Module<WorldmapModule>.Instance;
        if(module != null) {
            SceneMap curMap = module.CurrentMap;
            if(curMap != null) {
                // Type 3 is the only map type that blocks the arena here.
                canUserArena = (curMap.Type != 3);
            }
        }
		
		string str = string.Empty;
		if(canUserArena) {
			str = Localization.GetString("mainui_arena");
		} else {
			str = Localization.GetString("arena_false");
		}
		
		label.text = str;
		// The collider follows the same flag, so a blocked button cannot be clicked.
		collider.enabled = canUserArena;
	}
    
    public override void OnUIPoped(bool poped)
    {
        if(!poped)
        {
            TeachingManager _TeachingManager = Module<TeachingManager>.Instance;
            if (_TeachingManager.Prompt == PromptType._arena)
            {
                // When poped is false and the current prompt is the arena one, the hint is shown
                // above this object with offset 80, unless its x scale is zero.
                if( this.gameObject.transform.localScale.x != 0 ){
                    Module<TeachingManager>.Instance.showHorizonPrompt(this.gameObject, 0, showMode._top, 80);
                    _TeachingManager.setHorizonText(Localization.GetString("teach_arena"));
                }
            }
        }
		else
        {
            Module<TeachingManager>.Instance.closeHorizonPrompt(this.gameObject);
        }
    }
}
