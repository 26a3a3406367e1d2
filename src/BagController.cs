//背包按钮引导

using UnityEngine;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.Core;

public class BagController : TeachController
{

    public static BagController Instance;
	/// <summary>
	/// Set only through IsInBagVirePrompted; while it is true, OnUIPoped does not show the bag
	/// prompt.
	/// </summary>
	private bool _isInBagViewPrompted;   //设定执行状态机时避免调用本类

    void Awake()
    {
        // Each Awake clears the flag, while Instance keeps its first assignment.
        _isInBagViewPrompted = false;
        if(Instance == null)
            Instance = this;
    }
	
	/// <summary>
	/// Write-only: there is no getter, so the flag is read only inside this class.
	/// </summary>
	public bool IsInBagVirePrompted
    {
        set
        {
            _isInBagViewPrompted = value;   
        }
    }

    public override void OnUIPoped(bool poped)
    {
        // With poped false and the flag clear, the bag prompt is shown above this object if the
        // current prompt is the bag one and the x scale is non-zero. With poped true, the prompt
        // is closed whatever the flag holds.
        if(!poped)
        {
            if(!_isInBagViewPrompted) //不是在执行状态机
            {    
                Assets.GameLogic.GameModules.TeachingModule.TeachingManager _TeachingManager = Module<Assets.GameLogic.GameModules.TeachingModule.TeachingManager>.Instance;
                if (_TeachingManager.Prompt == PromptType._bag)
                {
                    if( this.gameObject.transform.localScale.x != 0 ){
                        Module<Assets.GameLogic.GameModules.TeachingModule.TeachingManager>.Instance.showHorizonPrompt(this.gameObject, 0, showMode._top, 80);
                        _TeachingManager.setHorizonText(Localization.GetString("teach_btn_bag"));
                    }
                }
            }
        }else
        {
            Module<Assets.GameLogic.GameModules.TeachingModule.TeachingManager>.Instance.closeHorizonPrompt(this.gameObject);
        }
    }
}
