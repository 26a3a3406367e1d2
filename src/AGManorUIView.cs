/*
 * Receives the toggle callback of the army group manor UI block and checks whether the block was
 * opened.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
/// <summary>
/// 军团日常管理ui
/// </summary>
public class AGManorUIView : MonoBehaviour
{
	
	void Start ()
    {
	
	}

    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened == true)
        {
            
        }
    }
	
	void Update () 
    {
	
	}
}
