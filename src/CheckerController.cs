/* 
 * 游戏玩家角色控制器
 */
using UnityEngine;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.MiracleModule;
using Assets.GameLogic.GameModules.CharacterModule;

[RequireComponent(typeof(MotionControl))]
public class CheckerController : MonoBehaviour {    
	/* 游戏玩家角色移动速度; */
    public float speed = 1.0f;    

    /* 检定器移动间隔秒数*/
    public float  interval = 0.5f;
	
	/* 血条刷新间隔 */
	private float _showHpInterval = 0.5f;
	
	/// <summary>
	/// Guaranteed by RequireComponent and fetched in Awake; it performs the moves and holds the
	/// animation used for the stop and move actions.
	/// </summary>
	private MotionControl _motionControl;	
	private Assets.GameLogic.GameModules.DungeonModule.DungeonModule _dungeonModule;
    private CharacterBarHUD _barControl;
    private LinkNode _nextStep;
    /// <summary>
    /// Realtime at which the last move ended; Update waits interval seconds past it before asking
    /// the dungeon state to act.
    /// </summary>
    private float _standTime;
	private Assets.GameLogic.GameModules.MiracleModule.MiracleMgr.MiracleChange _changeHandler;
	private float _lastShowHpInterval;
	private CheckerPetController _petController;
	public CheckerPetController PetController
	{
		get{return _petController;}
		set{_petController = value;}
	}

    /// <summary>
    /// Starts disabled so Update does nothing until Init runs; the wing delegate is kept so
    /// OnDestroy passes the same instance to UnregisterEvent.
    /// </summary>
    void Awake() {
        _motionControl = GetComponent<MotionControl>();
        _dungeonModule = Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance;
        enabled = false;
		
		_changeHandler = new Assets.GameLogic.GameModules.MiracleModule.MiracleMgr.MiracleChange(MiracleChangeHandler);
		Module<MiracleMgr>.Instance.WingMgr.RegisterEvent(_changeHandler);
    }
	
	void OnDestroy()
	{
		if (_changeHandler != null && Module<MiracleMgr>.Instance != null )
		{
			Module<MiracleMgr>.Instance.WingMgr.UnregisterEvent(_changeHandler);
		}

		if (_petController != null)
		{
			GameObject.Destroy(_petController.gameObject);
		}
	}


    // Update is called once per frame
    void Update() {
        if (_dungeonModule != null) {
            // Runs every frame while stopped. If a move ends at 10.0 s with interval 0.5, Operate
            // is first called on a frame after 10.5 s and again each frame until a move starts;
            // realtimeSinceStartup ignores Time.timeScale.
            if (!_motionControl.IsMoving() && Time.realtimeSinceStartup - _standTime > interval) {
                _dungeonModule.State.Operate();
            }
			// DEBUG show hp
			if( _dungeonModule.ShowPlayerHP && Time.realtimeSinceStartup-_lastShowHpInterval > _showHpInterval )
			{
				ShowHp();
			}
        }
    }

    /// <summary>
    /// When an Appearance child already exists, only _barControl is fetched and the HUD set-up
    /// below never runs.
    /// </summary>
    public void Init() {
        enabled = true;
        _barControl = gameObject.GetComponent<CharacterBarHUD>();
        //?-- 第一次进入美术没有及时导入进来, 所以加上的
        if (transform.Find("Appearance") == null)
        {
            // Clones the master character's Appearance under this object at zero local offset and
            // points MotionControl at the clone's animation, starting on the stop action.
            GameObject _visual = Module<Assets.GameLogic.GameModules.CharacterModule.CharacterManager>.Instance.Master;
            Transform _root = _visual.transform.Find("Appearance");
            GameObject _appearance = GameObject.Instantiate(_root.gameObject) as GameObject;
            _appearance.name = "Appearance";
            _motionControl.actions = _appearance.animation;
            DRAVEVANHelper.DoAction(_appearance.animation, _motionControl.stop, true, true);
            Transform _appearanceTransform = _appearance.transform;
            _appearanceTransform.parent = transform;
            _appearanceTransform.localPosition = Vector3.zero;
            _appearanceTransform.localRotation = Quaternion.identity;

            DRAVEVANHelper.SetLayer(_appearance, gameObject.layer);

            DRAVEVANHelper.UnlitMaterial(_appearance);
			
			//?-- 换装宠物翅膀需要修改render queue
            Transform _wingRoot = DRAVEVANHelper.GetChildRecursively(this.gameObject, "v_chibang");
			// Wing renderers get queue 3107, so Unity draws them after the shadow at 3105.
			if (_wingRoot != null)
			{
                ChangeMiralceRenderQueue(_wingRoot);
            }
            _barControl.Initalize();

            CharacterBarManager manager = _barControl.CharacterBar.GetComponent<CharacterBarManager>();
            _barControl.ShowBar(true);
            _barControl.ShowHP(Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance.ShowPlayerHP);
            _barControl.ShowMP(false);
            _barControl.Name = _visual.GetComponent<Player>().Name;

            ShowNameHud();
			
			// set shadow render queue 为什么阴影的render queue会被原始控制器改变呢，怪异
			Transform _shadowTransform = _appearanceTransform.Find("Shadow");
			if (_shadowTransform != null)
			{
				Renderer _shadowRender = _shadowTransform.GetComponentInChildren<Renderer>();
				_shadowRender.material.renderQueue = 3105;
				// lift shadow
				Vector3 pos = _shadowRender.transform.localPosition;
				pos.y += 0.05f;
				_shadowRender.transform.localPosition = pos;
			}
        }
    }
	
	// 不是PVP的时候显示特殊图标
	public void ShowNameHud()
	{
		_barControl.ShowName(true);
       _barControl.ShowPvpBar(false);
	}
	
	// pvp的时候显示对手列表
	public void ShowPvPHud(string counterpart)
	{
		// Cancelling first makes repeated PvP calls restart the 3-second timer instead of stacking
		// it.
		CancelInvoke("ShowNameHud");
       Invoke("ShowNameHud", 3f);
        _barControl.ShowName(false);
        _barControl.CpName = counterpart;
        _barControl.ShowPvpBar(true);
	}
	
	/* 显示玩家及伙伴HP总和 */
	private void ShowHp()
	{
		// Adds the master's HP to that of each active formation member found in the buddy team;
		// IDs with no buddy are skipped. A master at 80/100 plus one partner at 50/50 shows
		// 130/150.
		Player _master = Module<Assets.GameLogic.GameModules.CharacterModule.CharacterManager>.Instance.MasterPlayer();
		if (_master!=null)
		{
			uint maxHp = _master.MaxHP();
			uint hp = _master.HP();
			// 队伍伙伴
			Assets.GameLogic.GameModules.BattleFormation.BattleFormation formation = Module<Assets.GameLogic.GameModules.BattleFormation.BattleFormationMgr>.Instance.ActiveFormation;
			if (formation != null)
			{
				uint[] members = formation.GetTeamMembers();
				foreach(uint id in members)
				{
					Player partner = Module<Assets.GameLogic.GameModules.BuddyModule.BuddyManager>.Instance.BuddyTeam.GetBuddyByRoleID(id);
					if (partner != null)
					{
						maxHp += partner.MaxHP();
						hp += partner.HP();
					}
				}
			}
			_barControl.MaxHP = (int)maxHp;
			_barControl.CurHP = (int)hp;
		}
	}
	
	/// <summary>
	/// Stores the node for the landing callbacks and sends the pet toward the same position at the
	/// same speed.
	/// </summary>
	public void Hop(LinkNode next, bool autoToward) {
		_nextStep = next;	
		_motionControl.MoveTo(next.gameObject.transform.position, speed, autoToward);
		if (_petController != null)
		{
			_petController.MoveTo(next.gameObject.transform.position, speed, autoToward);
		}
    }
	
	/// <summary>
	/// Tests the move clip rather than MotionControl.IsMoving, so it is true as soon as that clip
	/// stops playing.
	/// </summary>
	public bool Standstill() {
		return !_motionControl.actions.IsPlaying(_motionControl.move);
    }
	
	/// <summary>
	/// Reacts only to wing changes: it empties the wing mount, builds the player's current wing
	/// into it and sets the render queue again on the new renderers.
	/// </summary>
	private void MiracleChangeHandler(Assets.GameLogic.GameModules.MiracleModule.MiracleChangeReason reason)
	{
		if (reason == MiracleChangeReason.Wing)
		{
			Player player = Module<Assets.GameLogic.GameModules.CharacterModule.CharacterManager>.Instance.MasterPlayer();
			if (player!=null)
			{
				Transform root = DRAVEVANHelper.GetChildRecursively(this.gameObject, "v_chibang");
				if (root != null)
				{
					DRAVEVANHelper.ClearChildren(root);
					Module<Assets.GameLogic.GameModules.CharacterModule.CharacterManager>.Instance.CreateMiracleWing(root,player.MiracleWingId);
					ChangeMiralceRenderQueue(root);
				}
			}
		}
	}
	
	private void ChangeMiralceRenderQueue(Transform root)
	{
		Renderer[] renders = root.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer render in renders)
        {
            render.material.renderQueue = 3107;
        }
	}

    private void OnMotionBegan() {
        if (_nextStep != null) {
            _nextStep.OnLanding();
        }
        _dungeonModule.Team.Rolling();
    }

    /// <summary>
    /// Records _standTime for Update's wait and clears _nextStep after OnLanded, so a node receives
    /// OnLanded once per hop.
    /// </summary>
    private void OnMotionEnded(bool reached) {
		_standTime = Time.realtimeSinceStartup;
        if (_nextStep != null) {
            _nextStep.OnLanded();
            _nextStep = null;
        }
    }	
}
