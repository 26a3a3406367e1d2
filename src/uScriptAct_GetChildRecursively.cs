/*
 * Returns the world position of a named child of a root GameObject. When the root has a FightBase
 * with an animation event handler, that handler resolves the name as a bind point; otherwise a
 * recursive child search by name is used. Success and Failed report whether the last In call found
 * a match.
 */
using SystemString = System.String;
using UnityEngine;
using Assets.Core.Helper;

[FriendlyNameAttribute("get child GameObject position by name recursively")]
[NodeCopyright("Copyright 2012 by Northwind Games")]
[NodeToolTip("Delays execution of a script.")]
[NodeAuthor("Northwind Games", "http://www.northwind.example")]
[NodeHelp("http://uscript.net/manual/node_delay.html")]
[NodePath("Actions/GameObjects")]
[NodeDescription("Delays execution of a script but can also fire off an immediate response.\n \nDuration: Amount of time (in seconds) to delay.")]
public class uScriptAct_GetChildRecursively : uScriptLogic
{
	private bool success ;
	
	public uScriptAct_GetChildRecursively()
	{		
	}	

	public Vector3 In(GameObject root, SystemString name)
	{
		// Cleared first so a failed lookup never shows an earlier call's success; in that case the
		// zero vector below is returned.
		success = false; //reset
        Vector3 v3;
		v3 = new Vector3();
		FightBase squaddieFightBase = root.GetComponent<FightBase>();
		AnimationEventHandler animationHandler = null;
		if(squaddieFightBase != null)
		{
			animationHandler = squaddieFightBase.getAnimationEventHandler();
		}
		Transform bindpoint = null;
		if(animationHandler != null)
		{
			// If the bind point is missing this stays null, because the recursive search is only
			// tried when there is no handler.
			bindpoint = animationHandler.getBindPointbyName(name);
		}else{
			bindpoint = Assets.Core.Helper.DRAVEVANHelper.GetChildRecursively(root,name); 
		}
		if(bindpoint!= null)
		{
			success = true;
			v3 = bindpoint.position;
		}
		
		return v3;
	}

	public bool Success {get {return success;}}
	
	public bool Failed {get{return !success; }}
}
