/*
 * Decides whether a GameObject counts as alive and keeps that verdict for Alive and Dead, which
 * always read as opposites. A null object is dead. An object whose FightBase reports CurrentHP of
 * zero or less is dead, so 0 or -5 both give Dead true. Anything else is alive, including an
 * object with no FightBase.
 */
using SystemString = System.String;
using UnityEngine;
using Assets.Core.Helper;

[FriendlyNameAttribute("Check GameObject Alive State")]
[NodeCopyright("Copyright 2012 by Northwind Games")]
[NodeToolTip("Delays execution of a script.")]
[NodeAuthor("Northwind Games", "http://www.northwind.example")]
[NodeHelp("http://uscript.net/manual/node_delay.html")]
[NodePath("Actions/GameObjects")]
[NodeDescription("Delays execution of a script but can also fire off an immediate response.\n \nDuration: Amount of time (in seconds) to delay.")]
public class uScriptAct_GameObjectAlive : uScriptLogic
{
	
	/// <summary>
	/// Starts true, so Alive reads true before In has ever run.
	/// </summary>
	private bool alive = true;

	public uScriptAct_GameObjectAlive()
	{		
	}	


	public bool Alive {get {return alive;}}

	public bool Dead {get{return !alive;}}

	public void In(GameObject gameObject)
	{
		if(gameObject == null)
		{
			alive = false;
			return;
		}
		
		FightBase squaddieFightBase = gameObject.GetComponent<FightBase>();
		
		alive = true;
		if(squaddieFightBase != null)
		{
			int hpValue = squaddieFightBase.CurrentHP;
			if(hpValue <= 0)
			{
				alive = false;
			}else{
				alive = true;
			}
		}
	}
}
