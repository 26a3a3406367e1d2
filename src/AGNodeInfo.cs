/*
 * Shows a floating marker over a map link node with the army groups on it and how many each has
 * there. TargetLinkNode attaches the marker to a node through UIFollowTarget. SetAGCount then
 * shows a two-sided battle panel, a single-side panel, or neither. The update helpers look up
 * flag, colour and name in ArmyGroupManager only when a cached id changes, and rewrite count
 * labels only when a count changes. While the battle panel is visible, Update flips the versus
 * sprite about every 0.2 seconds.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;

public class AGNodeInfo : MonoBehaviour {

	public GameObject nonBattleObject;
	
	public GameObject battleObject;
	
	public UISprite meSign;
	
	public UISprite meSignBg;
	
	public UILabel meName;
	
	public UILabel meCount;
	
	public UISprite cpSign;
	
	public UISprite cpSignBg;
	
	public UILabel cpName;
	
	public UILabel cpCount;
	
	public UISprite meVsCp;
	
	public UISprite meOrCpSign;
	
	public UISprite meOrCpSignBg;
	
	public UILabel meOrCpName;
	
	public UILabel meOrCpCount;
	
	private LinkNode _targetNode;
	
	/// <summary>
	/// Cached ids and counts start at 0, so the first non-zero value always triggers a refresh and
	/// an id of 0 never triggers a lookup.
	/// </summary>
	private int _meId;
	
	private int _meCountNum;
	
	private int _cpId;
	
	private int _cpCountNum;
	
	private int _meOrCpId;
	
	private int _meOrCpCountNum;
	
	private int _pvpAnimFrame;
	
	private float _lastUpdate;
	
	public LinkNode TargetNode
	{
		get
		{
			return _targetNode;
		}
	}	
	
	public void TargetLinkNode(LinkNode linkNode)
	{
		_targetNode = linkNode;
		// Assumes a UIFollowTarget component sits on the same GameObject; ResetCamera is called
		// after the target is swapped.
		UIFollowTarget follow = gameObject.GetComponent<UIFollowTarget>();
		follow.target = linkNode.transform;
		follow.ResetCamera();
	}
	
	public void SetAGCount(int meId, int meCountNum, int cpId, int cpCountNum)
	{
		// Both sides present means a battle; panels are toggled only when the state actually
		// changes.
		if(meCountNum != 0 && cpCountNum != 0)
		{
			if(!battleObject.active)
			{
				battleObject.SetActiveRecursively(true);
				nonBattleObject.SetActiveRecursively(false);
			}
			
			UpdateBattleObject(meId, meCountNum, cpId, cpCountNum);
		}
		else if(meCountNum + cpCountNum <= 1)
		{
			// Reached when one side is zero and the total is at most 1, e.g. counts 1 and 0 hide
			// both panels, while 3 and 0 fall through to the single-side branch.
			if(battleObject.active)
				battleObject.SetActiveRecursively(false);
			
			if(nonBattleObject.active)
				nonBattleObject.SetActiveRecursively(false);
		}
		else
		{
			if(!nonBattleObject.active)
			{
				battleObject.SetActiveRecursively(false);
				nonBattleObject.SetActiveRecursively(true);
				
				Invoke("PvpAnimation", 0);
			}
			
			// Whichever side is non-zero is shown, with the me side preferred when checked first.
			if(meCountNum != 0)
				UpdateNonBattleObject(meId, meCountNum);
			else
				UpdateNonBattleObject(cpId, cpCountNum);
		}
	}
	
	private void Awake()
	{
		// Both panels stay hidden until the first SetAGCount call decides which one to show.
		battleObject.SetActiveRecursively(false);
		nonBattleObject.SetActiveRecursively(false);
	}
	
	private void UpdateBattleObject(int meId, int meCountNum, int cpId, int cpCountNum)
	{
		// An id with no ArmyGroupInfo still updates the cache but leaves the previous flag, colour
		// and name on screen.
		if(_meId != meId)
		{
			_meId = meId;
			if(_meId != 0)
			{
				ArmyGroupInfo meAGInfo = Module<ArmyGroupManager>.Instance.GetAGInfo(_meId);
				
				if(meAGInfo != null)
				{
					meSign.spriteName = GetSpriteName(meAGInfo.FlagID);
					// The background sprite is the flag name plus "_bg", e.g. Sign_3 gives
					// Sign_3_bg.
					meSignBg.spriteName = meSign.spriteName + "_bg";
					meSignBg.color = GetColor(meAGInfo.ColorID);
					
					meName.text = meAGInfo.AGName;
					meName.color = meSignBg.color;
				}
			}
		}
		
		if(_meCountNum != meCountNum)
		{
			_meCountNum = meCountNum;
			// A zero count updates the cache but keeps the old label text.
			if(_meCountNum != 0)
				meCount.text = _meCountNum.ToString();
		}
		
		if(_cpId != cpId)
		{
			_cpId = cpId;
			if(_cpId != 0)
			{
				ArmyGroupInfo cpAGInfo = Module<ArmyGroupManager>.Instance.GetAGInfo(_cpId);
				
				if(cpAGInfo != null)
				{
					cpSign.spriteName = GetSpriteName(cpAGInfo.FlagID);
					cpSignBg.spriteName = cpSign.spriteName + "_bg";
					cpSignBg.color = GetColor(cpAGInfo.ColorID);
					
					cpName.text = cpAGInfo.AGName;
					cpName.color = cpSignBg.color;
				}
			}
		}
		
		if(_cpCountNum != cpCountNum)
		{
			_cpCountNum = cpCountNum;
			if(_cpCountNum != 0)
				cpCount.text = _cpCountNum.ToString();
		}
	}
	
	private void UpdateNonBattleObject(int meOrCpId, int meOrCpCountNum)
	{
		if(_meOrCpId != meOrCpId)
		{
			_meOrCpId = meOrCpId;
			if(_meOrCpId != 0)
			{
				ArmyGroupInfo meOrCpAGInfo = Module<ArmyGroupManager>.Instance.GetAGInfo(_meOrCpId);
				
				if(meOrCpAGInfo != null)
				{
					meOrCpSign.spriteName = GetSpriteName(meOrCpAGInfo.FlagID);
					meOrCpSignBg.spriteName = meOrCpSign.spriteName + "_bg";
					meOrCpSignBg.color = GetColor(meOrCpAGInfo.ColorID);
					
					meOrCpName.text = meOrCpAGInfo.AGName;
					meOrCpName.color = meOrCpSignBg.color;
				}
			}
		}
		
		if(_meOrCpCountNum != meOrCpCountNum)
		{
			_meOrCpCountNum = meOrCpCountNum;
			if(_meOrCpCountNum != 0)
				meOrCpCount.text = _meOrCpCountNum.ToString();
		}
		
	}
	
	/// <summary>
	/// Flag ids 1 to 9 give Sign_1 to Sign_9; 0, negatives and 10 or more all give Sign_0, e.g. 12
	/// gives Sign_0.
	/// </summary>
	private string GetSpriteName(int index)
	{
		if(index > 0 && index < 10)
		{
			return "Sign_" + index.ToString();
		}
		
		return "Sign_0";
	}
	
	private Color GetColor(int index)
	{
		// The red value is also the fallback for any index that matches no case.
		Color color = new Color(0.79607844f, 0.25882354f, 0.09411765f);
		switch(index)
		{
		case (int)CColorType.Red:
			color = new Color(0.79607844f, 0.25882354f, 0.09411765f);
			break;
		case (int)CColorType.Yellow:
			color = new Color(0.85490197f, 0.827451f, 0.07450981f);
			break;
		case (int)CColorType.Green:
			color = new Color(0.52156866f, 0.8f, 0.14901961f);
			break;
		case (int)CColorType.Cyan:
			color = new Color(0.11764706f, 0.8352941f, 0.827451f);
			break;
		case (int)CColorType.Blue:
			color = new Color(0.19215687f, 0.52156866f, 0.8980392f);
			break;
		case (int)CColorType.Purple:
			color = new Color(0.6313726f, 0.2509804f, 0.9490196f);
			break;
		case (int)CColorType.Magenta:
			color = new Color(0.91764706f, 0.14117648f, 0.8509804f);
			break;
		case (int)CColorType.WHITE:
			color = new Color(0.7764706f, 0.7372549f, 0.77254903f);
			break;
		case (int)CColorType.Silvery:
			color = new Color(0.29803923f, 0.64705884f, 0.56078434f);
			break;
		}
		return color;
	}
	
	private void Update()
	{
		// The versus animation runs only while the battle panel is active.
		if( !battleObject.active )
			return;
		
		float time = Time.realtimeSinceStartup;
		
		// Uses real time since startup, so the 0.2 second step keeps going when the game's time
		// scale changes.
		if( time - _lastUpdate > 0.2f )
		{
			_lastUpdate = time;
			// The counter is pre-incremented and taken mod 2 before concatenation, so the first
			// tick shows AG_battle1, then AG_battle0, and so on.
			meVsCp.spriteName = "AG_battle" + ++_pvpAnimFrame % 2;
		}
	}
}
