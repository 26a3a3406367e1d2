/*
 * Runs the character screen in two modes. In master mode it keeps one CharactorPanel per team
 * member under PanelGrid: the master player plus each buddy, ordered by battle-formation priority.
 * While the screen is open it rebuilds those panels whenever the buddy team changes, and the two
 * bottom buttons mean attributes/leave-team and practice. In other-player mode, entered through
 * OpenPlayerWindow, it shows a caller-supplied array of players, turns the same buttons into
 * add-friend and private chat, and destroys those players on close. OnUIToggle handles opening and
 * closing by the block's Opened flag, and OnPageChange keeps buttons, arrows and currentPlayer in
 * step with the centred page.
 */
using System;
using UnityEngine;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic;
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.BattleFormation;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.RelationshipModule;
using Assets.GameLogic.GameModules.TeachingModule;

/// <summary>
/// 显示角色界面
/// </summary>
public class CharactorView : MonoBehaviour
{
    /// <summary>
    /// Pairs a player with its sort priority; RefreshView fills an array of these and sorts it so
    /// the highest priority comes first.
    /// </summary>
    public struct UICharacter
    {
        public Player Player;
        /// <summary>
        /// 200 for the master, the cell order times ten for a buddy placed in the active formation
        /// with a nonzero order, and 0 for anyone else.
        /// </summary>
        public int Priority;
    }

    /// <summary>
    /// 属性面板预制
    /// </summary>
    public GameObject MainInfoPanel;
    /// <summary>
    /// 角色属性面板显示容器
    /// </summary>
    public GameObject PanelGrid;
    /// <summary>
    /// 存在于列表的提示
    /// </summary>
    public GameObject ExistsInList;
    /// <summary>
    /// 属性面板的PageContainer
    /// </summary>
    public ScrollPageController PageController;
    /// <summary>
    /// 离开队伍按钮
    /// </summary>
    public UIDisableButton BtnLeaveTeam;
    /// <summary>
    /// 训练按钮
    /// </summary>
    public UIDisableButton TrainBtn;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButtonMessage CloseBtn;
    /// <summary>
    /// 左箭头
    /// </summary>
    public GameObject LeftArrow;
    /// <summary>
    /// 右箭头
    /// </summary>
    public GameObject RightArrow;
    /// <summary>
    /// Page that RefreshSel centres on; WearEquipCell sets it to its own panel during the assemble
    /// tutorial.
    /// </summary>
    int _currentPanelIndex = 0;
    public int CurrentPanelIndex
    {
        get { return _currentPanelIndex; }
        set { _currentPanelIndex = value; }
    }
    /// <summary>
    /// True between the open branch and the close branch of OnUIToggle.
    /// </summary>
    bool _isShow = false;
    public bool isShow
    {
        get { return _isShow; }
    }
    /// <summary>
    /// True for the player's own team view; false only from OpenPlayerWindow until the next close,
    /// which sets it back.
    /// </summary>
    bool _isMaster = true;
    /// <summary>
    /// Player on the centred panel, reassigned on every page change.
    /// </summary>
    public Player currentPlayer { get; set; }
    public bool IsMasterView { get { return _isMaster; } }

    /// <summary>
    /// Number of panels the grid should hold. RefreshView rebuilds panels only when this differs
    /// from buddy count plus one, and the low-memory close path sets it to 0 to force that rebuild.
    /// </summary>
    int _characterCount = 1;    //默认至少有一个角色（玩家自己）

    //显示他人信息相关
    Player[] _buddies;
    /// <summary>
    /// Panel index saved when the master view closes and centred again when it next opens.
    /// </summary>
    int _index;
    /// <summary>
    /// When not null or empty, the add-friend and chat buttons are hidden and this string is
    /// formatted into the ExistsInList notice instead.
    /// </summary>
    string _inList;
    /// <summary>
    /// UI block that CloseView reopens once; it is cleared after use and on every master-mode open.
    /// </summary>
    string _fromUI;
    /// <summary>
    /// Enabled state of the leave-team button, saved before other-player mode repurposes it and
    /// restored by ResetCharacterView.
    /// </summary>
    bool _isLeaveTeamBtnEnabled;
    /// <summary>
    /// Single live instance, set in Awake and cleared in OnDestroy; WearEquipCell reaches the view
    /// through it.
    /// </summary>
    static public CharactorView Instance;
	void Awake()
	{
		Instance = this;
    }
    void Start()
    {
        if (PageController)
        {
            // Every page change updates buttons, arrows and the current player through
            // OnPageChange.
            PageController.PageChangeEvent += OnPageChange;
        }
        RefreshPractics();
        // Both arrows start hidden until a page change decides which ones apply.
        ShowGameObject(LeftArrow, false);
        ShowGameObject(RightArrow, false);
    }
    /// <summary>
    /// 刷新是否可以进行陪练
    /// </summary>
    void RefreshPractics()
    {
        bool enable = CharacterManager.Instance.EnablePractics;
        TrainBtn.EnableButton(enable);
    }
    void OnDestroy()
    {
        Instance = null;
    }
    /// <summary>
    /// Switches to other-player mode for the given players. The block is hidden before the fields
    /// change and shown again afterwards, so it reopens with this state in place. The players
    /// passed in are destroyed when the view closes.
    /// </summary>
    public void OpenPlayerWindow(Player[] players, string inList, string fromUI)
    {
        ChatView.Instance.CloseUI();
        MainUI.Instance.ShowUIBlock(gameObject.name, false);
        _isMaster = false;
        _buddies = players;
        _inList = inList;
        _fromUI = fromUI;
        MainUI.Instance.ShowUIBlock(gameObject.name, true);
    }
    /// <summary>
    /// Rebuilds the master view. Panel event handlers are removed first and added back at the end,
    /// around the point where panels may be created, destroyed and reinitialised.
    /// </summary>
    public void RefreshView()
    {
        //先取消面板的事件响应
        UnregisterPanelEvent();

        // One panel per buddy plus one for the master; for example, two buddies give 3.
        int newCount = BuddyManager.Instance.BuddyTeam.GetBuddys().Count + 1;
        if (_characterCount != newCount)
        {
            _characterCount = newCount;
            //增加或者减少角色面板
            CharactorPanel prefab = MainInfoPanel.GetComponent(typeof(CharactorPanel)) as CharactorPanel;
            prefab.DestroyAppearance();

            while (PanelGrid.transform.childCount < newCount)
            {
                // Missing panels are cloned from MainInfoPanel and appended to the grid.
                GameObject panel = NGUITools.AddChild(PanelGrid, MainInfoPanel);
            }
            while (newCount < PanelGrid.transform.childCount)
            {
                // Extra panels are removed from the end. DestroyImmediate is needed because a
                // deferred Destroy would leave childCount unchanged, and this loop would never
                // end.
                GameObject panel = PanelGrid.transform.GetChild(PanelGrid.transform.childCount - 1).gameObject;
                GameObject.DestroyImmediate(panel);
            }

            UIGrid grid = PanelGrid.GetComponent(typeof(UIGrid)) as UIGrid;
            grid.Reposition();

            // The page count follows the new panel count so paging stops at the last panel.
            PageController.ResetPageCount(_characterCount);
        }

		#region 战斗中指挥的角色优先排序
		
		//默认排序:master在第一位 
		UICharacter[] characters = new UICharacter[_characterCount];
		// The master always gets 200, so it sorts first unless a buddy's cell order exceeds 20.
		characters[0].Player = CharacterManager.Instance.MasterPlayer();
		characters[0].Priority = 200;
		int index = 0;
		BattleFormation formation = BattleFormationMgr.Instance.ActiveFormation;
		foreach(Player buddy in BuddyManager.Instance.BuddyTeam.GetBuddys())
		{			
			// index starts at 0 and is incremented before use, so buddies fill slots 1 onward.
			index ++;
			characters[index].Player = buddy;
			if(formation != null)
			{
				foreach (BattleFormationCell cell in formation.Cells)
	            {
	                // Order 0 counts as no priority, so a buddy that is absent from the formation
	                // or has order 0 keeps Priority 0.
	                if (cell.Order != 0 && cell.PlayerRoleID == buddy.GetRoleID())
	                {
						characters[index].Priority = (int)cell.Order * 10;
	                    break;
	                }
				}
			}
		}
		// Sorts by descending priority through Compare; for example, priorities 200, 0, 30 become
		// 200, 30, 0. Array.Sort is not stable, so buddies with equal priority may not keep team
		// order.
		Array.Sort<UICharacter>(characters, new Comparison<UICharacter>(Compare));
		index = 0;
		foreach (UICharacter character in characters)
		{
			GameObject go = PanelGrid.transform.GetChild(index).gameObject;
			CharactorPanel panel = go.GetComponent(typeof(CharactorPanel)) as CharactorPanel;
			// Panel i shows the i-th sorted character. The third argument says whether it has a
			// priority, which includes the master because 200 > 0.
			panel.Initialize(index, character.Player, character.Priority > 0, true);
			index ++;
		}
		PageController.ResetPageCount(_characterCount);
		#endregion
        //重新注册面板的事件响应
        TeachingManager teaching = TeachingManager.Instance ;
        // Centres CurrentPanelIndex before the tutorial check, so UpdataTeach inspects that panel.
        RefreshSel();
        if (teaching.Prompt == PromptType._assemble)
        {
            UpdataTeach(teaching);
        }
        RegisterPanelEvent();
    }
    /// <summary>
    /// Counts the centred panel's equip cells whose Flash is false and advances the assemble
    /// tutorial only when every cell is non-flashing. It also writes each cell's Index from its
    /// table position.
    /// </summary>
    private void UpdataTeach(TeachingManager teaching)
    {
        int noFlash = 0;
        CharactorPanel panel = Instance.GetCurrentPanel();
        Player player = panel.Player;
        CellTable table = panel.EquipTable;
        for (int k = 0; k < table.CellCount; ++k)
        {
            WearEquipCell tCell = table.GetCell(k) as WearEquipCell;
            PackObject tObject = player.WearContainer.GetObject(k);
            tCell.Index = k;
            if (!tCell.Flash)
            {
                ++noFlash;
            }
        }
        if (noFlash >= table.CellCount)
        {
            teaching.UpdatePrompt();
        }
    }
	
	/// <summary>
	/// Comparer for descending priority: a higher priority returns -1 and so sorts earlier.
	/// </summary>
	public int Compare(UICharacter player1, UICharacter player2)
	{
		if (player1.Priority > player2.Priority)
		{
			return -1;
		}
		else if (player1.Priority < player2.Priority)
		{
			return 1;
		}
		return 0;
	}
	
    /// <summary>
    /// Refreshes the centred panel's details. In master mode it also re-wires the left button and
    /// shows the arrows that lead to an existing neighbouring page.
    /// </summary>
    public void OnPageChange(int index)
    {
        CharactorPanel panel = GetCurrentPanel();
        //index为当前页面索引
        panel.RefreshDeatilInfo();

        if (_isMaster)
        {
            UIButtonMessage buttonMsg = BtnLeaveTeam.GetComponent<UIButtonMessage>();
            UILabel btnText = BtnLeaveTeam.GetComponentInChildren<UILabel>();
            //主角的角色面板无离开队伍按钮
            if (index == 0)
            {
                // Page 0 is the master, so the button opens the attribute board instead of leaving
                // the team.
                btnText.text = Localization.GetString("value_title");
                buttonMsg.target = gameObject;
                buttonMsg.functionName = "OpenAttributeboard";
                // Only a right arrow is shown, and only when there is a buddy page to move to.
                if (BuddyManager.Instance.BuddyTeam.GetBuddyCount() != 0)
                {
                    ShowGameObject(LeftArrow, false);
                    ShowGameObject(RightArrow, true);
                }
                else
                {
                    ShowGameObject(LeftArrow, false);
                    ShowGameObject(RightArrow, false);
                }
            }
            else
            {
                btnText.text = Localization.GetString("role_leave");
                buttonMsg.target = gameObject;
                buttonMsg.functionName = "OnLeaveTeam";
                BtnLeaveTeam.EnableButton(index != 0);
                // The last page index equals the buddy count because the master occupies page 0;
                // for example, with two buddies, page 2 shows only the left arrow.
                if (index == BuddyManager.Instance.BuddyTeam.GetBuddyCount())
                {
                    ShowGameObject(LeftArrow, true);
                    ShowGameObject(RightArrow, false);
                }
                else
                {
                    ShowGameObject(LeftArrow, true);
                    ShowGameObject(RightArrow, true);
                }
            }
        }
        currentPlayer = GetCurrentPanel().Player;
        GetCurrentPanel().RefreshPracticePanel();
        // A one-key practice in progress is stopped when the shown character changes.
        if (Practice.Instance != null && Practice.Instance.IsOneKey)
        {
            Practice.Instance.PracticeFalse();
        }
    }
    /// <summary>
    /// Does not check for a missing centred object, whereas GetCurrentRole returns null in that
    /// case.
    /// </summary>
    public CharactorPanel GetCurrentPanel()
    {
        GameObject panel = PageController.PageContainer.centeredObject;
        return panel.GetComponent<CharactorPanel>();
    }
    public Player GetCurrentRole()
    {
        GameObject panel = PageController.PageContainer.centeredObject;
        if (panel != null)
        {
            return panel.GetComponent<CharactorPanel>().Player;
        }
        return null;
    }
    /// <summary>
    /// Opening in master mode refreshes everything and subscribes to team changes. Closing undoes
    /// the subscription and saves the page. In other-player mode, closing restores master mode and
    /// destroys the supplied players.
    /// </summary>
    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            _isShow = true;
            if (_isMaster)
            {
                RefreshPractics();
                RefreshView();
                GetCurrentPanel().RefreshEquip();
                // Subscribed only while the master view is open, so buddy-team changes rebuild the
                // panels live; the close branch unsubscribes.
                BuddyManager.Instance.BuddyTeam.BuddyTeamChangeEvent += RefreshView;
                TeachingManager teaching = TeachingManager.Instance;
                if (teaching.Prompt == PromptType._trainning)
                {
                    Transform group = DRAVEVANHelper.GetChildRecursively(this.gameObject, "btn_Train");
                    TeachingManager.Instance.showHorizonPrompt(group.gameObject, 170, showMode._right);
                    teaching.setHorizonText(Localization.GetString("teach_practics_open"));
                    CharactorController.Instance.IsInDialogVirePrompted = true;
                }
                ExistsInList.SetActiveRecursively(false);
                // Returns to the page that was centred when the master view last closed.
                PageController.PageContainer.SetCurrentSel(_index);
                _fromUI = null;
            }
            else
            {
                // Builds panels for the supplied players first, then repurposes the buttons for
                // them.
                RefreshPlayerView();
                ResetPlayerView();
                ShowGameObject(LeftArrow, false);
                ShowGameObject(RightArrow, false);
            }
        }
        else
        {
            _isShow = false;
            if (_isMaster)
            {
                BuddyManager.Instance.BuddyTeam.BuddyTeamChangeEvent -= RefreshView;

                // Setting the count to 0 makes the next RefreshView take its rebuild branch.
                if (DRAVEVANHelper.LowMemDevice) //低端机器关闭的时候销毁面板资源
                {
                    _characterCount = 0;
                    PageController.ResetPageCount(_characterCount);
                }
                UnregisterPanelEvent();
                Transform group = DRAVEVANHelper.GetChildRecursively(this.gameObject, "btn_Close");
                TeachingManager teaching = TeachingManager.Instance;
                if (group != null && teaching.Prompt == PromptType._bag )
                {
                    TeachingManager.Instance.closeHorizonPrompt(group.gameObject);
                    TeachingManager.Instance.UpdatePrompt();
                    CharactorController.Instance.IsInDialogVirePrompted = false;
                }
                // Saves the centred page for the next open.
                _index = GetCurrentPanel().Index;
            }
            else
            {
                // Master mode is restored and the buttons reset before the players handed to
                // OpenPlayerWindow are destroyed.
                _isMaster = true;
                ResetCharacterView();
                UnregisterPanelEvent();
                foreach (Player player in _buddies)
                {
                    GameObject.DestroyImmediate(player.gameObject);
                }
            }

            // Unused assets are unloaded on every close when memory is low or the device is
            // flagged as low-memory.
            if (DRAVEVANHelper.LowMemWaring || DRAVEVANHelper.LowMemDevice)
                DRAVEVANHelper.UnloadUnuseAndGC();
        }
    }
    /// <summary>
    /// Resizes the grid to exactly one panel per supplied player, in array order with no formation
    /// sorting. It initialises each panel as non-priority and centres page 0.
    /// </summary>
    void RefreshPlayerView()
    {
        UnregisterPanelEvent();
        //增加或者减少角色面板
        int newCount = _buddies.Length;
        _characterCount = newCount;
        CharactorPanel prefab = MainInfoPanel.GetComponent(typeof(CharactorPanel)) as CharactorPanel;
        prefab.DestroyAppearance();

        while (PanelGrid.transform.childCount < newCount)
        {
            GameObject panel = NGUITools.AddChild(PanelGrid, MainInfoPanel);
        }
        while (newCount < PanelGrid.transform.childCount)
        {
            GameObject panel = PanelGrid.transform.GetChild(PanelGrid.transform.childCount - 1).gameObject;
            GameObject.DestroyImmediate(panel);
        }

        UIGrid grid = PanelGrid.GetComponent(typeof(UIGrid)) as UIGrid;
        grid.Reposition();

        PageController.ResetPageCount(_characterCount);

        int i = 0;
        CharactorPanel panelDisplay;
        foreach (Player player in _buddies)
        {
            GameObject go = PanelGrid.transform.GetChild(i).gameObject;
            panelDisplay = go.GetComponent(typeof(CharactorPanel)) as CharactorPanel;
            panelDisplay.Initialize(i, player, false, _isMaster);
            i++;
        }
        //初始化索引置为0
        PageController.PageContainer.SetCurrentSel(0);

        UnSelectCells();
        GetCurrentPanel().OnPropertyDetail();
        //重新注册面板的事件响应
        RegisterPanelEvent();
    }
    /// <summary>
    /// Points the two buttons at AddFriend and OpenPrivateChat. It saves the leave-team button's
    /// enabled state, then shows either the buttons or the ExistsInList notice depending on
    /// _inList.
    /// </summary>
    void ResetPlayerView()
    {
        UIButtonMessage buttonAddFriend = BtnLeaveTeam.GetComponent<UIButtonMessage>();
        UIButtonMessage buttonPrivateChat = TrainBtn.GetComponent<UIButtonMessage>();

        buttonAddFriend.target = gameObject;
        buttonAddFriend.functionName = "AddFriend";
        buttonPrivateChat.target = gameObject;
        buttonPrivateChat.functionName = "OpenPrivateChat";

        _isLeaveTeamBtnEnabled = BtnLeaveTeam.Enabled;
        if (String.IsNullOrEmpty(_inList))
        {
            BtnLeaveTeam.gameObject.SetActiveRecursively(true);
            TrainBtn.gameObject.SetActiveRecursively(true);
            ExistsInList.SetActiveRecursively(false);

            UILabel addFriendText = BtnLeaveTeam.GetComponentInChildren<UILabel>();
            UILabel privateChatText = TrainBtn.GetComponentInChildren<UILabel>();
            addFriendText.text = Localization.GetString("relationship_add_friend");
            privateChatText.text = Localization.GetString("chat_private");
            BtnLeaveTeam.EnableButton(true);
            TrainBtn.EnableButton(true);
        }
        else
        {
            BtnLeaveTeam.gameObject.SetActiveRecursively(false);
            TrainBtn.gameObject.SetActiveRecursively(false);
            ExistsInList.SetActiveRecursively(true);
            string showInfo = string.Format(Localization.GetString("relationship_exists"), _inList);
            UILabel notification = ExistsInList.GetComponentInChildren<UILabel>();
            notification.text = showInfo;
        }
    }
    /// <summary>
    /// Hides this block. In battle it brings back the fight UI, and it reopens the block named by
    /// _fromUI once.
    /// </summary>
    void CloseView()
    {
        MainUI.Instance.ShowUIBlock(gameObject.name, false);
        if (StateManager.Instance.CurrentStateName == "BattleState")
        {
            MainUI.Instance.ShowUIBlock("FightUI", true);
            FightView.Instance.RefreshBattleInfo();
        }
        if (!String.IsNullOrEmpty(_fromUI))
        {
            MainUI.Instance.ShowUIBlock(_fromUI, true);
            _fromUI = null;
        }
    }
    /// <summary>
    /// 将所有角色的格子置于非选择状态
    /// </summary>
    void UnSelectCells()
    {
        // Clears the global selection only when it belongs to an equip cell of one of these
        // panels.
        foreach (Transform panel in PanelGrid.transform)
        {
            CellTable table = panel.GetComponent<CharactorPanel>().EquipTable;
            if (table != null)
            {
                for (int i = 0; i < table.CellCount; i++)
                {
                    WearEquipCell cell = table.GetCell(i) as WearEquipCell;
                    if (cell == IconCell.SelectedCell)
                    {
                        cell.Select(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Undoes ResetPlayerView by restoring button visibility, labels, the leave-team and practice
    /// handlers, and the saved enabled state.
    /// </summary>
    void ResetCharacterView()
    {

        UnSelectCells();

        BtnLeaveTeam.gameObject.SetActiveRecursively(true);
        TrainBtn.gameObject.SetActiveRecursively(true);
        ExistsInList.SetActiveRecursively(false);

        UILabel leaveText = BtnLeaveTeam.GetComponentInChildren<UILabel>();
        UILabel trainText = TrainBtn.GetComponentInChildren<UILabel>();
        leaveText.text = Localization.GetString("role_leave");
        trainText.text = Localization.GetString("role_train");

        BtnLeaveTeam.EnableButton(_isLeaveTeamBtnEnabled);

        UIButtonMessage buttonLeaveTeam = BtnLeaveTeam.GetComponent<UIButtonMessage>();
        UIButtonMessage buttonTrain = TrainBtn.GetComponent<UIButtonMessage>();
        buttonLeaveTeam.target = gameObject;
        buttonLeaveTeam.functionName = "OnLeaveTeam";
        // The practice button messages the panel prefab object rather than this view.
        buttonTrain.target = MainInfoPanel;
        buttonTrain.functionName = "OpenPracticeUI";
    }
    /// <summary>
    /// Each panel under the grid registers its handlers, including inactive ones found by
    /// GetComponentsInChildren.
    /// </summary>
    void RegisterPanelEvent()
    {
        foreach (CharactorPanel panel in PanelGrid.transform.GetComponentsInChildren<CharactorPanel>())
        {
            panel.RegisterEventHandler();
        }
    }
    void UnregisterPanelEvent()
    {
        foreach (CharactorPanel panel in PanelGrid.transform.GetComponentsInChildren<CharactorPanel>())
        {
            panel.UnRegisterEventHandler();
        }
    }
    /// <summary>
    /// Asks for confirmation; the answer goes to OnSwitchAcc, which makes the centred panel leave
    /// the team unless NO was chosen.
    /// </summary>
    public void OnLeaveTeam()
    {
        UIMsgCenter.Instance.MessageBox.BoxHideType = UIMsgBox.HideType.Manual;
        UIMsgBox.ButtonType type = UIMsgBox.ButtonType.YESNO;
        UIMsgCenter.Instance.MessageBox.Show(Localization.GetString("barrack_leaveornot"), type, OnSwitchAcc, null, Localization.GetString("yes"), Localization.GetString("no"), string.Empty);
    }
    void OnSwitchAcc(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ResultID.NO)
        {
            return;
        }
        GetCurrentPanel().LeaveTeam();
    }
    /// <summary>
    /// 是否显示物体
    /// </summary>
    /// <param name="go">需要控制的物体</param>
    /// <param name="show">显示/隐藏</param>
    void ShowGameObject(GameObject go, bool show)
    {
        // Hides by disabling the widgets instead of deactivating the object, so the object and its
        // children stay active.
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].enabled = show;
        }
    }
    public void OpenAttributeboard()
    {
        MainUI.Instance.ToggleUIBlock("CharactorValueUI");
    }
    /// <summary>
    /// Reads the UIBlock on the same object; OnUIToggle also tracks this in _isShow.
    /// </summary>
    public bool Opened()
    {
        UIBlock equipUi = this.GetComponent<UIBlock>();
        return equipUi.Opened;
    }
    public void closePrompt()
    {
        TeachingManager teaching = TeachingManager.Instance;
        Transform group = DRAVEVANHelper.GetChildRecursively(this.gameObject, "btn_Close");
        // Points the tutorial at the close button whenever any tutorial prompt is active.
        if (group != null && teaching.Prompt != PromptType._null)
        {
            TeachingManager.Instance.showHorizonPrompt(group.gameObject, 120, showMode._right);
            teaching.setHorizonText(Localization.GetString("teach_close"));
        }
    }
    void AddFriend()
    {
        // Always targets the first supplied player, whatever page is centred.
        string displayName = _buddies[0].Name;
        RelationshipManager.Instance.SendOp(0, displayName, 0);
    }
    void OpenPrivateChat()
    {
        string displayName = _buddies[0].Name;
        ChatView.Instance.OpenChatView(displayName);
    }
    public int GetCurrentIndex()
    {
        CharactorPanel panel = GetCurrentPanel();
        return panel.Index;
    }
    private void RefreshSel()
    {
        UIGrid grid = PanelGrid.GetComponent(typeof(UIGrid)) as UIGrid;
        UICenterOnChild center = grid.GetComponent<UICenterOnChild>();
        // Centres the grid on _currentPanelIndex through the grid's UICenterOnChild.
        center.SetCurrentSel(_currentPanelIndex);

    }
}
