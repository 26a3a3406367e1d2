// Stand-in for the Unity player: builds the start scene, runs frames and carries out the typed commands
// (frames, open, click, input, send, tree) that stand for a person's touches and the phone's callbacks,
// and set (an inspector value of the unwritten scene or prefab: set PATH COMPONENT FIELD VALUE; for an array, VALUE objects; for an object, its PATH).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Core;
using UnityEngine;

public static class Player
{
    static Player()
    {
        Engine.Scenes["BootScene"] = () =>
        {
            var boot = new GameObject("BootScene");
            boot.SetActive(false);
            boot.AddComponent<ResourceMgr>();
            boot.AddComponent<AudioManager>();
            boot.AddComponent<UIRoot>();
            boot.AddComponent<BootScript>();
            boot.SetActive(true);
            UnityEngine.Object.DontDestroyOnLoad(boot);
            // the message receivers that the phone's native sides address by name, kept across scenes: the chosen channel's (the class named
            // after its SDK class, 91's NdMessageReceiver; the Android side's UnityMessageHandler for the others) and the Facebook share's
            string sdk = Assets.Core.PAL.PlatformAbstractLayer.Instance.SDK.GetType().Name;
            Type receiver = new[] { sdk, sdk.Replace("SDK", ""), sdk.Replace("91SDK", "") }.Select(n => FindType(n + "MessageReceiver")).FirstOrDefault(t => t != null);
            foreach (Type t in new[] { receiver ?? typeof(ForAndroid.UnityMessageHandler), typeof(VietnamLANVANIAMessageReceiver) })
            {
                UnityEngine.Object.DontDestroyOnLoad(new GameObject(t.Name).AddComponent(t));
            }
        };
        Engine.Scenes["FirstScene"] = () => new GameObject("FirstScene").AddComponent<FirstScene>();
        // the opening cutscene: the battle waits while its CGController is there; its uScript graph plays it and destroys the scene at its end
        Engine.Scenes["CG"] = () => Holding(Screen(Holding(SceneRoot("CG"), typeof(CGController)).gameObject, "_uScript"), typeof(cg));
        Engine.Scenes["LoginUI"] = () =>
        {
            LoginUI login = (LoginUI)Holding(SceneRoot("LoginUI"), typeof(LoginUI));
            GameObject account = login.AccountLogin.gameObject;
            Button(account, "FacebookBtn", account, "OnFacebookLogin");
            // the lists' close buttons
            foreach (GameObject list in new[] { login.AccountList.gameObject, login.ServerList.gameObject })
            {
                Button(list, "CloseBtn", list, "OnClose");
            }
        };
        Engine.Scenes["CreateRoleUI"] = () =>
        {
            GameObject root = SceneRoot("CreateRoleUI");
            ((CreateRoleUI)Holding(root, typeof(CreateRoleUI))).RoleItems = new[]
            {
                RoleItem(root, "Warrior", 1, 4, "left"), RoleItem(root, "Gunman", 2, 5, "middle"), RoleItem(root, "Magician", 3, 6, "right")
            };
        };
        Engine.Scenes["MainUI"] = () =>
        {
            GameObject root = SceneRoot("MainUI");
            Holding(root, typeof(GUIRoot));
            Holding(root, typeof(MainUI));
            HeroScreens(root);
            foreach (Type t in new[] { typeof(TyroUI), typeof(QuickQuestController), typeof(IAP), typeof(BossAdvise), typeof(UIStreakControl), typeof(PVPLordBossUIView), typeof(Teaching), typeof(VirtualPad) })
            {
                Holding(Screen(root, t.Name), t);
            }
            // the teaching layer, hidden until a prompt shows it
            Teaching.Instance._uiObject.SetActive(false);
            // the opera screen (OperaManager.OperaName), closed, with the stage its drama's background goes on
            GameObject opera = Screen(root, "BlackUI");
            opera.SetActive(false);
            Holding(opera, typeof(UIBlock));
            Holding(opera, typeof(BlackUI));
            opera.transform.Find("Stage/Plane").GetComponent<MeshRenderer>();
            // the world map, closed: a tile for each map (tile 0, the army group's, and the dungeon maps 20001 …)
            GameObject worldMap = Screen(root, "WorldMap");
            worldMap.SetActive(false);
            Holding(worldMap, typeof(UIBlock));
            WorldMapView view = (WorldMapView)Holding(worldMap, typeof(WorldMapView));
            view.OldObjt = new GameObject[0];
            view.NewObjt = new GameObject[0];
            Holding(view.AutoDoAll, typeof(AutoBattle));
            for (int i = 0; i < view.MapTiles.Length; i++)
            {
                view.MapTiles[i] = (WorldMapTile)Holding(Screen(worldMap, "MapTiles" + i), typeof(WorldMapTile));
                view.MapTiles[i].mapID = i == 0 ? 0 : 20000 + i;
            }
            // the elite copies' entrance, named as the code finds it; the buttons (the auto battle's close too); the auto battle's round boxes Result1..3 (1, 6, 12 rounds)
            view.blackHole.name = "blackhole";
            Button(worldMap, "EnterBtn", worldMap, "OnEnterMap");
            Button(worldMap, "MsgBtnClose", worldMap, "CloseWorldMap");
            Button(worldMap, "AutoDoAllUpBtn", worldMap, "OnAutoDoAll");
            // the sweep buttons, hidden until a sweepable tile is chosen
            view.AutoDoAllUpBtn.SetActive(false);
            view.AutoDoAllDownBtn.SetActive(false);
            Button(view.AutoDoAll, "CloseBtn", worldMap, "CloseAutoBattle");
            for (int i = 1; i <= 3; i++)
            {
                Button(view.checkBoxControl.gameObject, "Result" + i, view.checkBoxControl.gameObject, "OnSelect");
            }
            // the settings screen, closed once its view has asked the server for the role's settings (what the city's screens read);
            // its checkboxes tell the view when a click flips them
            GameObject setting = Screen(root, "Setting");
            Holding(setting, typeof(UIBlock));
            GameSettingView settings = (GameSettingView)Holding(setting, typeof(GameSettingView));
            foreach (var (box, function) in new[] { (settings.Music, "OnMusic"), (settings.SoundEffect, "OnSoundEffect"), (settings.ConsumeHint, "OnConsumeHint"), (settings.PushSet, "onPushSet") })
            {
                box.eventReceiver = setting;
                box.functionName = function;
            }
            foreach (var (button, function) in new[] { (settings.BtnCode, "OnGiftCode"), (settings.BtnInviteCode, "OnInviteCode"), (settings.BtnLogout, "OnLogOut"), (settings.BtnFeedBack, "FeedBack") })
            {
                Button(setting, button.name, setting, function);
            }
            setting.SetActive(false);
            GameObject elite = Screen(root, "EliteDungeonUI");
            elite.SetActive(false);
            Holding(elite, typeof(UIBlock));
            Holding(elite, typeof(EliteDungeonView));
            Button(elite, "ResetBtn", elite, "OnReset");
            Button(elite, "SweepBtn", elite, "OnSweep");
            Button(elite, "BattleBtn", elite, "OnBattle");
            Button(elite, "NextChapterBtn", elite, "OnNextChapter");
            Button(elite, "PreChapterBtn", elite, "OnPreChapter");
            CityScreens(root);
        };
        // a dungeon map's scene (CheckerMap0001 …): the link nodes the checker stands on, here a row of four (0 … 3) a step apart, each linked to its neighbours
        for (int i = 1; i < 1000; i++)
        {
            string map = "CheckerMap" + i.ToString("D4");
            Engine.Scenes[map] = () =>
            {
                Transform nodes = new GameObject(map) { isPlaceholder = true }.transform.Find("Link/Node");
                LinkNode last = null;
                for (int n = 0; n < 4; n++)
                {
                    // at the deepest placeholder depth its links stay as set here, with no placeholder nodes
                    LinkNode node = new GameObject(n.ToString()) { placeholderDepth = Engine.MaxPlaceholderDepth }.AddComponent<LinkNode>();
                    node.transform.parent = nodes;
                    node.transform.position = new Vector3(n, 0, 0);
                    node.left = last;
                    if (last != null) last.right = node;
                    last = node;
                }
            };
        }
    }

    /// <summary>The root of a scene: the one already there (what was opened under it before it loaded) or a new one.</summary>
    static GameObject SceneRoot(string name)
    {
        GameObject root = Find(name);
        return root != null && !Engine.Doomed(root) ? root : new GameObject(name) { isPlaceholder = true };
    }

    /// <summary>The component of that type that the object holds, added if it holds none (an object of the scene opened before it loaded).</summary>
    static Component Holding(GameObject g, Type type)
    {
        return g.GetComponents<Component>().FirstOrDefault(c => c.GetType() == type) ?? g.AddComponent(type);
    }

    /// <summary>An object of a scene or prefab that holds a written component: its inspector fields are filled from it down.</summary>
    static GameObject Screen(GameObject parent, string name)
    {
        Transform t = parent.transform.Find(name);
        GameObject g = t != null ? t.gameObject : new GameObject(name) { isPlaceholder = true };
        g.transform.parent = parent.transform;
        g.placeholderDepth = 0;
        return g;
    }

    /// <summary>The city's army-group, friends and rewards screens, closed and wired as the inspector would, its blank blocks, the city
    /// objects whose Instance the code reads, and under ButtonController/Buttons (folded by ButtonController/FoldBtn) a button for each screen the city opens (the daily goals'
    /// and the activity board's are DailyGoalBtn and ActivityBoardBtn).</summary>
    static void CityScreens(GameObject root)
    {
        foreach (string name in new[] { "MallUI", "RegPhone", "RechargeActivityUI", "CharactorValueUI", "LogInRewardUI", "PlayersNearby", "RecommendBossUI", "BiddingUI" })
        {
            Block(root, name);
        }
        foreach (Type t in new[] { typeof(UIRelationshipTip), typeof(ChatView), typeof(SystemMessageView), typeof(NewRewardBtn), typeof(DailyGoalBtn), typeof(ActivityBoardBtn), typeof(MoneyInfo) })
        {
            Holding(Screen(root, t.Name), t);
        }
        // the choices about a player, closed until a row offers them; the chat (its input, send and close), closed until a private chat opens it
        UIRelationshipTip.Instance.gameObject.SetActive(false);
        Button(ChatView.Instance.gameObject, "SendBtn", ChatView.Instance.gameObject, "OnSend");
        Button(ChatView.Instance.gameObject, "CloseBtn", ChatView.Instance.gameObject, "CloseUI");
        ChatView.Instance.CloseUI();
        // the stamina box, closed until opened
        ((MasterInfoView)Holding(Screen(root, "MasterInfo"), typeof(MasterInfoView))).BuySPBox.gameObject.SetActive(false);
        GameObject arena = Screen(root, "ArenaBtn");
        Holding(arena, typeof(ArenaCD));
        Holding(arena, typeof(ArenaController));
        Block(root, "ArmyGroupUI", typeof(ArmyGroupUIView));
        Block(root, "ApplyFor", typeof(ApplyForView));
        Block(root, "AGInviteUI", typeof(AGInviteUIView));
        Block(root, "ArmyGroupBag", typeof(ArmyGroupBagView));
        Holding(Screen(Block(root, "ArmyGroupManor", typeof(AGManorUIView)), "Manors"), typeof(AGManorList));
        Holding(Block(root, "Contribution", typeof(ContributionUIView)).GetComponent<ContributionUIView>().Box, typeof(ContributionBox));
        Block(root, "TransitionAGImperialUI", typeof(TransitionAGImperialView));
        AGInfoView info = Block(root, "ArmyGroupInfo", typeof(AGInfoView)).GetComponent<AGInfoView>();
        ((UIInput)Holding(info.NameBox.gameObject, typeof(UIInput))).label = info.NameLabel;
        ((UIInput)Holding(info.NoticeBox.gameObject, typeof(UIInput))).label = info.NoticeLabel;
        for (int i = 1; i <= info.colors.Length; i++)
        {
            info.colors[i - 1] = (ColorSelect)Holding(Screen(info.ColorSelect, "Color" + i), typeof(ColorSelect));
            ((SignSelect)Holding(Screen(info.SignSelect, "Sign" + i), typeof(SignSelect))).Index = i;
        }
        // the friends screen's list buttons (the friends' is the one selected at first), its add and find buttons
        GameObject relationship = Block(root, "Relationship", typeof(RelationshipUI));
        Button(relationship, relationship.GetComponent<RelationshipUI>().SelectedBtn.name = "FriendsBtn", relationship, "RefreshFriends");
        foreach (var (button, function) in new[] { ("RecentContactsBtn", "RefreshRecentContacts"), ("EnemiesBtn", "RefreshEnemies"), ("BlackListBtn", "RefreshBlacklist"), ("AddBtn", "OnAdd"), ("FindBtn", "OnFind") })
        {
            Button(relationship, button, relationship, function);
        }
        Block(root, "FeedBack", typeof(FeedBack));
        Block(root, "GiftCode", typeof(GiftCode));
        Block(root, "InviteCode", typeof(InviteCodeView));
        // the sign-in screen's welfare box, closed until a welfare is chosen; the activity board's take button, off until a detail comes
        Block(root, "SignIn", typeof(SignInView)).GetComponent<SignInView>().Box.gameObject.SetActive(false);
        Block(root, "DailyGoalUI", typeof(DailyGoalView));
        Block(root, "TransitionActivityBoardUI", typeof(ActivityBoardView)).GetComponent<ActivityBoardView>().BtnGet.EnableButton(false);
        Block(root, "SnatchingUI", typeof(SnatchingUI));
        GameObject lottery = Block(root, "LotteryUI_Main", typeof(LotteryUI_Main));
        foreach (string place in new[] { "Hero", "Dragon", "God" })
        {
            Button(lottery, "BtnPlace_" + place, lottery, "goToPlace" + place);
        }
        // the draw screen: its buttons, and the wheel that tells the screen when it starts, recentres and stops
        GameObject draw = Block(root, "LotteryUI_Content", typeof(LotteryUI_Content));
        foreach (var (button, function) in new[] { ("BtnOne", "OnOneTime"), ("BtnBack", "OnBack"), ("BtnClose", "OnClose") })
        {
            Button(draw, button, draw, function);
        }
        IPCycler wheel = draw.GetComponent<LotteryUI_Content>().targetCycler;
        wheel.notifyTarget = draw;
        (wheel.onCyclerSelectionStarted, wheel.onCenterOnChildStarted, wheel.onCyclerStopped) = ("LotterySelectionListener", "LotteryCenterListener", "LotteryStopedListener");
        // the new reward's take button, which its view disables during the cool-down
        NewRewardUI newReward = Block(root, "NewRewardUI", typeof(NewRewardUI)).GetComponent<NewRewardUI>();
        newReward.Disable = (UIDisableButton)Holding(newReward.Button.gameObject, typeof(UIDisableButton));
        Button(newReward.Button.gameObject, null, newReward.gameObject, "OnGetClick");
        GameObject table = newReward.Table.gameObject;
        for (int i = 0; i < Assets.GameLogic.GameModules.NewRewardModule.NewRewardManager.BagCapacity; i++)
        {
            Holding(Screen(table, "Cell" + i), typeof(SimpleItemCell));
        }
        GameObject buttons = root.GetComponent<MainUI>().ButtonController.Buttons;
        // the fold button beside the bar
        Button(buttons.transform.parent.gameObject, "FoldBtn", buttons.transform.parent.gameObject, "OnFold");
        foreach (string name in new[] { "ArmyGroupUI", "ArmyGroupInfo", "ApplyFor", "AGInviteUI", "ArmyGroupBag", "ArmyGroupManor", "Contribution", "TransitionAGImperialUI",
            "Relationship", "FeedBack", "InviteCode", "SignIn", "NewRewardUI", "SnatchingUI", "LotteryUI_Main",
            "LotteryUI_Content", "CharactorUI", "BuddyTeamUI", "EquipAssemble", "FightUI", "FormationUI", "InlayUI", "ItemBagUI", "MiracleUI", "PetUpgradeUI", "WingUpgradeUI",
            "TacticsUI", "TattooBagUI", "Recharge", "VIPShow", "CrystalShop", "WorldMap", "EliteDungeonUI", "Setting" })
        {
            Button(buttons, name, root, "ToggleUIBlock");
        }
    }

    /// <summary>A screen of the main scene, closed: a UIBlock named as the code opens it, holding its view (none: a blank block, missing art).</summary>
    static GameObject Block(GameObject root, string name, Type view = null)
    {
        GameObject block = Screen(root, name);
        block.SetActive(false);
        Holding(block, typeof(UIBlock));
        if (view != null) Holding(block, view);
        return block;
    }

    /// <summary>A button of a screen (PATH under it, null: the screen itself) that the scene wires to call FUNCTION on TARGET when clicked (NGUI's UIButtonMessage).</summary>
    static UIButtonMessage Button(GameObject screen, string path, GameObject target, string function)
    {
        UIButtonMessage button = (UIButtonMessage)Holding(path == null ? screen : screen.transform.Find(path).gameObject, typeof(UIButtonMessage));
        button.target = target;
        button.functionName = function;
        return button;
    }

    /// <summary>A class of role creation: its male and female role ids, their models in the login scene, the camera's move to it.</summary>
    static CreateRoleItem RoleItem(GameObject root, string name, int male, int female, string camera)
    {
        CreateRoleItem item = (CreateRoleItem)Holding(Screen(root, name), typeof(CreateRoleItem));
        item.MaleRoleID = male;
        item.FemaleRoleID = female;
        item.MaleAppearence = "login/" + name + "Male";
        item.FemaleAppearence = "login/" + name + "Female";
        item.CameraAnimName = "denglu-camera-" + camera;
        item.Description = "ocupation_" + name.ToLowerInvariant();
        Button(item.gameObject, "MaleBG", item.gameObject, "OnMaleClick");
        Button(item.gameObject, "FemaleBG", item.gameObject, "OnFemaleClick");
        return item;
    }

    /// <summary>The main scene's hero, miracle, VIP and shop screens, closed and wired as the inspector would, and the city buttons that the teaching points at.</summary>
    static void HeroScreens(GameObject root)
    {
        // each screen is held open until its views have started (its UIBlock closes it at the first frame): their opening uses what Start prepared
        Func<string, Type, GameObject> ready = (name, view) => { GameObject block = Block(root, name, view); block.SetActive(true); return block; };
        // the character screen: the master's panel in the page grid that the page controller centres, the arrows turning the pages
        CharactorView hero = ready("CharactorUI", typeof(CharactorView)).GetComponent<CharactorView>();
        Holding(Screen(hero.PanelGrid, "Panel0"), typeof(CharactorPanel));
        hero.PageController.PageContainer = hero.PanelGrid.GetComponent<UICenterOnChild>();
        Button(hero.gameObject, "LeftArrow", hero.PageController.gameObject, "PreviousPage");
        Button(hero.gameObject, "RightArrow", hero.PageController.gameObject, "NextPage");
        Button(hero.gameObject, hero.CloseBtn.name = "btn_Close", hero.gameObject, "CloseView");
        ready("BuddyTeamUI", typeof(BuddyTeamView));
        ready("FormationUI", typeof(FormationView));
        ready("FightUI", typeof(FightView));
        ready("ItemBagUI", typeof(ItemBagView));
        ready("EquipAssemble", typeof(EquipAssemble));
        ready("TacticsUI", typeof(TacticsView));
        ready("InlayUI", typeof(InlayUI));
        ready("TattooBagUI", typeof(TattooBagView));
        // the city's bag, barrack and character buttons, which the teaching points at: a click is the city button's of that screen
        foreach (var (t, screen) in new[] { (typeof(BagController), "ItemBagUI"), (typeof(BarrackController), "BuddyTeamUI"), (typeof(CharactorController), "CharactorUI") })
        {
            GameObject button = Screen(root, "btn_" + t.Name.Replace("Controller", ""));
            Holding(button, t);
            Button(button, null, root.GetComponent<MainUI>().ButtonController.Buttons.transform.Find(screen).gameObject, "OnClick");
        }
        // the miracle screen: its stars, its tabs; the upgrade screens, the pet's with its seven attributes now and next
        MiracleView miracle = ready("MiracleUI", typeof(MiracleView)).GetComponent<MiracleView>();
        miracle.stars = (Transform[])Placeholders(miracle.gameObject, "stars", typeof(Transform), 3);
        Button(miracle.PageTabs, "Miraclepet", miracle.gameObject, "OnPetPage");
        Button(miracle.PageTabs, "Miraclewing", miracle.gameObject, "Onwing");
        foreach (var (button, function) in new[] { (miracle.normalStrengthen, "OnNormalStrengthen"), (miracle.AdvStrengthen, "OnAdvStrengthen"), (miracle.upgradeButton, "OnUpgrade"), (miracle.petrenamebtn, "OnReNamebtn") })
        {
            Button(button, null, miracle.gameObject, function);
        }
        ready("WingUpgradeUI", typeof(WingUpgradeView));
        PetUpgradeView pet = ready("PetUpgradeUI", typeof(PetUpgradeView)).GetComponent<PetUpgradeView>();
        pet.nowdesc = (UILabel[])Placeholders(pet.gameObject, "nowdesc", typeof(UILabel), 7);
        pet.nextdesc = (UILabel[])Placeholders(pet.gameObject, "nextdesc", typeof(UILabel), 7);
        // VIP (its pages centred by the page controller, the arrows), recharge (its activity button), the crystal shop
        VIPShowView vip = ready("VIPShow", typeof(VIPShowView)).GetComponent<VIPShowView>();
        vip.PageController.PageContainer = vip.PanelGrid.GetComponent<UICenterOnChild>();
        Button(vip.gameObject, "LeftBtn", vip.gameObject, "OnLeft");
        Button(vip.gameObject, "RightBtn", vip.gameObject, "OnRight");
        GameObject recharge = ready("Recharge", typeof(RechargeView));
        Button(recharge, "ActivityBtn", recharge, "OpenActivity");
        ready("CrystalShop", typeof(CrystalShopView));
    }

    /// <summary>Starts the player on a start scene, as a new process would.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        Application.LoadLevel(scene);
    }

    public static void Quit()
    {
        Engine.Quit();
    }

    /// <summary>Finds an object by its path from a root, active or not; NAME#N names the Nth (from 0) of the siblings called NAME.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        foreach (GameObject root in Engine.RootObjects)
        {
            if (root.name != parts[0]) continue;
            Transform t = root.transform;
            foreach (string part in parts.Skip(1))
            {
                int hash = part.LastIndexOf('#');
                t = t == null ? null : hash < 0 ? t.Find(part)
                    : t.Cast<Transform>().Where(c => c.name == part.Substring(0, hash)).ElementAtOrDefault(int.Parse(part.Substring(hash + 1)));
            }
            if (t != null) return t.gameObject;
        }
        return null;
    }

    static Type FindType(string name)
    {
        return AppDomain.CurrentDomain.GetAssemblies().Prepend(typeof(BootScript).Assembly).Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
    }

    static GameObject Need(string path)
    {
        GameObject g = Find(path);
        if (g == null) Console.WriteLine("no object " + path);
        return g;
    }

    /// <summary>Whether the object found is shown (active with its parents), as what a touch or a button's message reaches must be.</summary>
    static bool Shown(GameObject g, string path)
    {
        if (g != null && !g.activeInHierarchy) Console.WriteLine("not shown " + path);
        return g != null && g.activeInHierarchy;
    }

    /// <summary>Carries out one typed command; returns false once the game has quit.</summary>
    public static bool Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return !Engine.QuitRequested;
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string[] args = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        GameObject target;
        switch (words[0])
        {
            case "frames":
                int n = rest.Length > 0 ? int.Parse(rest) : 1;
                for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
                break;
            case "open":
                Type type = FindType(args[0]);
                if (type == null) { Console.WriteLine("no type " + args[0]); break; }
                string path = args.Length > 1 ? args[1] : type.Name;
                string[] parts = path.Trim('/').Split('/');
                Transform parent = null;
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    GameObject p = Find(string.Join("/", parts.Take(i + 1)));
                    if (p == null) { p = new GameObject(parts[i]); p.transform.parent = parent; }
                    parent = p.transform;
                }
                GameObject go = Find(path);
                if (go == null) { go = new GameObject(parts[parts.Length - 1]); go.transform.parent = parent; }
                go.placeholderDepth = 0;
                Holding(go, type);
                break;
            case "click":
                // as NGUI, a touch reaches only what is shown
                if (Shown(target = Need(rest), rest)) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "input":
                if (Shown(target = Need(args[0]), args[0]))
                {
                    UIInput input = target.GetComponent<UIInput>();
                    input.value = args.Length > 1 ? rest.Substring(args[0].Length).Trim() : "";
                }
                break;
            case "send":
                if (Shown(target = Need(args[0]), args[0]))
                    target.SendMessage(args[1], args.Length > 2 ? args[2] : null, SendMessageOptions.DontRequireReceiver);
                break;
            case "set":
                string[] sv = rest.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if ((target = Need(sv[0])) != null)
                {
                    Component comp = target.GetComponent(FindType(sv[1]));
                    FieldInfo field = comp.GetType().GetField(sv[2]);
                    string text = sv.Length > 3 ? sv[3] : "";
                    if (field.FieldType.IsArray) field.SetValue(comp, Placeholders(target, sv[2], field.FieldType.GetElementType(), int.Parse(text)));
                    else if (field.FieldType == typeof(GameObject)) field.SetValue(comp, Need(text));
                    else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(comp, Need(text).GetComponent(field.FieldType));
                    else field.SetValue(comp, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, text) : Convert.ChangeType(text, field.FieldType));
                }
                break;
            case "tree":
                if (rest.Length > 0) { if ((target = Need(rest)) != null) Print(target, 0); }
                else foreach (GameObject root in Engine.RootObjects) Print(root, 0);
                foreach (string drawn in GUI.Drawn) Console.WriteLine("gui " + drawn);
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>An inspector array of n objects (or components of them) that the unwritten scene holds: placeholders name0..</summary>
    static Array Placeholders(GameObject parent, string name, Type type, int n)
    {
        Array a = Array.CreateInstance(type, n);
        for (int i = 0; i < n; i++)
        {
            var g = new GameObject(name + i) { isPlaceholder = true };
            g.transform.parent = parent.transform;
            a.SetValue(type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : (object)g.GetComponent(type), i);
        }
        return a;
    }

    static void Print(GameObject g, int depth)
    {
        string comps = string.Join(",", g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name));
        UILabel label = g.GetComponents<UILabel>().FirstOrDefault();
        Console.WriteLine(new string(' ', depth * 2) + g.name + (g.activeSelf ? "" : " (inactive)") + (comps.Length > 0 ? " [" + comps + "]" : "")
            + (label != null ? " \"" + label.text + "\"" : ""));
        foreach (Transform t in g.transform) Print(t.gameObject, depth + 1);
    }

    public static int Main(string[] argv)
    {
        string scene = "BootScene";
        TextReader input = Console.In;
        for (int i = 0; i < argv.Length; i++)
        {
            if (argv[i] == "--scene") scene = argv[++i];
            else input = new StreamReader(argv[i]);
        }
        Start(scene);
        string line;
        while ((line = input.ReadLine()) != null)
            if (!Execute(line)) break;
        Quit();
        return 0;
    }
}
