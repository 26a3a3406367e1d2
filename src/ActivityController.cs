//活动按钮 引导

using UnityEngine;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.Core;
/// <summary>
/// When poped is false and the teaching manager's current prompt is the activity one, a horizontal
/// prompt is anchored below this object with offset -80. When poped is true, the prompt on this
/// object is closed.
/// </summary>
public class ActivityController : TeachController 
{
    public static ActivityController Instance;

    void Awake(){
        // Only the first instance to wake assigns Instance, so later ActivityController objects
        // never replace it.
        if(Instance == null){
            Instance = this;
        }
    }

    void Update ()
    {		
	}

    public override void OnUIPoped(bool poped)
    {
        if(!poped)
        {
            TeachingManager _TeachingManager = Module<TeachingManager>.Instance;
            if (_TeachingManager.Prompt == PromptType._activity)
            {
                // A zero x scale skips the prompt, so a collapsed button gets no hint.
                if( this.gameObject.transform.localScale.x != 0 ){
                    Module<TeachingManager>.Instance.showHorizonPrompt(this.gameObject, 0, showMode._bottom, -80);
                    _TeachingManager.setHorizonText(Localization.GetString("teach_activity"));
                }
            }
        }else
        {
            Module<TeachingManager>.Instance.closeHorizonPrompt(this.gameObject);
        }
    }
}
