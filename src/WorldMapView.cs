/*
 * Drives the world map screen. When its UIBlock opens, OnUIToggle shows a loading overlay, resets
 * the sub-panels and builds lookups from map id to tile and from map id to SceneMap. JudgeOldOrNew
 * then picks the old region, the new region or the PVP layout from the player's current map and
 * the reason the map was opened. SwitchMap shows that region, clears the overlay, refreshes each
 * tile's player, lock and fly flags and places hint markers, which may preselect a tile. The
 * selected tile feeds the tips panel, the enter button and the auto-battle panel, whose requests
 * go to WorldmapModule.AutoBattle as map id, action code and count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.DungeonModule;
using Assets.GameLogic.GameModules.EquipModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.QuestModule;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>
/// 世界地图
/// </summary>
public class WorldMapView : MonoBehaviour
{
    /// <summary>
    /// Minimum OBJNPC attribute value, read as sp in AutoBattleStart, that the third auto-battle
    /// choice needs before it sends a count of 12; the first two choices check 5 and 30 instead.
    /// </summary>
    public const int Ratio = 60;
    /// <summary>
    /// Assigned in Awake; OpenAutoDoAll reads it back to ask whether the map's UIBlock is open.
    /// </summary>
    public static WorldMapView Instance;

    /// <summary>
    /// Airship in use: SwitchStatus points it at AirShipMapOld or AirShipMapNew, and DisablePVE and
    /// InitialPVP toggle whichever one it holds at that moment.
    /// </summary>
    public GameObject AirShipMap;
    public GameObject AirShipMapOld;
    public GameObject AirShipMapNew;
    public Camera CameraMap;

    public BoxCollider MsgBtnClose;//关闭按纽

    public BoxCollider EnterBtn;//进入地图

    public GameObject PVPQueryBtn;//阵亡状态查询按钮
    public GameObject PVPStateTips;//显示阵亡码
    public UILabel StateTipLabel;

    /// <summary>
    /// Highest tile index. The tile arrays are sized one larger so that indices 0 through 54 are
    /// valid, and InitialObject reserves index 0 for the main city.
    /// </summary>
    private static uint _mapTileCount = 54;//地图总数

    /// <summary>
    /// InitialObject copies each non-null entry into _allObjectDict keyed by the tile's mapID,
    /// except slot 0, which is keyed by the module's main city id when there is one.
    /// </summary>
    public WorldMapTile[] MapTiles = new WorldMapTile[_mapTileCount + 1];//世界地图上所有图标数组（包括帮派）
    /// <summary>
    /// ColliderEnable switches every element of this array together with the close and enter button
    /// colliders.
    /// </summary>
    public MeshCollider[] MeshGroup = new MeshCollider[_mapTileCount + 1];//需要影响碰撞的图标

    /// <summary>
    /// Region object sets: SwitchMap activates one array and deactivates the other, DisableAllMap
    /// hides both in Awake, and InitialPVPMap shows the old set with the new set hidden.
    /// </summary>
    public GameObject[] OldObjt = new GameObject[30];
    public GameObject[] NewObjt = new GameObject[12];

    private List<WMDragCamera> _allGB;

    private List<MeshCollider> _meshGroup = new List<MeshCollider>();

    /// <summary>
    /// Rebuilt on each open by IntialMapDataManage from worldmap.SceneMaps. RefreshLockProperty,
    /// RefreshFlyProperty and RefreshMapTips index it by tile keys, so every tile key needs an
    /// entry here.
    /// </summary>
    private Dictionary<uint, SceneMap> _mapDict = new Dictionary<uint, SceneMap>();//所有地图信息

    private string _preMapTile = "MapTile";//地图图标前缀

    /// <summary>
    /// Cleared and rebuilt by InitialObject on each open; Dictionary.Add throws if two tiles share
    /// a mapID, or if a tile's mapID equals the main city id.
    /// </summary>
    private Dictionary<uint, WorldMapTile> _allObjectDict = new Dictionary<uint, WorldMapTile>();//key地图id，value对应图标

    public AutoBattle.AutoBattleState currentState = AutoBattle.AutoBattleState.OnStart;//一键大当家状态

    private SceneMap[] _tempArray;//所有地图数组

    private int _mainCityCount;//主城图标有效数0

    /// <summary>
    /// When true, AutoBattleAccelerate asks before spending gold. It is reloaded from
    /// GameSettingModule.WorldMapHint whenever an auto-battle panel opens and saved back after each
    /// answer in OnMsgBoxResult.
    /// </summary>
    private bool _isHint = true;
    /// <summary>
    /// Chapter passed to AutoBattleElite. It stays -1 until OnAutoDoElite or OnClickEliteTitle sets
    /// it.
    /// </summary>
    public short currentChapterId = -1;
    private uint _mainCityID;//临时变量，主城图标Id
    /// <summary>
    /// Compared by reference in RefreshPlayerProperty to decide whether the previous player tile
    /// needs its flags cleared.
    /// </summary>
    private SceneMap _oldPlayerScene;//前一次进入的地图
    private SceneMap _playerScene;//当前地图
    private WorldMapTile _oldSelectedMapTile;//前一次选择地图图标
    public WorldMapTile _currentSelectedMapTile;//选中地图图标
    private WorldMapTile _currentPlayerTile;//玩家地图图标
    private GameObject _player;//玩家头像
    public GameObject questionShow;//地图疑问标志
    public GameObject eliteQuestionShow;//精英地图疑问标志
    public GameObject blackHole;//精英地图副本
    public GameObject CamerablackHold;//摄像机跟随精英副本

    public GameObject AutoDoAll;//一键大当家界面
    public GameObject AnchorBottomRight;//丢失的坐标

    /// <summary>
    /// Parent of the loading overlay instances that SwitchShowLoading adds and removes; closing the
    /// map also deactivates it.
    /// </summary>
    public GameObject ShowLoading;//地图on/off之前loading提示
    public GameObject ShowLoadingPrefab;

    private int _assembleCount = 0;//一键大当家找到材料地图指引  如果从不包含升阶材料地图进入大地图，一旦点亮，就永不消失
    public GameObject AutoDoAllUpBtn;
    public GameObject AutoDoAllDownBtn;
    public CheckBoxControl checkBoxControl;
    /// <summary>
    /// Result of UporDown for the selected tile. True means the upper tips panel and its
    /// auto-battle button are used.
    /// </summary>
    private bool _upOpen = false;

    private AutoBattle _autoBattle;

    /// <summary>
    /// Tells OnMsgBoxResult which box is on screen: true for the confirm-gold box, false for the
    /// not-enough-gold box whose YES opens Recharge.
    /// </summary>
    private bool _isUseGold;//判断=_atueBattle中 确定 是活动mail orRecharge
    public bool isElite = false;

    #region 精英

    public List<int> eliteCopyList;//计时状态下精英副本列表

    #endregion 精英

    #region 五大地图

    public GameObject NewBtn;
    public GameObject OldBtn;

    public UISprite NewArrow;
    public UISprite NewMapPic;

    /// <summary>
    /// Tile that SelectMapTile selects; 0 selects the main city tile instead.
    /// </summary>
    public uint mapID = 0;

    /// <summary>
    /// Set by JudgeOldOrNew: true when the player's tile id is above 20000. RefreshCurrentQuestion
    /// then limits the quest tile marker to tiles in the region matching isOld.
    /// </summary>
    private bool _isField;
    private bool _isTeach = false;
    private bool _isPVP = false;
    private bool _isPVPImperial = false;

    /// <summary>
    /// _getmapver and _isOldMap are always written together in SwitchMap. _isOldMap decides which
    /// region button SetEnterBtn shows and which material maps RefreshMaterialMap marks.
    /// </summary>
    private MapRegional _getmapver = MapRegional.oldmap;
    private bool _isOldMap = true;

    #endregion 五大地图

    #region pvp

    public GameObject CompeteBox;

    #endregion pvp

    public TweenPosition PlayerTW;
    public TweenScale PlayerScale;
    public Animation PlayerAM;
    public TweenPosition CameraTW;

    /// <summary>
    /// Looked up from the module registry on every access rather than cached.
    /// </summary>
    private WorldmapModule worldmap
    {
        get { return Module<WorldmapModule>.Instance; }
    }

    public MapRegional getmapver
    {
        get { return _getmapver; }
    }

    public Dictionary<uint, SceneMap> MapDict
    {
        get { return _mapDict; }
    }

    public bool IsPVP
    {
        get { return _isPVP; }
    }

    public bool IsPVPImperial
    {
        get { return _isPVPImperial; }
    }

    public int AssembleCount
    {
        get { return _assembleCount; }
    }

    public bool IsTeach
    {
        get
        {
            return _isTeach;
        }
        set
        {
            _isTeach = value;
        }
    }

    public bool Hint
    {
        set
        {
            _isHint = value;
        }
    }
    private GameObject msg;
    private GameObject msgLabel;
    private GameObject msgBtnOk;
    private GameObject msgBtnClose;
    public Material askMaterial;
    public GameObject tipsUp;
    public GameObject tipsDown;

    private void Start()
    {
        StateTipLabel.transform.localScale = new Vector3(18.0f, 18.0f, 1.0f);//因字体换位但未作太大微调之故，此处将图引字体临时放大
    }

    /// <summary>
    /// Registers the instance and hides the enter button, the airship, the main city tile, both
    /// region buttons and every region object, so nothing is visible until OnUIToggle picks a
    /// layout.
    /// </summary>
    void Awake()
    {
        Instance = this;
        DisablePVE(false);
        NewBtn.SetActiveRecursively(false);
        OldBtn.SetActiveRecursively(false);
        DisableAllMap();
    }
    /// <summary>
    /// Cached by EmptyBagCount and GetBagInfo each time they run.
    /// </summary>
    private int _bagCount;
    private int _emptyCount;

    /// <summary>
    /// Also stores the count in _emptyCount. OnEnterMap passes the result to the selected tile.
    /// </summary>
    public int EmptyBagCount()
    {
        _emptyCount = Module<ItemBag>.Instance.Container.GetEmptyCount();
        return _emptyCount;
    }

    public void InitialTips()
    {
        DisplayTips(false, false);
    }

    /// <summary>
    /// Hides the panel and copies worldmap.IsAutoBattle into the AutoBattle component. _autoBattle
    /// is assigned only here, and OpenAutoDoAll, CloseAutoBattle and RefreshAutoBattleState all use
    /// it, so this must run first.
    /// </summary>
    public void InitialAutoDoAll()
    {
        AutoDoAll.SetActiveRecursively(false);
        _autoBattle = AutoDoAll.GetComponent<AutoBattle>();
        _autoBattle.IsRuning = worldmap.IsAutoBattle;
    }

    /// <summary>
    /// Runs on every open. It clears the teaching flag, hides the PVP query button, PVP tips and
    /// compete box, and resets the auto-battle panel, the quest markers and both tips panels.
    /// </summary>
    private void InitialSubSystem()
    {
        _isTeach = false;
        PVPQueryBtn.SetActiveRecursively(false);
        PVPStateTips.SetActiveRecursively(false);

        CompeteBox.SetActiveRecursively(false);

        InitialAutoDoAll();
        InitialQuestion();
        InitialTips();
    }

    /// <summary>
    /// Clears the selection and rebuilds the id-to-tile lookup. Slot 0 is keyed by
    /// worldmap.MainCity.Id and records that id in _mainCityID; if MainCity is null, slot 0 is
    /// keyed by its own mapID instead. Null slots are logged and skipped.
    /// </summary>
    private void InitialObject()
    {

        _currentSelectedMapTile = null;
        _oldSelectedMapTile = null;
        _allObjectDict.Clear();
        for (uint i = 0; i <= _mapTileCount; i++)
        {
            if (MapTiles[i] != null)
            {
                if (i == 0 && worldmap.MainCity != null)
                {
                    _mainCityID = worldmap.MainCity.Id;
                    _allObjectDict.Add(_mainCityID, MapTiles[i]);
                }
                else
                    _allObjectDict.Add((uint)MapTiles[i].mapID, MapTiles[i]);
            }
            else
            {
                Debug.Log("eachmap is null");
            }
        }
    }

    /// <summary>
    /// Looks through children, inactive ones included, for an object named blackhold and sets it
    /// active or inactive. Nothing happens while this view's object is inactive.
    /// </summary>
    public void SetBlackholeEffShow(bool bShow)
    {
        if (this.gameObject.active == true)
        {
            var eff = DRAVEVANHelper.GetChildRecursivelyIncludeInActive(this.gameObject, "blackhold");
            if (eff)
            {
                eff.gameObject.SetActiveRecursively(bShow);
            }
        }
    }

    /// <summary>
    /// Hides every object of both regions. Each array slot must be assigned for the loops to
    /// finish.
    /// </summary>
    private void DisableAllMap()
    {
        foreach (GameObject point in OldObjt)
        {
            point.SetActiveRecursively(false);
        }
        foreach (GameObject point in NewObjt)
        {
            point.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Turns a pending equipment navigation into NavingToMap when the map opens.
    /// CheckOpenAssembleUI then reopens the EquipAssemble block if the map closes while the player
    /// is in the main city.
    /// </summary>
    private void CheckAssembleNaving()
    {
        if (Module<EquipManager>.Instance.Naving)
        {
            Module<EquipManager>.Instance.NavingToMap = true;
            Module<EquipManager>.Instance.Naving = false;
        }
    }

    private void CheckOpenAssembleUI()
    {
        if (Module<EquipManager>.Instance.NavingToMap && worldmap.InMainCity())
        {
            MainUI.Instance.ShowUIBlock("EquipAssemble", true);
        }
    }

    /// <summary>
    /// 主要用于显示地图加载的过度界面
    /// </summary>
    /// <param name="isShow"></param>
    private void SwitchShowLoading(bool isShow)
    {
        // Showing adds a new prefab instance on every call. Hiding destroys children from last to
        // first with DestroyImmediate, so childCount drops at once and the loop stops when it
        // reaches 0.
        if (isShow)
        {
            var loadingScreen = NGUITools.AddChild(ShowLoading.gameObject, ShowLoadingPrefab);
            loadingScreen.transform.localPosition = new Vector3(0, 0, -650);
        }
        else
        {
            while (0 < ShowLoading.transform.childCount)
            {
                var del = ShowLoading.transform.GetChild(ShowLoading.transform.childCount - 1).gameObject;
                GameObject.DestroyImmediate(del);
            }
        }
    }

    /// <summary>
    /// Runs with the UIBlock whenever it opens or closes. On open, the PVP flags are read before
    /// InitialSubSystem and JudgeOldOrNew use them. The tile lookup and the SceneMap lookup are
    /// both built before JudgeOldOrNew runs, because it and the tile refreshes read both. On close,
    /// PVP listeners and bars or the auto-battle panel are torn down and the module's PVP flags are
    /// cleared.
    /// </summary>
    private IEnumerator OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            Player master = Module<CharacterManager>.Instance.MasterPlayer();
            int level = (int)master.GetAttribute(CProto.CONSTANT.Version);
            // The master's Version attribute above 67 colours the new-map button and shows its
            // arrow; otherwise the button is grey without the arrow. OpenNewmap uses the same
            // threshold.
            if (level > 67)
            {
                NewMapPic.spriteName = "newMap";
                NewArrow.enabled = true;
            }
            else
            {
                NewMapPic.spriteName = "newMapGray";
                NewArrow.enabled = false;
            }

            SwitchShowLoading(true);

            CheckAssembleNaving();

            SpyBehavior.PostBehavior("WorldMapOpen");
            _isPVP = worldmap.InPVP;
            _isPVPImperial = worldmap.InPVPImperial;
            //disable blackhole
            SetBlackholeEffShow(false);
            Debug.Log("开始刷新状态");
            InitialSubSystem();
            yield return StartCoroutine("InitialObject");
            IntialMapDataManage();
            worldmap.FireWorldMapOpenEvent(false);
            JudgeOldOrNew();
        }
        else
        {
            ShowLoading.SetActiveRecursively(false);
            worldmap.FireWorldMapOpenEvent(true);
            // InitialPVP attached RefreshPVPTile and created tile bars. Both are removed here, so
            // the listener is not added again on the next open.
            if (_isPVP || _isPVPImperial)
            {
                worldmap.refreshPVPMapInfoEvent -= RefreshPVPTile;//注销
                DisMapBar();
            }
            else
            {
                if (AutoDoAll.active)
                {
                    CloseAutoBattle();
                }
                // During the assembly teaching prompt, closing the map re-enables auto battle on
                // the EquipAssemble panel if that panel exists.
                if (Module<TeachingManager>.Instance.Prompt == PromptType._assemble)
                {
                    if (EquipAssemble.Instance != null)
                        EquipAssemble.Instance.AutoBattle = true;
                }
            }
            worldmap.InPVP = false;
            worldmap.InPVPImperial = false;
        }
        // Runs on both open and close, so the elite teaching prompt is either placed or closed.
        CheckEliteTeaching(ui.Opened);
    }

    /// <summary>
    /// In imperial PVP the enter button, airship and main city tile are switched on and then the
    /// airship is hidden again; in ordinary PVP all three are hidden. It then subscribes
    /// RefreshPVPTile, requests PVP map info for the master's gang id, gives each tile except the
    /// main city a bar, and hides both region buttons.
    /// </summary>
    private void InitialPVP()
    {
        //disable 小飞机
        if (_isPVPImperial)
        {
            DisablePVE(true);//小飞机Instance依附于主城，不能disable主城
            AirShipMap.SetActiveRecursively(false);
        }
        else
        {
            DisablePVE(false);//小飞机Instance依附于主城，不能disable主城
        }

        Player master = Module<CharacterManager>.Instance.MasterPlayer();

        //增加监听
        worldmap.refreshPVPMapInfoEvent += RefreshPVPTile;
        //查询数据
        worldmap.RequestPVPMapInfo(master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID));

        //init bar
        foreach (uint key in _allObjectDict.Keys)
        {
            // worldmap.MainCity must be non-null here, because its Id is read for every key.
            if (key != worldmap.MainCity.Id)
            {
                _allObjectDict[key].CreateBar();
            }
        }

        NewBtn.SetActiveRecursively(false);
        OldBtn.SetActiveRecursively(false);
    }

    /// <summary>
    /// Passing true shows and passing false hides. The enter button is scaled to one or to zero,
    /// the airship is activated or deactivated, and so is the main city tile when the module has a
    /// main city and slot 0 is assigned.
    /// </summary>
    private void DisablePVE(bool disable)
    {
        if (disable)
        {
            EnterBtn.gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            EnterBtn.gameObject.transform.localScale = Vector3.zero;
        }

        AirShipMap.SetActiveRecursively(disable);
        if (worldmap != null && worldmap.MainCity != null)
        {
            if (MapTiles[0] != null)
            {
                MapTiles[0].gameObject.SetActiveRecursively(disable);
            }
        }
    }
    /// <summary>
    /// 刷新地图图标
    /// </summary>
    public void RefreshPVPTile()
    {

        // PVP states 0 and 2 show the query button outside imperial PVP, and state 2 also shows
        // the rest-state tip. Any other state hides both.
        if (worldmap.CurrentPVPState == 0 || worldmap.CurrentPVPState == 2)
        {

            if (_isPVPImperial)
            {
                PVPQueryBtn.SetActiveRecursively(false);
            }
            else
            {
                PVPQueryBtn.SetActiveRecursively(true);
            }
            if (worldmap.CurrentPVPState == 2)
            {
                StateTipLabel.text = Localization.GetString("armygroup_rest_state");
                PVPStateTips.SetActiveRecursively(true);
            }

        }
        else
        {
            PVPQueryBtn.SetActiveRecursively(false);
            PVPStateTips.SetActiveRecursively(false);
        }
        // Every tile is reset to kind 0 first. Owned maps are then set to kind 1 and nearby maps
        // to kind 2, so a map that appears in both lists ends as kind 2.
        if (_allObjectDict.Keys.Count > 0)
        {

            //清除地图图标信息
            foreach (WorldMapTile tile in _allObjectDict.Values)
            {
                tile.ResetPVPTile(0, null);
            }

            for (int i = 0; i < worldmap.OwnMaps.Count; i++)
            {
                // Server map ids become tile keys by subtracting 10100; for example, an id of
                // 30130 addresses tile key 20030. The key must exist, or the indexer throws.
                _allObjectDict[(uint)(worldmap.OwnMaps[i].BaseData.ID - 10100)].ResetPVPTile(1, worldmap.OwnMaps[i]);
            }

            for (int i = 0; i < worldmap.NearMaps.Count; i++)
            {
                _allObjectDict[(uint)(worldmap.NearMaps[i].BaseData.ID - 10100)].ResetPVPTile(2, worldmap.NearMaps[i]);
            }
        }
    }

    /// <summary>
    /// Removes the PVP bar from each non-null tile; an empty lookup leaves nothing to do.
    /// </summary>
    private void DisMapBar()
    {
        if (_allObjectDict.Values.Count > 0)
        {
            foreach (WorldMapTile tile in _allObjectDict.Values)
            {
                if (tile != null)
                {
                    tile.DisBar();
                }
            }
        }
    }

    public void CheckBidTile()
    {
    }

    /// <summary>
    /// Reads the UIBlock on this same object. OpenAutoDoAll uses it so that auto-battle handlers
    /// are attached only while the map is open.
    /// </summary>
    public bool Opened()
    {
        UIBlock ui = this.GetComponent<UIBlock>();
        return ui.Opened;
    }

    /*供MainCity调用检查新手引导是否要关闭
     */

    public void CheckEliteTeaching(bool bOpen)
    {
        // Acts only during the elite teaching prompt and only when an object named blackhole
        // exists. With the map open outside PVP it points the horizontal prompt at that object;
        // otherwise it advances the prompt and closes it.
        TeachingManager teachingMgr = Module<TeachingManager>.Instance;
        if (teachingMgr.Prompt == PromptType._elite)
        {
            GameObject holeTemp = GameObject.Find("blackhole");
            if (holeTemp != null)
            {
                if (bOpen && _isPVP == false)
                {
                    Module<TeachingManager>.Instance.showHorizonPrompt(holeTemp, 155, showMode._left);
                    teachingMgr.setHorizonText(Localization.GetString("teach_elite_go"));
                }
                else
                {
                    teachingMgr.UpdatePrompt();
                    Module<TeachingManager>.Instance.closeHorizonPrompt(holeTemp);
                }
            }
        }
    }

    private void InitialQuestion()
    {
        EnableQuestion(false);
        EnableEliteQuestion(false);
    }

    /// <summary>
    /// With a quest, the marker shows only when para is true and the quest map is on the side that
    /// matches isOld: ids above 20030 need isOld false, all others need isOld true. For example,
    /// 20040 with isOld true stays hidden. Without a quest, para alone decides. Without
    /// questionShow the call does nothing.
    /// </summary>
    private void EnableQuestion(bool para, Quest objt = null, bool isOld = true)
    {
        if (questionShow)
        {
            if (objt != null)
            {
                QuestData questData = objt.QuestDataObject;
                if (questData.QuestMapID > 20030)
                {
                    questionShow.SetActiveRecursively(para && !isOld);
                }
                else
                {
                    questionShow.SetActiveRecursively(para && isOld);
                }
            }
            else
            {
                questionShow.SetActiveRecursively(para);
            }
        }
    }

    /// <summary>
    /// The marker is never shown during PVP. Each time it is shown, its animation starts again and
    /// loops.
    /// </summary>
    private void EnableEliteQuestion(bool para)
    {
        if (eliteQuestionShow)
        {
            eliteQuestionShow.SetActiveRecursively(para && !_isPVP);//PVP中不显示
            if (para && !_isPVP)
            {
                Animation ani = eliteQuestionShow.GetComponent<Animation>();
                ani.Play();
                ani.wrapMode = WrapMode.Loop;
            }
        }
    }

    /// <summary>
    /// Returns true at the first quest with Accomplish equal to 2 whose map resolves to a dungeon
    /// of type 2. It returns false when there is no such quest or when the quest manager or world
    /// map module is missing.
    /// </summary>
    private bool EliteQuestExists()
    {
        bool bRet = false;
        QuestManager questMgr = Module<QuestModule>.Instance.QuestMgr;
        WorldmapModule world = worldmap;
        if (questMgr != null && world != null)
        {
            List<Quest> list = new List<Quest>();
            questMgr.getQuestList(ref list, false);
            foreach (var quest in list)
            {
                if (quest.Accomplish == 2 && quest.QuestDataObject != null)
                {
                    short mapId = quest.QuestDataObject.QuestMapID;
                    short dugeonId = world.GetDungeonIdByMapId(mapId);
                    DungeonData data = DungeonDataMgr.Instance._dungeonDataMgr.GetData(dugeonId) as DungeonData;
                    if (data != null && data.dungeonType == 2)
                    {
                        bRet = true;
                        break;
                    }
                }
            }
        }
        return bRet;
    }
    //初始化地图数据列表
    private void IntialMapDataManage()
    {
        // Add throws on a duplicate SceneMap id. A null or empty SceneMaps leaves the lookup
        // empty, and the tile refreshes that index it by key then fail.
        _mapDict.Clear();
        _mainCityCount = 1;//主城图标恒为有效
        if (worldmap.SceneMaps != null && worldmap.SceneMaps.Length > 0)
        {
            foreach (SceneMap mapDate in worldmap.SceneMaps)
            {
                _mapDict.Add(mapDate.Id, mapDate);
            }
        }
    }

    /// <summary>
    /// Skipped entirely when the module has no current map. Order matters: RefreshPlayerProperty
    /// sets _currentPlayerTile, and RefreshLockProperty reads it.
    /// </summary>
    private void InitialOpenedMap()
    {
        if (worldmap.CurrentMap == null)
        {
            return;
        }
        RefreshPlayerProperty();
        RefreshLockProperty();
        RefreshFlyProperty();
    }
    /// <summary>
    /// 跳转时刷新玩家所在位置
    /// </summary>
    private void RefreshPlayerProperty()
    {
        // A current map that has no tile falls back to the main city tile. The player tile is
        // marked as player and unlocked whether or not the scene changed. Only on a change is the
        // previous scene's tile cleared and _oldPlayerScene moved forward.
        _playerScene = worldmap.CurrentMap;
        if (_allObjectDict.ContainsKey(_playerScene.Id) == false && worldmap.MainCity != null)
        {
            _currentPlayerTile = _allObjectDict[worldmap.MainCity.Id];
        }
        else
        {
            _currentPlayerTile = _allObjectDict[_playerScene.Id];
        }
        if (_playerScene == _oldPlayerScene)
        {
            //异常修正
            _currentPlayerTile.isPlayer = true;
            _currentPlayerTile.isLock = false;
            _currentPlayerTile.DisplayPlayer();
        }
        else
        {
            _currentPlayerTile.isPlayer = true;
            _currentPlayerTile.isLock = false;
            _currentPlayerTile.DisplayPlayer();

            if (_oldPlayerScene != null && _allObjectDict.ContainsKey(_oldPlayerScene.Id))
            {
                WorldMapTile oldTile = _allObjectDict[_oldPlayerScene.Id];
                oldTile.isPlayer = false;
                oldTile.isLock = false;
            }
            _oldPlayerScene = _playerScene;
        }
    }

    /// <summary>
    /// The player tile and the main city are kept unlocked. Every other tile takes its lock state
    /// from its SceneMap's Unlock flag and redraws its lock display.
    /// </summary>
    private void RefreshLockProperty()
    {
        foreach (uint key in _allObjectDict.Keys)
        {
            if (key == _currentPlayerTile.mapID || key == _mainCityID)
            {
                _currentPlayerTile.isLock = false;
                _allObjectDict[_mainCityID].isLock = false;//主城图标默认解锁	
            }
            else if (_mapDict[key].Unlock)
            {
                _allObjectDict[key].isLock = false;
                _allObjectDict[key].DisplayLock();
            }
            else
            {
                _allObjectDict[key].isLock = true;
                _allObjectDict[key].DisplayLock();
            }
        }
    }

    /// <summary>
    /// Copies each SceneMap's Open flag into its tile's isFly.
    /// </summary>
    private void RefreshFlyProperty()
    {
        foreach (uint key in _allObjectDict.Keys)
        {
            if (_mapDict[key].Open)
            {
                _allObjectDict[key].isFly = true;
                continue;
            }
            _allObjectDict[key].isFly = false;
        }
    }

    //刷新当前选中的地图图标
    public void SelectMapTile()
    {
        // Does nothing during PVP. A nonzero mapID is selected only if a tile exists for it, and
        // zero selects the main city.
        if (!_isPVP)
        {
            if (mapID != 0)
            {
                if (_allObjectDict.ContainsKey(mapID))
                {
                    RefreshSelectMapInfo(mapID);
                }
            }
            else
            {
                RefreshSelectMapInfo(_mainCityID);
            }
        }
        Debug.Log("_currentSelectedMapTile:" + _currentSelectedMapTile);
    }

    /// <summary>
    /// Main selection step. It moves the waiting state to the new tile, picks the upper or lower
    /// tips panel from the tile's position, and fills and shows only that panel. Auto-battle is
    /// refreshed last because ResetAutoBattlePosition checks which panel is active. A Version
    /// attribute of 5 or less also points the teaching prompt at the enter button.
    /// </summary>
    private void RefreshSelectMapInfo(uint para)
    {
        RefreshSelectedMapTile(para);
        //判断是否上边显示
        _upOpen = UporDown(_currentSelectedMapTile);
        RefreshMapTips(_upOpen, para);
        DisplayTips(_upOpen, !_upOpen);
        RefreshAutoBattleEnable();

        TeachingManager teachingM = Module<TeachingManager>.Instance;
        Player master = Module<CharacterManager>.Instance.MasterPlayer();
        int level = (int)master.GetAttribute(CProto.CONSTANT.Version);
        if (level <= 5)
        {
            GameObject enterObjt = EnterBtn.gameObject;
            Module<TeachingManager>.Instance.showHorizonPrompt(enterObjt, 130, showMode._left);
            teachingM.setHorizonText(Localization.GetString("teach_click"));
        }
    }


    //返回主城
    public void CloseWorldMap()
    {
        // In PVP this closes the bidding UI. Otherwise it resets the selected tile, or the player
        // tile if nothing is selected, and warps to the main city when the auto-battle panel is
        // showing during an auto or elite run away from it. It also re-enables the blackhole
        // collider, which EnableCollider can turn off. Both paths then close the map, restore the
        // main UI and may open EquipAssemble.
        SpyBehavior.PostBehavior("UICloseWorldMap");

        if (_isPVP || _isPVPImperial)
        {
            MainUI.Instance.ShowUIBlock("BiddingUI", false);
        }
        else
        {
            //世界地图list指针恢复到刚进入现实的图上
            if (_currentSelectedMapTile == null)
            {
                _currentPlayerTile.ResetMethod();
            }
            else
            {
                _currentSelectedMapTile.ResetMethod();
            }

            bool bAuto = worldmap.IsAutoBattle;//是否一键通关
            bool bElite = worldmap.IsElite;//是否一键精英
            //是世界地图完成新手指引之后，点击左上角头像增加判断
            if (AutoDoAll.active)
            {
                if (bAuto || bElite)
                {
                    //在主城才返回
                    if (!worldmap.InMainCity())
                    {
                        worldmap.WarpMainCity();
                    }
                }
            }
            GameObject holeTemp = GameObject.Find("blackhole");
            if (holeTemp != null)
            {
                MeshCollider body = holeTemp.GetComponent<MeshCollider>();
                body.enabled = true;
            }
        }
        MainUI.Instance.ShowUIBlock("WorldMap", false);

        MainUI.Instance.showMainUIbyMaster();//可能精英、一键会进不到主城，故每次关闭都检查一下，免主界面消失
        CheckOpenAssembleUI();
    }

    //更新一键大当家起始界面数据
    private void RefreshAutoBattleEnable()
    {
        // Map id 0 or a map that is not sweepable hides both auto-battle buttons; otherwise
        // ResetAutoBattlePosition shows the one beside the visible tips panel. With no selection
        // the buttons are left as they were.
        RefreshAutoBattleState();
        if (_currentSelectedMapTile != null)
            if (_currentSelectedMapTile.mapID == 0 || !_mapDict[(uint)_currentSelectedMapTile.mapID].Sweepable)
            {
                AutoDoAllUpBtn.SetActiveRecursively(false);
                AutoDoAllDownBtn.SetActiveRecursively(false);
            }
            else
            {
                ResetAutoBattlePosition();
            }
    }

    /// <summary>
    /// 显示图标描述
    /// </summary>
    /// <param name="upOpen">上方开启否</param>
    /// <param name="downOpen">下方开启否</param>
    public void DisplayTips(bool upOpen, bool downOpen)
    {
        // During PVP both panels stay hidden whatever is passed.
        if (_isPVP)
        {
            tipsUp.SetActiveRecursively(false);
            tipsDown.SetActiveRecursively(false);
        }
        else
        {
            tipsUp.SetActiveRecursively(upOpen);
            tipsDown.SetActiveRecursively(downOpen);
        }
    }

    //判断是否显示在上方
    private bool UporDown(WorldMapTile tile)
    {
        // A location point with a local z of -2 or more uses the upper panel. For example, z =
        // -1.5 gives true and z = -3 gives false.
        float localZ = tile.locationPoint.transform.localPosition.z;
        if (localZ >= -2)
            return true;
        return false;
    }

    /// <summary>
    /// Sends a sweep request for the selected tile, or an elite run for currentChapterId when
    /// isElite is set.
    /// </summary>
    public void AutoBattleStart()
    {
        //改变状态
        bool success = false;
        // Count sent to the module: 1, 6 or 12 for the three choices. Each choice needs an OBJNPC
        // value of at least 5, 30 or Ratio (60). Below that, a box offers EnsureSP and nothing is
        // sent; for example, choice 2 with 40 passes and sends 6.
        int temp = 1;

        int sp = (int)Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.OBJNPC);

        switch (checkBoxControl.Selected)
        {
            case CheckBoxControl.SelectResult.Result1:
                if (sp < 5)
                {
                    UIMsgCenter.MsgBox(Localization.GetString("autobattle_hintstrength"), UIMsgBox.ButtonType.YESNO, EnsureSP, null);
                }
                else
                {
                    success = true;
                }
                break;
            case CheckBoxControl.SelectResult.Result2:
                temp = temp * 6;
                if (sp < 30)
                {
                    UIMsgCenter.MsgBox(Localization.GetString("autobattle_hintstrength"), UIMsgBox.ButtonType.YESNO, EnsureSP, null);
                }
                else
                {
                    success = true;
                }
                break;
            case CheckBoxControl.SelectResult.Result3:
                temp = temp * 12;
                if (sp < Ratio)
                {
                    UIMsgCenter.MsgBox(Localization.GetString("autobattle_hintstrength"), UIMsgBox.ButtonType.YESNO, EnsureSP, null);
                }
                else
                {
                    success = true;
                }
                break;
            default:
                break;
        }
        // Elite runs go ahead whatever the threshold check found.
        if (isElite)
            success = true;
        if (success)
        {
            if (isElite)//精英
            {
                worldmap.AutoBattleElite(currentChapterId, 0);
            }
            else//非精英副本
            {
                if (_currentSelectedMapTile == null)//在主城不能执行一键大当家，世界地图根本没接受 等待其他处理
                {
                    UIMsgCenter.Notify(Localization.GetString("autobattle_notifynomap"), false);
                    _autoBattle.ResetBaseInfo();
                }
                else
                    if (_currentSelectedMapTile.mapID == 0 || !_mapDict[(uint)_currentSelectedMapTile.mapID].Sweepable)
                    {
                        UIMsgCenter.Notify(Localization.GetString("autobattle_notifynosweepable"), false);
                    }
                    else
                    {
                        // Uses action code 0 with the chosen count. The handlers below send codes
                        // 1, 2, 3, 4 or 5 with a count of 0.
                        worldmap.AutoBattle(_currentSelectedMapTile.mapID, 0, temp);
                    }
            }
        }
    }

    /// <summary>
    /// YES calls MasterInfoView.Instance.AddSP; NO and any other answer do nothing.
    /// </summary>
    void EnsureSP(UIMsgBox.Result result)
    {
        switch (result.ResultID)
        {
            case UIMsgBox.Result.ReturnID.YES:
                MasterInfoView.Instance.AddSP();
                break;
            case UIMsgBox.Result.ReturnID.NO:
                break;
            default:
                break;
        }
    }

    public void AutoBattleEnd()
    {
        // While the module reports a running auto battle, the request uses map id 1 instead of the
        // selected tile. Otherwise a selected tile is needed, and without one nothing is sent.
        // Finish, QueryGain and QueryMonster follow the same pattern with codes 1, 2 and 3.
        if (worldmap.IsAutoBattle)
        {
            worldmap.AutoBattle(1, 5, 0);
        }
        else
        {
            if (_currentSelectedMapTile != null)
                worldmap.AutoBattle(_currentSelectedMapTile.mapID, 5, 0);
        }
    }

    public void AutoBattleFinish()
    {
        if (worldmap.IsAutoBattle)
        {
            worldmap.AutoBattle(1, 1, 0);
        }
        else
        {
            if (_currentSelectedMapTile != null)
                worldmap.AutoBattle(_currentSelectedMapTile.mapID, 1, 0);
        }
    }

    public void AutoBattleQueryGain()
    {
        if (worldmap.IsAutoBattle)
        {
            worldmap.AutoBattle(1, 2, 0);
        }
        else
        {
            if (_currentSelectedMapTile != null)
                worldmap.AutoBattle(_currentSelectedMapTile.mapID, 2, 0);
        }
    }

    public void AutoBattleQueryMonsterElite()
    {
        worldmap.AutoBattleElite(currentChapterId, 3);
    }

    public void AutoBattleQueryMonster()
    {
        if (worldmap.IsAutoBattle)
        {
            worldmap.AutoBattle(1, 3, 0);
        }
        else
        {
            if (_currentSelectedMapTile != null)
                worldmap.AutoBattle(_currentSelectedMapTile.mapID, 3, 0);
        }
    }

    /// <summary>
    /// Always sends map id 1 with code 3, whatever is selected. SetComponent calls it each time a
    /// region is switched in.
    /// </summary>
    public void AutoBattleQueryRuning()
    {
        worldmap.AutoBattle(1, 3, 0);
    }

    public  void QueryEliteInfo()
    {
        worldmap.EliteCopyInst.RequestWorldMapEliteInfo();
    }

    /// <summary>
    /// Cost is the remaining seconds rounded up to whole minutes, so 61 seconds costs 2. With
    /// enough gold and hints on, a confirm box with a checkbox is shown; with hints off, code 4 is
    /// sent at once. Without enough gold, a box about the shortfall is shown. Both boxes are given
    /// this gameObject, and _isUseGold records which one it was.
    /// </summary>
    public void AutoBattleAccelerate()
    {
        int moneys = (int)Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_GOLD);
        int costmoney = Mathf.CeilToInt(_autoBattle.leftSeconds / 60f);
        if (costmoney <= moneys)
        {
            if (_isHint)
            {
                UIMsgCenter.MsgBox(string.Format(Localization.instance.Get("autobattle_notifyusemoney"), costmoney), UIMsgBox.ButtonType.YESNO_CHECK, gameObject);
                _isUseGold = true;
            }
            else
            {
                worldmap.AutoBattle(1, 4, 0);
            }
        }
        else
        {
            UIMsgCenter.MsgBox(string.Format(Localization.instance.Get("autobattle_notifynomoney"), costmoney), UIMsgBox.ButtonType.YESNO, gameObject);
            _isUseGold = false;
        }
    }

    private void OnMsgBoxResult(UIMsgBox.Result result)
    {
        // YES on the gold box sends code 4 with map id 1 and turns hints off if the checkbox was
        // ticked. YES on the shortfall box toggles the Recharge UI. NO on the gold box turns hints
        // back on. The flag is then cleared and the hint setting saved.
        if (result.ResultID == UIMsgBox.Result.ReturnID.YES)
        {
            if (_isUseGold)
            {

                if (_currentSelectedMapTile == null)
                {
                    worldmap.AutoBattle(1, 4, 0);
                }
                else
                {
                    worldmap.AutoBattle(1, 4, 0);
                }
                _isHint = !result.Checked;
            }
            else
            {
                //显示充值
                MainUI.Instance.ToggleUIBlock("Recharge");
            }
        }
        else
        {
            if (_isUseGold)
            {
                _isHint = true;
            }
        }

        _isUseGold = false;

        Module<GameSettingModule>.Instance.WorldMapHint = _isHint;
    }

    //刷新选中地图的信息
    private void RefreshSelectedMapTile(uint para)
    {
        // The key must exist in _allObjectDict, or the indexer throws. The previous tile stops
        // waiting before the new tile starts, and the new tile becomes the one cancelled next
        // time.
        _currentSelectedMapTile = _allObjectDict[para];//找到对应的地图图标
        if (_oldSelectedMapTile != null)
            _oldSelectedMapTile.CancelWait();
        _currentSelectedMapTile.WaitVerify();
        _oldSelectedMapTile = _currentSelectedMapTile;
    }

    private void RefreshMapTips(bool para, uint id)
    {
        // Writes the map's name and description into whichever panel para selects. The id must be
        // present in _mapDict.
        WorldMapTips tips;
        if (para)
        {
            tips = tipsUp.GetComponent(typeof(WorldMapTips)) as WorldMapTips;
        }
        else
        {
            tips = tipsDown.GetComponent(typeof(WorldMapTips)) as WorldMapTips;
        }

        Debug.Log("_mapDict[id].Name:" + _mapDict[id].Name);
        tips.nameLabel.text = _mapDict[id].Name;
        tips.describeLabel.text = _mapDict[id].Description;
    }

    //刷新飞机的状态，如果选中地图，设地图的转角状态
    public void RefreshAirShipState()
    {
        // Zooms into the selected tile, if there is one.
        Debug.Log("finish move");
        if (_currentSelectedMapTile != null)
        {
            _currentSelectedMapTile.ZoomIn();
        }
    }

    /// <summary>
    /// Ends the selected tile's animation, if a tile is selected.
    /// </summary>
    public void RefreshAnimation()
    {
        Debug.Log("zoom enter");
        if (_currentSelectedMapTile != null)
        {
            _currentSelectedMapTile.EndAnimation();
        }
    }
    //刷新地图任务状态（包括地图可领任务标记添加和删除）
    //刷新疑问显示，isOld表示是否是旧地图
    public void RefreshCurrentQuestion(bool isOld)
    {
        // A quest with Accomplish 0 marks and selects the main city. Otherwise, if the quest's map
        // has a tile, that tile is marked, and it is also selected when unlocked. With no quest,
        // the marker is removed from the player tile.
        Quest objtQuest = QuickQuestController.Instance.CurrentQuest;
        if (objtQuest != null)
        {
            QuestData objtData = objtQuest.QuestDataObject;
            if (objtQuest.Accomplish == 0)
            {
                //地图上显示疑问图标
                Debug.Log("finish but not submit");
                EnableQuestion(true, objtQuest, isOld);
                _allObjectDict[_mainCityID].DisplayQuestion(true, questionShow);
                RefreshSelectMapInfo(_mainCityID);
            }
            else
            {
                uint objtMapTileID = (uint)objtData.QuestMapID;
                if (_allObjectDict.ContainsKey(objtMapTileID))
                {
                    Debug.Log("QuestMapID:" + objtMapTileID);
                    EnableQuestion(true, objtQuest, isOld);
                    // Outside field maps the quest tile is always used. In a field map it is used
                    // only when it lies in the region shown: above 20030 with isOld false, or
                    // 20030 and below with isOld true. For example, a field player on the old map
                    // with quest map 20040 gets the main city marked instead.
                    if ((objtMapTileID > 20030 && isOld == false && _isField == true)
                        || (objtMapTileID <= 20030 && isOld == true && _isField == true)
                        || (_isField == false))
                    {
                        _allObjectDict[objtMapTileID].DisplayQuestion(true, questionShow);
                        if (!_allObjectDict[objtMapTileID].isLock)
                        {
                            RefreshSelectMapInfo(objtMapTileID);
                        }
                    }
                    else
                    {
                        _allObjectDict[_mainCityID].DisplayQuestion(true, questionShow);
                        RefreshSelectMapInfo(_mainCityID);
                    }
                }
            }
        }
        else
        {
            Debug.Log("question null!!!");
            _currentPlayerTile.DisplayQuestion(false, questionShow);
        }
    }

    public void RefreshMapMark(bool isOld)
    {
        // PVP hides both markers. For the Question reason, the Exclamation texture goes into the
        // shared marker material, the elite marker follows EliteQuestExists, and the quest marker
        // is hidden for a quest with Accomplish 1 and placed otherwise. EquipAssemble places the
        // material marker, and Null hides the quest marker.
        if (_isPVP)
        {
            EnableEliteQuestion(false);
            EnableQuestion(false);
            return;
        }
        //得到打开大地图提示的原因，是由于任务还是装备升级原因打开地图的 【地图tile上需要显示什么提示】
        WorldmapModule.HintReason WorldMapReason = worldmap.Reason;
        Quest objtQuest = QuickQuestController.Instance.CurrentQuest;
        switch (WorldMapReason)
        {
            case WorldmapModule.HintReason.Question:
                Texture tempTexture = ResourceMgr.Load("Textures/Exclamation", typeof(Texture)) as Texture;
                if (tempTexture)
                {
                    askMaterial.SetTexture("_MainTex", tempTexture);
                }

                EnableEliteQuestion(EliteQuestExists());

                //赠送任务直接提交时，地图不再显示任务疑问图标
                if (objtQuest != null && objtQuest.Accomplish == 1)
                {
                    EnableQuestion(false);
                }
                else
                {
                    //显示某个地图任务标志
                    RefreshCurrentQuestion(isOld);
                }
                break;
            case WorldmapModule.HintReason.EquipAssemble:
                RefreshMaterialMap();
                break;
            case WorldmapModule.HintReason.Null:
                EnableQuestion(false);
                break;
            default:
                break;
        }
    }

    private void RefreshMaterialMap()
    {
        // Loads the texture named after the current material into the shared marker material.
        // Material map id 0 marks and selects the main city. For other ids with a tile, the tile
        // is always marked.
        uint mapTileId = Module<EquipManager>.Instance.CurrentMaterialMapID;
        string materialName = null;
        materialName = Module<EquipManager>.Instance.CurrentMaterialName;
        Texture tempTexture = ResourceMgr.Load("Textures/" + materialName, typeof(Texture)) as Texture;
        if (tempTexture)
        {
            askMaterial.SetTexture("_MainTex", tempTexture);
        }
        if (mapTileId == 0)
        {
            EnableQuestion(true);
            _allObjectDict[_mainCityID].DisplayQuestion(true, questionShow);
            RefreshSelectMapInfo(_mainCityID);
            return;
        }
        if (_allObjectDict.ContainsKey(mapTileId))
        {
            // The floating marker shows only when the material map is in the region on screen:
            // 20001 to 20030 on the old map, above 20030 on the new one.
            if ((_isOldMap && mapTileId <= 20030 && mapTileId > 20000) || (!_isOldMap && mapTileId > 20030))
            {
                EnableQuestion(true);
            }
            else
            {
                EnableQuestion(false);
            }
            _allObjectDict[mapTileId].DisplayQuestion(true, questionShow);

            //新手指引升阶石的指引
            TeachingManager teachingM = Module<TeachingManager>.Instance;
            if (teachingM.Prompt == PromptType._assemble && !_allObjectDict[mapTileId].isLock)
            {
                string temp = "Point" + mapTileId;
                Module<TeachingManager>.Instance.showHorizonPrompt(GameObject.Find(temp), 130, showMode._right);
                teachingM.setHorizonText(Localization.GetString("teach_click"));
                return;
            }

            if (!_allObjectDict[mapTileId].isLock)//以免计算地图不可见时，和任务地图的优先级
            {
                RefreshSelectMapInfo(mapTileId);
            }
        }
    }

    #region PublicMethod
    //进入战场
    public void OnEnterMap()
    {
        // Passes the current count of empty bag slots to the selected tile's OnEnter. Without a
        // selection it shows a notice only.
        SpyBehavior.PostBehavior("UIEnterWorldMap");
        if (_currentSelectedMapTile != null)
        {
            _currentSelectedMapTile.OnEnter(EmptyBagCount());
        }
        else
        {
            UIMsgCenter.Notify(Localization.GetString("worldmap_noenter"), false);
        }
    }

    //一键大当家
    public void OnAutoDoAll()
    {
        // Opens the auto-battle panel for the selected tile: it attaches the handlers, hides the
        // enter button, queries monsters, places the buttons, hides the tips and reloads the hint
        // setting.
        Debug.Log("active doall");
        OpenAutoDoAll();
        EnterBtn.gameObject.SetActiveRecursively(false);

        _autoBattle.InitialCellObjects();
        AutoBattleQueryMonster();

        ResetAutoBattlePosition();
        DisplayTips(false, false);
        isElite = false;
        _isHint = Module<GameSettingModule>.Instance.WorldMapHint;

        //检查新手指引
        _assembleCount = 0;
        _isTeach = false;
        TeachingManager teachingM = Module<TeachingManager>.Instance;
        // During the assembly prompt a selected tile is required here, because its mapID is read.
        // The counter starts at 1 only when that tile is the current material map.
        if (teachingM.Prompt == PromptType._assemble && _currentSelectedMapTile.mapID == Module<EquipManager>.Instance.CurrentMaterialMapID)
        {
            _isTeach = true;
            _assembleCount = 1;
        }
        ResetTeaching(false);
    }

    private void OpenAutoDoAll()
    {
        // Acts only while the map is open. CloseAutoBattle removes the same seven handlers, so
        // each open should be paired with one close.
        if (Instance.Opened())
        {
            AutoDoAll.SetActiveRecursively(true);

            worldmap.autoBattleStartEvent += _autoBattle.AutoBattleStart;
            worldmap.autoBattleMonsterEvent += _autoBattle.AutoBattleMonster;
            worldmap.autoBattleOpenEvent += _autoBattle.AutoBattleOpen;
            worldmap.autoBattleStopEvent += _autoBattle.AutoBattleStop;
            worldmap.autoBattleGainEvent += _autoBattle.AutoBattleGain;
            worldmap.autoBattleFinishEvent += _autoBattle.AutoBattleFinish;
            worldmap.autoBattleAccelerateEvent += _autoBattle.AutoBattleAccelerate;
        }
    }

    //一键精英
    public void OnAutoDoElite(short chapterId)
    {
        // Same panel setup as OnAutoDoAll, but for an elite chapter. The enter button stays
        // visible, elite monsters are queried with code 3, and isElite makes AutoBattleStart call
        // AutoBattleElite.
        currentChapterId = chapterId;
        OpenAutoDoAll();
        _autoBattle.InitialCellObjects();
        AutoBattleQueryMonsterElite();
        ResetAutoBattlePosition();
        DisplayTips(false, false);
        isElite = true;
        _isHint = Module<GameSettingModule>.Instance.WorldMapHint;
    }

    /// <summary>
    /// 点击标题重新调用EliteChapterArgument 刷情标题显示
    /// </summary>
    /// <param name="chapterId"></param>
    public void OnClickEliteTitle(short chapterId)
    {
        // Changes the chapter without attaching handlers again. The AutoBattle component is told
        // only when it exists.
        currentChapterId = chapterId;
        if (_autoBattle!=null)
        {
            _autoBattle.OnClickEliteTitle(chapterId);
        }
        AutoBattleQueryMonsterElite();
        ResetAutoBattlePosition();
        DisplayTips(false, false);
        isElite = true;
        _isHint = Module<GameSettingModule>.Instance.WorldMapHint;
    }

    //用作大当家的角色头像
    public string GetHeadInfo()
    {
        // Returns the icon for the master player's iconID.
        Player master = Module<CharacterManager>.Instance.MasterPlayer();

        return CharacterManager.GetCharacterIcon(master.RoleBaseInfo.iconID);
    }

    //背包简要信息
    public string GetBagInfo()
    {
        // Formatted as empty slots over total slots, for example "12/60" for 12 empty out of 60.
        // Both counts are cached.
        PackObjContainer itemBag = Module<ItemBag>.Instance.Container;
        _bagCount = itemBag.Objects.Length;
        _emptyCount = itemBag.GetEmptyCount();
        return string.Format("{0}/{1}", _emptyCount, _bagCount);
    }
    #endregion

    #region 一键大当家
    private void CloseAutoBattle()
    {
        // Removes the seven handlers added by OpenAutoDoAll, then restores the enter button and
        // the colliders before hiding the panel. During the assembly prompt it points the prompt
        // at AnchorBottomRight. ResetTeaching(true) shows the elite teaching object again.
        worldmap.autoBattleStartEvent -= _autoBattle.AutoBattleStart;
        worldmap.autoBattleMonsterEvent -= _autoBattle.AutoBattleMonster;
        worldmap.autoBattleOpenEvent -= _autoBattle.AutoBattleOpen;
        worldmap.autoBattleStopEvent -= _autoBattle.AutoBattleStop;
        worldmap.autoBattleGainEvent -= _autoBattle.AutoBattleGain;
        worldmap.autoBattleFinishEvent -= _autoBattle.AutoBattleFinish;
        worldmap.autoBattleAccelerateEvent -= _autoBattle.AutoBattleAccelerate;

        EnterBtn.gameObject.SetActiveRecursively(true);
        DisplayTips(false, false);
        EnableCollider(true);

        // Both tips panels were just hidden, so this hides both auto-battle buttons.
        ResetAutoBattlePosition();
        AutoDoAll.SetActiveRecursively(false);
        //通关新手指引
        TeachingManager teachingMgr = Module<TeachingManager>.Instance;
        if (teachingMgr.Prompt == PromptType._assemble)
        {//先行跳转到主城
            Module<TeachingManager>.Instance.showHorizonPrompt(AnchorBottomRight, 130, showMode._left);
            teachingMgr.setHorizonText(Localization.GetString("teach_worldmap_end"));
        }
        ResetTeaching(true);
    }

    /// <summary>
    /// Sets every MeshGroup collider and the close and enter button colliders to para.
    /// </summary>
    public void ColliderEnable(bool para)
    {
        if (para)
        {
            foreach (MeshCollider mesh in MeshGroup)
            {
                mesh.enabled = true;
            }
            MsgBtnClose.enabled = true;
            EnterBtn.enabled = true;
        }
        else
        {
            foreach (MeshCollider mesh in MeshGroup)
            {
                mesh.enabled = false;
            }
            MsgBtnClose.enabled = false;
            EnterBtn.enabled = false;
        }
    }

    public void EnableCollider(bool para)
    {
        // Falls back to RefreshPlayerProperty when no player tile is known yet. The player tile's
        // close button stays enabled even when para is false. The collider of the active tips
        // panel (the lower one when the upper is hidden) and the blackhole collider follow para.
        if (_currentPlayerTile == null)
        {
            RefreshPlayerProperty();
        }
        _currentPlayerTile.ColliderEnable(para);
        _currentPlayerTile.btnCloseBox.enabled = true;

        if (tipsUp.active)
        {
            BoxCollider lable = tipsUp.GetComponent<BoxCollider>();
            lable.enabled = para;
        }
        else
        {
            BoxCollider lable = tipsDown.GetComponent<BoxCollider>();
            lable.enabled = para;
        }

        GameObject holeTemp = GameObject.Find("blackhole");
        if (holeTemp != null)
        {
            MeshCollider body = holeTemp.GetComponent<MeshCollider>();
            body.enabled = para;
        }
    }

    public void ResetAutoBattlePosition()
    {
        // Each button shows only beside a visible tips panel and only while no auto battle is
        // running. During the assembly prompt with the material map selected, the prompt points at
        // the visible button, upper first.
        AutoDoAllUpBtn.SetActiveRecursively(!worldmap.IsAutoBattle && tipsUp.active);
        AutoDoAllDownBtn.SetActiveRecursively(!worldmap.IsAutoBattle && tipsDown.active);

        TeachingManager teachingM = Module<TeachingManager>.Instance;
        if (teachingM.Prompt == PromptType._assemble && _currentSelectedMapTile.mapID == Module<EquipManager>.Instance.CurrentMaterialMapID)
        {
            if (AutoDoAllUpBtn.active)
            {
                Module<TeachingManager>.Instance.showHorizonPrompt(AutoDoAllUpBtn, 130, showMode._left);
                teachingM.setHorizonText(Localization.GetString("teach_worldmap_open"));
            }
            else if (AutoDoAllDownBtn.active)
            {
                Module<TeachingManager>.Instance.showHorizonPrompt(AutoDoAllDownBtn, 130, showMode._left);
                teachingM.setHorizonText(Localization.GetString("teach_worldmap_open"));
            }
        }
    }

    #endregion

    #region 精英副本

    public void OnEliteCopyMonsterEventSucess()
    {
        ResourceMgr.Instance.RunTask(EliteSuccessDelayLoad());
    }

    //每次显示精英副本界面时主动要求加载主界面，预加载了主城，使用一次性事件
    public IEnumerator EliteSuccessDelayLoad()
    {
        // Shows a notice and waits two seconds. It then warps to the main city only if the module
        // is not already warping and no scene is loading. OnMainCityLoaded is subscribed before
        // the warp so it catches that load.
        UIMsgCenter.Notify(Localization.GetString("elite_finish_notify"), false);
        yield return new WaitForSeconds(2.0f);

        if (worldmap != null && !worldmap.InWarping && SceneLoading.Instance != null && !SceneLoading.Instance.IsLoading()
            && Module<DungeonModule>.Instance != null)
        {
            SceneManager.Instance.SceneLoadedEvent += OnMainCityLoaded;
            worldmap.WarpMainCity();
        }
    }

    

    //世界地图也用到了主城，打开主城并且重开地图和精英副本界面
    public void OnMainCityLoaded(string sceneName)
    {
        // Ignores other scenes. On the first MainCity load it unsubscribes itself, reopens the
        // world map, and opens the elite dungeon UI with EliteDungeonView._DontInit set only
        // around that call.
        if (sceneName == "MainCity")
        {
            SceneManager.Instance.SceneLoadedEvent -= OnMainCityLoaded;
            MainUI.Instance.ShowUIBlock("WorldMap", true);
            EliteDungeonView._DontInit = true;
            MainUI.Instance.ShowUIBlock("EliteDungeonUI", true);
            EliteDungeonView._DontInit = false;
        }
    }
    #endregion

    /// <summary>
    /// 自动战斗开始状态
    /// </summary>
    public void RefreshAutoBattleState()
    {
        // When idle, fills the panel from the selected tile's map, or from the main city's map for
        // tile id 0, and sets OnStart; with no selection nothing changes. When running, the state
        // is OnRun while the remaining time is above 0 and OnFinish otherwise.
        int leftseconds = worldmap.GetCostTime();
        if (!worldmap.IsAutoBattle)
        {
            if (_mapDict != null)
                if (_currentSelectedMapTile != null)
                {
                    if (_currentSelectedMapTile.mapID != 0)
                    {
                        _autoBattle.RefreshBaseInfo(_mapDict[(uint)_currentSelectedMapTile.mapID], GetHeadInfo(), GetBagInfo());
                    }
                    else
                    {
                        _autoBattle.RefreshBaseInfo(_mapDict[worldmap.MainCity.Id], GetHeadInfo(), GetBagInfo());
                    }
                    currentState = AutoBattle.AutoBattleState.OnStart;
                }
        }
        else
        {
            if (worldmap.IsAutoBattle)//如果在战斗中，
            {
                if (leftseconds > 0)
                {
                    currentState = AutoBattle.AutoBattleState.OnRun;
                }
                else
                {
                    currentState = AutoBattle.AutoBattleState.OnFinish;
                }
            }
        }
    }

    public void SetTeach(GameObject objt, bool para)
    {
        // Acts only during the assembly prompt, with para true and the material map selected. It
        // then points at objt, increments _assembleCount and sets _isTeach. The selected tile is
        // read while the prompt is active, so a selection is needed then.
        TeachingManager teachingM = Module<TeachingManager>.Instance;
        if (teachingM.Prompt == PromptType._assemble && _currentSelectedMapTile.mapID == Module<EquipManager>.Instance.CurrentMaterialMapID && para)
        {
            Module<TeachingManager>.Instance.showHorizonPrompt(objt, 130, showMode._left);
            teachingM.setHorizonText(Localization.GetString("teach_click"));
            _assembleCount++;
            _isTeach = true;
        }
    }

    private void ResetTeaching(bool para)
    {
        // Acts only for the elite prompt: the Teaching UI object is hidden while the auto-battle
        // panel is open and shown again when the panel closes.
        TeachingManager teachingM = Module<TeachingManager>.Instance;
        if (teachingM.Prompt == PromptType._elite)//精英副本的副本
        {
            Teaching.Instance._uiObject.SetActiveRecursively(para);
        }
    }

    /// <summary>
    /// 新旧地图世界切换
    /// </summary>
    /// <param name="isOld"></param>
    private void SwitchMap(bool isOld)
    {
        //是旧大地图  反之则为新大地图
        _isOldMap = isOld;
        // Applies one region. It updates both region flags and the elite tile's lock state, moves
        // the elite dungeon, its marker and its camera target, and activates only that region's
        // objects. It then clears the overlay and refreshes the tiles before SwitchStatus, which
        // reads _currentPlayerTile.
        _getmapver = isOld ? MapRegional.oldmap : MapRegional.newmap;
        EliteCopyTile elitetitle = blackHole.GetComponent<EliteCopyTile>();
        elitetitle.bOldElite = isOld;
        elitetitle.ResetLockState();

        //精英副本的位置
        if (isOld)
        {
            // Hard-coded positions of the elite dungeon, its marker and the camera target for each
            // region.
            blackHole.gameObject.transform.localPosition = new Vector3(-18.9f, 0.44f, -2.5f);
            eliteQuestionShow.gameObject.transform.localPosition = new Vector3(-17.4f, 3.1f, -1f);
            CamerablackHold.gameObject.transform.localPosition = new Vector3(-7321.8f, -561.88f, -10449.52f);
        }
        else
        {
            blackHole.gameObject.transform.localPosition = new Vector3(20.6f, 0.44f, -4.2f);
            eliteQuestionShow.gameObject.transform.localPosition = new Vector3(18.7f, 3.1f, -2f);
            CamerablackHold.gameObject.transform.localPosition = new Vector3(6930f, -1126f, -10449.52f);
        }
        int oldLength = OldObjt.Length;
        int newLength = NewObjt.Length;
        for (int i = 0; i < newLength; i++)
        {
            NewObjt[i].SetActiveRecursively(!isOld);
        }
        for (int i = 0; i < oldLength; i++)
        {
            OldObjt[i].SetActiveRecursively(isOld);
        }
        SwitchShowLoading(false);
        InitialOpenedMap();
        SwitchStatus(isOld);
    }

    private void OpenNewmap()
    {
        // Uses the same Version threshold as the button art in OnUIToggle. Above 67 it switches
        // region and clears the selection; otherwise it shows a notice only.
        Player master = Module<CharacterManager>.Instance.MasterPlayer();
        int level = (int)master.GetAttribute(CProto.CONSTANT.Version);
        if (level > 67)
        {
            SwitchMap(false);
            UnSelectMapInfo();
        }
        else
        {
            UIMsgCenter.Notify(Localization.instance.Get("map_new_level"), false);
        }
    }

    private void OpenOldmap()
    {
        // No level check here; switches to the old region and clears the selection.
        SwitchMap(true);
        UnSelectMapInfo();
    }
    /// <summary>
    /// 根据不同的版本开启不同的状态
    /// </summary>
    /// <param name="isOld"></param>
    private void SwitchStatus(bool isOld)
    {
        questionShow.SetActiveRecursively(false);//切换新旧地图的时候，重新决定显示哪一个疑问叹号

        // Moves the main city tile and its location point for the region and selects that region's
        // airship. The airship is placed at the main city spot only when the player is on tile id
        // 0. SetEnterBtn works out the player tile and region buttons before SetComponent runs.
        if (isOld)
        {
            MapTiles[0].gameObject.transform.localPosition = new Vector3(-0.52f, -1f, -0.3187564f);
            MapTiles[0].locationPoint.transform.localPosition = new Vector3(2.07178f, 0.7f, 0.7f);
            AirShipMap = AirShipMapOld;
            if (_currentPlayerTile.mapID == 0)
            {
                AirShipMap.transform.localPosition = new Vector3(2.144348f, 1f, 1.211196f);
            }
            SetEnterBtn();
        }
        else
        {
            MapTiles[0].gameObject.transform.localPosition = new Vector3(6.2f, -5.8f, -1f);
            MapTiles[0].locationPoint.transform.localPosition = new Vector3(-4f, 1f, 5.6f);
            AirShipMap = AirShipMapNew;
            if (_currentPlayerTile.mapID == 0)
            {
                AirShipMap.transform.localPosition = new Vector3(-3.8f, 2f, 5f);
            }
            SetEnterBtn();
        }

        SetComponent(isOld);
    }

    private void SetEnterBtn()
    {
        // Recomputes the player tile as JudgeOldOrNew does. Tile ids above 20000 hide both region
        // buttons; otherwise only the button for the other region shows, so on the old map NewBtn
        // is shown.
        _playerScene = worldmap.CurrentMap;
        if (_allObjectDict.ContainsKey(_playerScene.Id) == false && worldmap.MainCity != null)
        {
            _currentPlayerTile = _allObjectDict[worldmap.MainCity.Id];
        }
        else
        {
            _currentPlayerTile = _allObjectDict[_playerScene.Id];
        }
        if (_currentPlayerTile.mapID > 20000)
        {
            NewBtn.SetActiveRecursively(false);
            OldBtn.SetActiveRecursively(false);
        }
        else
        {
            NewBtn.SetActiveRecursively(_isOldMap);
            OldBtn.SetActiveRecursively(!_isOldMap);
        }
    }

    private void SetComponent(bool isOld)
    {
        // Shows the enter button, airship and main city tile, and refreshes markers for the
        // region. It then asks the module for the running auto battle and for elite info. The bag
        // string is discarded, but the call refreshes the cached counts.
        DisablePVE(true);
        RefreshMapMark(isOld);
        string temp = GetBagInfo();
        AutoBattleQueryRuning();
        QueryEliteInfo();
    }

    //成功点击按钮后，需要清楚掉当前地图的可点信息
    private void UnSelectMapInfo()
    {
        // Clears the selection and the old tile's wait state and hides both tips panels. It then
        // refreshes auto-battle, which leaves the buttons unchanged while nothing is selected.
        _currentSelectedMapTile = null;
        if (_oldSelectedMapTile != null)
            _oldSelectedMapTile.CancelWait();
        _oldSelectedMapTile = _currentSelectedMapTile;
        DisplayTips(false, false);
        RefreshAutoBattleEnable();
    }

    public void JudgeOldOrNew()
    {
        // Both PVP modes use the PVP layout, hide the markers and clear the overlay without
        // calling SwitchMap.
        if (_isPVP)
        {
            InitialPVPMap();
            EnableEliteQuestion(false);
            EnableQuestion(false);
            SwitchShowLoading(false);
            return;
        }

        if (_isPVPImperial)
        {
            InitialPVPMap();
            EnableEliteQuestion(false);
            EnableQuestion(false);
            SwitchShowLoading(false);
            return;
        }

        // A current map with no tile, such as a gang map, falls back to the main city tile.
        _playerScene = worldmap.CurrentMap;
        //以防帮派地图数据不存在而报错
        if (_allObjectDict.ContainsKey(_playerScene.Id) == false && worldmap.MainCity != null)
        {
            _currentPlayerTile = _allObjectDict[worldmap.MainCity.Id];
        }
        else
        {
            _currentPlayerTile = _allObjectDict[_playerScene.Id];
        }

        // Field maps decide by the player's tile id: above 20030 opens the new region, and 20001
        // to 20030 opens the old one. For example, 20031 opens new and 20030 opens old.
        if (_currentPlayerTile.mapID > 20030)
        {
            _isField = true;
            SwitchMap(false);
            return;
        }
        if (_currentPlayerTile.mapID > 20000)
        {
            _isField = true;
            SwitchMap(true);
            return;
        }
        // From the main city or other tiles, the reason decides. A quest map in 20031 to 20059 or
        // 20231 to 20235, or a material map above 20030, opens the new region; every other case,
        // including no quest, opens the old one.
        _isField = false;
        //得到打开大地图提示的原因，是由于任务还是装备升级原因打开地图的
        WorldmapModule.HintReason WorldMapReason = worldmap.Reason;
        Quest objtQuest = QuickQuestController.Instance.CurrentQuest;
        switch (WorldMapReason)
        {
            case WorldmapModule.HintReason.Question:
                if (objtQuest != null)
                {
                    QuestData objtData = objtQuest.QuestDataObject;
                    if ((objtData.QuestMapID > 20030 && objtData.QuestMapID < 20060)
                        || (objtData.QuestMapID > 20230 && objtData.QuestMapID < 20236))
                    {
                        SwitchMap(false);
                    }
                    else
                    {
                        SwitchMap(true);
                    }
                }
                else
                {
                    SwitchMap(true);
                }
                break;
            case WorldmapModule.HintReason.EquipAssemble:
                uint mapTileId = Module<EquipManager>.Instance.CurrentMaterialMapID;
                if (mapTileId > 20030)
                {
                    SwitchMap(false);
                }
                else
                {
                    SwitchMap(true);
                }
                break;
            case WorldmapModule.HintReason.Null:
                EnableQuestion(false);
                SwitchMap(true);
                break;
            default:
                SwitchMap(true);
                break;
        }
    }

    /// <summary>
    /// init pvp map by isold
    /// </summary>
    private void InitialPVPMap()
    {
        // PVP always shows the old region's objects with the new ones hidden, then sets up the PVP
        // tiles.
        int oldLength = OldObjt.Length;
        int newLength = NewObjt.Length;

        for (int i = 0; i < oldLength; i++)
        {
            OldObjt[i].SetActiveRecursively(true);
        }
        for (int i = 0; i < newLength; i++)
        {
            NewObjt[i].SetActiveRecursively(false);
        }

        InitialPVP();
    }
}
