/*
 * Runs a contacts panel with four views: friends, recent contacts, enemies and blacklist. Each
 * view fills playerList from the matching list held by the relationship manager module. Opening
 * the panel subscribes the list and mood handlers to the manager's events, requests online status,
 * queries all records on the first opening only, hides the input box and redraws; closing
 * unsubscribes and clears the selection. Tab callbacks restyle the old and new tab, set
 * currentView and redraw. OnAdd opens relationshipBox and remembers the view, so OnBoxOK later
 * sends the typed name with that view's relation code.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.ChatModule;
using System.Collections.Generic;
using Assets.GameLogic.GameModules.RelationshipModule;
using Assets.Core;
using Assets.GameLogic.GameModules.InviteCodeModule;

public class RelationshipUI : MonoBehaviour {

    public static RelationshipUI Instance;

    public enum ViewType {
        Friends,
        RecentContacts,
        Enemies,
        Blacklist
    }
    /// <summary>
    /// Chooses which manager list RefreshView shows and which title OnAdd uses; the four tab
    /// callbacks set it.
    /// </summary>
    public ViewType currentView;
    /// <summary>
    /// View captured when the add box opened, so OnBoxOK uses that view's relation code even if
    /// currentView changes while the box is up.
    /// </summary>
    private ViewType _boxFunction;

    public GameObject RecentContactsBtn;
    public GameObject EnemiesBtn;
    public GameObject BlackListBtn;

    public RelationshipList playerList;
    public UIInput moodInput;
    public GameObject AddBtn;
    public GameObject FindBtn;
    public UIImageButton KakaoBtn;

    /// <summary>
    /// Currently highlighted tab; RefreshButtons dims it before highlighting the new one, so it
    /// must hold a child named Background with a sliced sprite and a label.
    /// </summary>
    public GameObject SelectedBtn;

    public RelationshipBox relationshipBox;

    public GameObject PleaseButton;

    private RelationshipItem _selectedItem;
    /// <summary>
    /// Lets QueryAllInfos reach the manager once per component lifetime, while online info is still
    /// requested on every opening.
    /// </summary>
    private bool _firstTime = true;
    void Awake() {
        Instance = this;
    }
    void Start() {
    }

    /// <summary>
    /// Clears the highlight of the previous item before highlighting the new one; passing null just
    /// clears the selection, as closing the panel does.
    /// </summary>
    public void SelectItem(RelationshipItem item) {
        if (_selectedItem != null) {
            _selectedItem.HideHL();
        }

        if (item != null) {
            item.HLItem();
        }

        _selectedItem = item;
    }

    void RequestOnlineInfo() {
        Module<RelationshipManager>.Instance.RequestOnlineInfo();
    }
    void QueryAllInfos() {
        if (_firstTime) {
            _firstTime = false;
            Module<RelationshipManager>.Instance.QueryAllInfos();
        }
    }
    public bool Opened() {
        UIBlock ui = base.GetComponent<UIBlock>();
        return ui.Opened;
    }
    public void OnUIToggle(UIBlock ui) {
        if (ui.Opened) {
            KakaoBtn.gameObject.SetActiveRecursively(false);
            // Subscribing on open and unsubscribing on close with the same delegates keeps manager
            // events from updating the list while the panel is hidden.
            Module<RelationshipManager>.Instance.RefreshListEventHandler += playerList.InitialList;
            Module<RelationshipManager>.Instance.RefreshMoodEventHandler += RefreshMood;
            RequestOnlineInfo();
            QueryAllInfos();
            relationshipBox.Show(false);
            RefreshView();
            RefreshMood(Module<RelationshipManager>.Instance.Mood);
        } else {
            Module<RelationshipManager>.Instance.RefreshListEventHandler -= playerList.InitialList;
            Module<RelationshipManager>.Instance.RefreshMoodEventHandler -= RefreshMood;
            SelectItem(null);
        }

        PleaseButton.SetActive(false);
    }
    void RefreshFriends(GameObject go) {
        RefreshButtons(go);
        currentView = ViewType.Friends;

        RefreshView();
    }
    void RefreshRecentContacts(GameObject go) {
        RefreshButtons(go);
        currentView = ViewType.RecentContacts;

        RefreshView();
    }
    void RefreshEnemies(GameObject go) {
        RefreshButtons(go);
        currentView = ViewType.Enemies;

        RefreshView();
    }
    void RefreshBlacklist(GameObject go) {
        RefreshButtons(go);
        currentView = ViewType.Blacklist;

        RefreshView();
    }
    void RefreshButtons(GameObject go) {
        Transform selected = SelectedBtn.transform;
        UISlicedSprite spriteBG = selected.FindChild("Background").GetComponent<UISlicedSprite>();
        spriteBG.spriteName = "autobattle_timenormal";
        UILabel label = selected.GetComponentInChildren<UILabel>();
        // Dimmed label colour for the tab being left, with each 0–255 component divided by 255
        // (218/255 ≈ 0.855); the new tab gets a brighter yellow below.
        label.color = new Color(218f / 255, 192 / 255f, 115 / 255f);

        UISlicedSprite spriteBGNow = go.transform.FindChild("Background").GetComponent<UISlicedSprite>();
        spriteBGNow.spriteName = "autobattle_timehl";
        UILabel labelNow = go.GetComponentInChildren<UILabel>();
        labelNow.color = new Color(215 / 255f, 202 / 255f, 0 / 255f);

        // Stored last so the next call dims this tab.
        SelectedBtn = go;
    }
    /// <summary>
    /// Add shows in every view except recent contacts, and Find only in the friends view; an
    /// unrecognised view falls back to an empty list.
    /// </summary>
    void RefreshView() {
        List<PlayerInfoFriend> list;
        switch (currentView) {
            case ViewType.Friends:
                AddBtn.SetActiveRecursively(true);
                FindBtn.SetActiveRecursively(true);
                list = Module<RelationshipManager>.Instance.Friends;
                break;
            case ViewType.RecentContacts:
                AddBtn.SetActiveRecursively(false);
                FindBtn.SetActiveRecursively(false);
                list = Module<RelationshipManager>.Instance.RecentContacts;
                break;
            case ViewType.Enemies:
                AddBtn.SetActiveRecursively(true);
                FindBtn.SetActiveRecursively(false);
                list = Module<RelationshipManager>.Instance.Enemis;
                break;
            case ViewType.Blacklist:
                AddBtn.SetActiveRecursively(true);
                FindBtn.SetActiveRecursively(false);
                list = Module<RelationshipManager>.Instance.Blacklist;
                break;
            default:
                list = new List<PlayerInfoFriend>();
                break;
        }
        playerList.InitialList(list);
    }
    void RefreshMood(string mood) {
        moodInput.text = mood;
    }
    void OnMoodInput(string inputString) {
        Module<RelationshipManager>.Instance.UpdateMood(inputString);
    }

    void OnAdd() {
        // Recent contacts gets no title and stays null, though its Add button is hidden by
        // RefreshView.
        string title = null;
        switch (currentView) {
            case ViewType.Friends:
                title = Localization.GetString("relationship_add_newfriend");
                break;
            case ViewType.RecentContacts:
                break;
            case ViewType.Enemies:
                title = Localization.GetString("relationship_add_enemy");
                break;
            case ViewType.Blacklist:
                title = Localization.GetString("relationship_add_blacklist");
                break;
        }
        ShowBox(title,"OnBoxOK");

        _boxFunction = currentView;
    }
    void OnFind() {
        MainUI.Instance.ToggleUIBlock("PlayersNearby");
    }
    void ShowBox(string title,string funOK,string funCancel = null) {
        relationshipBox.ShowBox(title, this.gameObject, funOK, funCancel);
    }

    void OnBoxOK(string inputString) {
        // Empty input only shows a notice and returns before Show(false), so the box stays open
        // for another try.
        if (string.IsNullOrEmpty(inputString)) {
            UIMsgCenter.Notify(Localization.GetString("chat_empty"), false);
            return;
        }
        // Friends map to 0, blacklist to 2 and enemies to 4, while recent contacts keeps the
        // initial 10; adding from the enemies view therefore calls SendOp(0, name, 4).
        byte type = 10;
        switch (_boxFunction) {
            case ViewType.Friends:
                type = 0;
                break;
            case ViewType.RecentContacts:
                break;
            case ViewType.Enemies:
                type = 4;
                break;
            case ViewType.Blacklist:
                type = 2;
                break;
        }

        relationshipBox.Show(false);
        Module<RelationshipManager>.Instance.SendOp(0, inputString, type);
    }
    void Update() {

    }

    void KakaoRequest() {
    }
    /// <summary>
    /// Only reads the invite code and writes it to the log; nothing is sent from here.
    /// </summary>
    void FacebookRequest() {
        string InviteCode = Module<InviteCodeModule>.Instance.InviteGiftInfo.InviteCode;

        Debug.Log("Facebook request! - - InviteCode:" + InviteCode);
    }
}
