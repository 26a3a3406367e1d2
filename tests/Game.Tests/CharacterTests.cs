using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.GameLogic;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.ArmyRankModule;
using Assets.GameLogic.GameModules.BattleFormation;
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.EquipModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.InlayModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.MessageModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TacticsModule;
using Assets.GameLogic.GameModules.TattooModule;
using Assets.GameLogic.GameModules.VIPModule;
using Assets.GameLogic.GameModules.TeachingModule;
using CProto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 10: character, equipment, tattoos, formation, tactics and gem inlay, against the server stand-in.
    /// GameBaseState is not in the build yet, so the modules it would create are created here and the master role is set
    /// as the role list sets it; the server's answers come in through the modules' own handlers.</summary>
    public class CharacterTests : IDisposable
    {
        readonly StringWriter _out = new StringWriter();
        readonly StringWriter _err = new StringWriter();
        readonly TextWriter _oldOut = Console.Out;
        readonly TextWriter _oldErr = Console.Error;

        public CharacterTests()
        {
            Console.SetOut(_out);
            Console.SetError(_err);
            Engine.Reset();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
            Fresh<GameOnlineManager>();
            DataManager<GlobalConfig> config = new DataManager<GlobalConfig>();
            config.Load("Data/GlobalConf");
            GameDefines.CSConfig = config.GetData(0) as GlobalConfig;
            Fresh<CharacterManager>();
            Fresh<MessageModule>();
            Fresh<VIPManager>();
            Fresh<BuddyManager>();
            Fresh<BattleFormationMgr>();
            Fresh<ArmyRankMod>();
            Fresh<EquipManager>();
            Fresh<PackObjManager>();
            Fresh<ItemBag>();
            Fresh<TattooBagModule>();
            Fresh<TeachingManager>();
            Fresh<InlayManager>();
            Fresh<TacticsModule>();
            uint[] atts = new uint[40];
            atts[(int)CONSTANT.LIFEATT_LEVEL] = 20;
            atts[(int)CONSTANT.LIFEATT_GOLD] = 3;
            atts[(int)CONSTANT.LIFEATT_CONTRIBUTION] = 500;
            Module<CharacterManager>.Instance.SetMasterRole(new RoleInfo { m_base = new SimpleRoleBase { m_dwRoleID = 10001, m_szName = "Gawain" }, m_atts_arraylen = 40, m_atts = atts });
            // the bags' contents, which the server sends after the role list
            GameOnlineManager.MainConnection.SendMsg(new CMD_PACK_INFOCS { Cmd = MSG.CMD_PACK_INFOCS });
            Pump(() => Module<TattooBagModule>.Instance.Container.GetObject(2) != null);
        }

        public void Dispose()
        {
            Module<TacticsModule>.Destroy();
            Module<InlayManager>.Destroy();
            Module<TeachingManager>.Destroy();
            Module<TattooBagModule>.Destroy();
            Module<ItemBag>.Destroy();
            Module<PackObjManager>.Destroy();
            Module<EquipManager>.Destroy();
            Module<ArmyRankMod>.Destroy();
            Module<BattleFormationMgr>.Destroy();
            Module<BuddyManager>.Destroy();
            Module<VIPManager>.Destroy();
            Module<MessageModule>.Destroy();
            Module<CharacterManager>.Destroy();
            Module<GameOnlineManager>.Destroy();
            GameServer.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
            Console.SetOut(_oldOut);
            Console.SetError(_oldErr);
            Assert.Equal("", _err.ToString());
        }

        /// <summary>A new instance of the module (another test's game may have left one behind).</summary>
        static void Fresh<T>() where T : class, IDisposable
        {
            Module<T>.Destroy();
            Module<T>.Create();
        }

        static bool Pump(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Thread.Sleep(10);
                Module<GameOnlineManager>.Instance.Update();
            }
            return done();
        }

        static void Play(params string[] commands)
        {
            foreach (string c in commands)
            {
                Player.Execute(c);
            }
        }

        /// <summary>The buddies and formations, which the server sends after the role list.</summary>
        static void AskTeam()
        {
            GameOnlineManager.MainConnection.SendMsg(new CMD_BUDDY_TEAMCS { Cmd = MSG.CMD_BUDDY_TEAMCS });
            GameOnlineManager.MainConnection.SendMsg(new CMD_FORMATION_INFOCS { Cmd = MSG.CMD_FORMATION_INFOCS });
            Pump(() => BattleFormationMgr.Instance.Formations.Count == 2);
        }

        const string CharUI = "MainUI/CharactorUI";

        /// <summary>The character screen as its scene holds it (one panel in the page grid, which is the page container), opened.</summary>
        static void OpenCharacterView()
        {
            AskTeam();
            Play("open MainUI", "open UIBlock " + CharUI, "open CharactorView " + CharUI, "open CharactorPanel " + CharUI + "/PanelGrid/Panel0",
                "set " + CharUI + "/PageController ScrollPageController PageContainer " + CharUI + "/PanelGrid", "send MainUI ToggleUIBlock CharactorUI", "frames 1");
        }

        static string Label(string path)
        {
            return Player.Find(path).GetComponent<UILabel>().text;
        }

        bool Shown(string text)
        {
            return Pump(() => _out.ToString().Contains(text));
        }

        static Assets.GameLogic.GameModules.CharacterModule.Player Master
        {
            get { return Module<CharacterManager>.Instance.MasterPlayer(); }
        }

        [Fact]
        public void GemsAskedPlacedUpgradedExchangedCombinedAndEquipmentRefined()
        {
            InlayManager inlay = Module<InlayManager>.Instance;
            int changes = 0;
            inlay.OnPieceCntChangeEvent += () => changes++;
            inlay.RequestDiamondPieceCnt();
            Assert.True(Pump(() => changes == 1));
            Assert.Equal(12, inlay.DiamondPieceCount(DiamondType.GreenDiamond));
            Assert.Equal(3, inlay.DiamondPieceCount(DiamondType.BlueDiamond));
            Assert.Equal("greenpiece_sm", inlay.GetPieceIcon(DiamondType.GreenDiamond, false));
            Assert.Equal("Green gem", inlay.GetDiamondName(inlay.GetDataKeyByItemID(4001)));

            EquipObj helm = Master.WearContainer.GetObject(0) as EquipObj;
            inlay.MosaicAvail(10001, true, helm);
            Assert.True(Pump(() => helm.m_stMosaicItems.Length == 3));
            inlay.MosaicPlace(10001, 0, 0, 1);
            inlay.MosaicUpgradeStone(4001);
            Assert.True(Shown("Notify: Gem combined"));
            inlay.MosaicExchangeStone(4001, true);
            inlay.CombineDiamondPiece(DiamondType.GreenDiamond);
            Assert.True(Shown("Notify: Gem pieces combined"));
            inlay.EquipRefine(10001, true, helm, false);
            Assert.True(Pump(() => inlay.RefineProcess > 0));
            Assert.Equal(5f / (100 + 20), inlay.RefineProcess, 4);
            string output = _out.ToString();
            Assert.Contains("in  14103 CMD_MOSAIC_PLACECS {\"m_dwObjectID\":10001,\"m_bWearConPos\":0,\"m_bMosaicPos\":0,\"m_bBagConPos\":1", output);
            Assert.Contains("in  14105 CMD_MOSAIC_EXCHANGESTONECS {\"m_dwBaseID\":4001,\"m_cFullExchange\":1", output);
            Assert.Contains("in  14108 CMD_ROB_GEM_COMBINECS {\"m_dwGemType\":0", output);
            Assert.Contains("in  14100 CMD_EQUIP_REFINECS {\"m_dwObjectID\":10001,\"m_bConType\":2,\"m_bConPos\":0,\"m_bUseRefineStone\":0", output);
        }

        [Fact]
        public void GemErrorCodesAreShownAsTheCodeShowsThem()
        {
            InlayManager inlay = Module<InlayManager>.Instance;
            GameServer.World["CMD_MOSAIC_PLACESC"] = JsonNode.Parse("{\"m_cResult\":1}");
            GameServer.World["CMD_MOSAIC_UPGRADESTONESC"] = JsonNode.Parse("{\"m_cResult\":2}");
            GameServer.World["CMD_ROB_GEM_COMBINESC"] = JsonNode.Parse("{\"m_dwResult\":1}");
            GameServer.World["CMD_EQUIP_REFINESC"] = JsonNode.Parse("{\"m_bResult\":1}");
            GameServer.World["CMD_MOSAIC_AVAILSC"] = JsonNode.Parse("{\"m_cResult\":1,\"m_availCount\":6}");
            EquipObj helm = Master.WearContainer.GetObject(0) as EquipObj;
            inlay.MosaicPlace(10001, 0, 0, 1);
            Assert.True(Shown("Warning: The gem cannot be placed"));
            inlay.MosaicUpgradeStone(4001);
            Assert.True(Shown("Warning: No room in the bag for the gem"));
            inlay.CombineDiamondPiece(DiamondType.RedDiamond);
            Assert.True(Shown("Warning: Not enough gem pieces"));
            inlay.EquipRefine(10001, true, helm, true);
            Assert.True(Shown("Notify: Not enough refine stones"));
            inlay.MosaicAvail(10001, true, helm);
            Assert.True(Shown("Notify: The gem slot cannot be opened"));
            Assert.Empty(helm.m_stMosaicItems);
        }

        [Fact]
        public void TattoosWornByDragAndDoubleClickAndTheTableShowsThem()
        {
            Player.Execute("open TattooBagView TattooBagUI");
            Player.Execute("frames 2");
            Player.Execute("send TattooBagUI/BagGrid/Tattoo0 OnDragStart");
            Player.Execute("send TattooBagUI/WearTable/Slot1 OnDrop");
            Assert.True(Pump(() => Master.TattooContainer.GetObject(1) != null));
            Player.Execute("tree TattooBagUI/WearTable/Slot1");
            Assert.Contains("levelTattoo [UILabel] \"Lv.2\"", _out.ToString());
            Assert.Contains("LevelLabel [UILabel] \"+20\"", _out.ToString());

            // a tattoo raising the same attribute as a worn one is refused
            Player.Execute("send TattooBagUI/BagGrid/Tattoo2 OnDragStart");
            Player.Execute("send TattooBagUI/WearTable/Slot2 OnDrop");
            Assert.Contains("Warning: Two tattoos cannot raise the same attribute", _out.ToString());
            // a worn tattoo dropped back on its own slot: CanDropIn refuses it
            Player.Execute("send TattooBagUI/WearTable/Slot1 OnDragStart");
            Player.Execute("send TattooBagUI/WearTable/Slot1 OnDrop");
            Assert.Contains("Slot1 refuses Slot1", _out.ToString());

            Player.Execute("click TattooBagUI/WearTable/Slot1");
            Assert.Contains("Tip: Tattoo of Might Lv.2 +20", _out.ToString());
            Player.Execute("send TattooBagUI/WearTable/Slot1 OnDoubleClick");
            Assert.True(Pump(() => Master.TattooContainer.GetObject(1) == null));
            Assert.Equal(6001, Module<TattooBagModule>.Instance.Container.GetObject(0).Data.ID);
        }

        [Fact]
        public void BagAndBarrackControllersAnswerTheTeachingAsScreensPop()
        {
            Module<TeachingManager>.Instance.Prompt = PromptType._bag;
            Play("open MainUI", "open UIBlock MainUI/BagUI", "open BagController MainCity/btn_Bag", "open BarrackController MainCity/btn_Barrack", "frames 1",
                "send MainUI ToggleUIBlock BagUI");
            Assert.DoesNotContain("Teaching: Open your bag here", _out.ToString());
            // the screen over the city goes away: the teaching points at the bag button
            Play("send MainUI ToggleUIBlock BagUI");
            Assert.Contains("Teaching: Open your bag here", _out.ToString());
            // while the state machine prompts inside the bag screen, the button keeps quiet
            Player.Find("MainCity/btn_Bag").GetComponent<BagController>().IsInBagVirePrompted = true;
            Module<TeachingManager>.Instance.setHorizonText("-");
            Play("send MainUI ToggleUIBlock BagUI", "send MainUI ToggleUIBlock BagUI");
            Assert.EndsWith("Teaching: -\n", _out.ToString().Replace("\r", ""));
        }

        [Fact]
        public void FormationViewPlacesTheHeroesOnTheFormationFields()
        {
            AskTeam();
            const string Field = "MainUI/FormationUI/formationField/";
            Play("open MainUI", "open UIBlock MainUI/BuddyTeamUI", "open BuddyTeamView MainUI/BuddyTeamUI", "open UIBlock MainUI/FormationUI",
                "open FormationView MainUI/FormationUI", "frames 1", "send MainUI ToggleUIBlock BuddyTeamUI", "send MainUI ToggleUIBlock FormationUI");
            // the active formation 11: the master on place 0, Percival on place 2
            Assert.NotNull(Player.Find(Field + "Field0/Character/Appearance"));
            Assert.Null(Player.Find(Field + "Field1/Character"));
            Assert.NotNull(Player.Find(Field + "Field2/Character/Appearance"));
            Assert.Contains("Animation play ready", _out.ToString());
            Assert.NotNull(Player.Find("MainUI/BuddyTeamUI/TeamTable/Hero10003"));
            // formation 12 chosen from the list: Lancelot on place 1
            Play("click MainUI/FormationUI/formationList/Formation12", "frames 1");
            Assert.NotNull(Player.Find(Field + "Field1/Character"));
            Assert.Null(Player.Find(Field + "Field0/Character"));
        }

        [Fact]
        public void CharacterViewShowsHeroesPagesBetweenThemAndABuddyLeaves()
        {
            OpenCharacterView();
            // the master first, then Percival (placed in the active formation), then Lancelot
            Assert.Equal("Gawain", Label(CharUI + "/PanelGrid/Panel0/NameLabel"));
            Assert.Equal("Lv.20  HP 0/0  Str 0  Int 0  Skill 0", Label(CharUI + "/PanelGrid/Panel0/AttribLabel"));
            Assert.Equal("1002", Player.Find(CharUI + "/PanelGrid/Panel0/EquipTable/Equip0/IconSprite").GetComponent<UISprite>().spriteName);
            Assert.Equal("Attributes", Label(CharUI + "/BtnLeaveTeam"));
            Transform grid = Player.Find(CharUI + "/PanelGrid").transform;
            Assert.Equal(3, grid.childCount);
            Assert.Equal("Percival", grid.GetChild(1).GetComponent<CharactorPanel>().NameLabel.text);

            CharactorView.Instance.PageController.PageContainer.SetCurrentSel(1);
            Play("frames 1");
            Assert.Equal("Lv.9  HP 600/600  Str 25  Int 30  Skill 15", grid.GetChild(1).GetComponent<CharactorPanel>().AttribLabel.text);
            Assert.Equal("Leave team", Label(CharUI + "/BtnLeaveTeam"));
            Play("click " + CharUI + "/BtnLeaveTeam");
            Assert.Contains("MsgBox: Let this hero leave the team?", _out.ToString());
            Play("send UIMsgCenter/MessageBox OnYes");
            Assert.True(Pump(() => BuddyManager.Instance.BuddyTeam.GetBuddyCount() == 1));
            Play("frames 1");
            Assert.Equal(2, grid.childCount);
            Assert.Equal("Lancelot", grid.GetChild(1).GetComponent<CharactorPanel>().NameLabel.text);
        }

        [Fact]
        public void EquipmentWornByDoubleClickTakenOffAndADragRefusedByCanDropIn()
        {
            OpenCharacterView();
            const string Equip = CharUI + "/PanelGrid/Panel0/EquipTable/Equip";
            Play("click " + Equip + "0");
            Assert.Contains("Tip: Leather Helm", _out.ToString());
            Assert.Equal("Take off", Label("UITextTip/ButtonLabel"));
            Play("send UITextTip OnButton");
            Assert.True(Pump(() => Master.WearContainer.GetObject(0) == null));
            Assert.Equal("equip_iconbg0", Player.Find(Equip + "0/IconSprite").GetComponent<UISprite>().spriteName);
            Assert.Equal(1002, ItemBag.Instance.Container.GetObject(2).Data.ID);

            // the iron sword in the bag: a drag onto the weapon slot is refused, a double-click wears it
            Play("open ItemBagCell Bag/Cell0");
            ItemBagCell bagCell = Player.Find("Bag/Cell0").GetComponent<ItemBagCell>();
            bagCell.Reset(ItemBag.Instance.Container.GetObject(0));
            Play("send Bag/Cell0 OnDragStart", "send " + Equip + "2 OnDrop");
            Assert.Contains("Equip2 refuses Cell0", _out.ToString());
            Play("send Bag/Cell0 OnDoubleClick");
            Assert.True(Pump(() => Master.WearContainer.GetObject(2) != null));
            Assert.Equal("1001", Player.Find(Equip + "2/IconSprite").GetComponent<UISprite>().spriteName);

            // the sword drawing in the bag improves the worn sword: its cell flashes and a double-click opens the assembly
            Assert.True(Player.Find(Equip + "2").GetComponent<WearEquipCell>().Flash);
            Play("open UIBlock MainUI/EquipAssemble", "send " + Equip + "2 OnDoubleClick");
            Assert.Equal(1001, EquipManager.Instance.Equip.Data.ID);
            Assert.Equal(2001, EquipManager.Instance.CurrentDrawing.Data.ID);
            Assert.True(MainUI.Instance.GetUIBlock("EquipAssemble").Opened);
        }

        [Fact]
        public void TacticsAskedUpgradedCoolDownClearedAndTooLittleGoldRefused()
        {
            TacticsModule tactics = Module<TacticsModule>.Instance;
            Play("open AudioManager AudioHost", "open TacticsView TacticsUI", "frames 1");
            int refreshed = 0;
            tactics.TacticsRefreshDictEvent += () => refreshed++;
            tactics.RequestData();
            Assert.True(Pump(() => refreshed == 1));
            Assert.Equal("Genius 1", tactics.Geniuses[0].Name);
            Assert.Equal("Formation 1", tactics.Formations[0].Name);
            Assert.Equal(300u, tactics.GetTactics(1).Feats);
            Assert.True(tactics.JudgeFeats(1));
            Assert.False(tactics.JudgeFeats(11));
            // the gold price of a tactic is its feats / 150: 2 of the master's 3 gold for tactic 1, 4 is too much for tactic 11
            Assert.Equal(2, tactics.JudgeGold(1));
            Assert.Equal(0, tactics.JudgeGold(11));

            TacticsView.SelectedTacticsItem = new GameObject("Item").AddComponent<TacticsItem>();
            TacticsView.SelectedTacticsItem.Tactics = tactics.GetTactics(1);
            tactics.SendRequest(1);
            Assert.True(Shown("Notify: Genius tactic upgraded"));
            Assert.Equal("Genius 1 Lv.2", Label("TacticsUI/InfoLabel"));
            Assert.True(TacticsView.Instance.StarManager.CurrentStarMap.OneKey);
            Assert.Equal(450u, tactics.GetTactics(1).Feats);
            Assert.InRange(tactics.TacticsCDTime - Time.realtimeSinceStartup, 599f, 600f);
            Assert.Equal(5, tactics.CoolDownCost());

            tactics.SendTacticsCoolDown();
            Assert.True(Shown("Notify: Tactics cool-down cleared"));
            Assert.Equal(0f, tactics.TacticsCDTime);
            Assert.Contains("in  14002 CMD_TACTICS_COOLDOWNCS {\"m_dwCostGold\":5", _out.ToString());
        }
    }
}


namespace Game.Tests
{
    /// <summary>Issue 10 through the whole game: a role logs in, the server sends its bags, buddies and formations after the role list,
    /// and the character screen of the main UI shows them.</summary>
    public class CharacterPlayerTests : IDisposable
    {
        public CharacterPlayerTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            GameServer.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
        }

        [Fact]
        public void LoggedInRoleOpensTheCharacterScreenWithItsHeroesAndEquipment()
        {
            GameServer.World["CMD_LOGINSC"] = JsonNode.Parse("{\"m_bLoginType\":0}");
            const string UI = "LoginUI", CharUI = "MainUI/CharactorUI";
            var outW = new StringWriter();
            var errW = new StringWriter();
            TextWriter o = Console.Out, e = Console.Error;
            Console.SetOut(outW);
            Console.SetError(errW);
            string helm;
            try
            {
                Player.Start("BootScene");
                // the main UI's character screen, as its scene holds it, closed; then the login
                foreach (string c in new[] { "frames 5", "open LoginUI " + UI, "frames 5", "open MainUI MainUI", "open TyroUI MainUI/TyroUI",
                    "open UIBlock " + CharUI, "open CharactorView " + CharUI, "open CharactorPanel " + CharUI + "/PanelGrid/Panel0",
                    "set " + CharUI + "/PageController ScrollPageController PageContainer " + CharUI + "/PanelGrid", "send " + CharUI + " closeScreen",
                    "input " + UI + "/AccountLogin/NameInput ann", "input " + UI + "/AccountLogin/PasswordInput secret", "send " + UI + "/MainLogin OnStartClick",
                    "frames 10", "send MainUI ToggleUIBlock CharactorUI", "frames 2", "tree " + CharUI + "/PanelGrid" })
                {
                    Thread.Sleep(c.StartsWith("frames") ? 100 : 0);
                    Player.Execute(c);
                }
                helm = Player.Find(CharUI + "/PanelGrid/Panel0/EquipTable/Equip0/IconSprite").GetComponent<UISprite>().spriteName;
                Player.Quit();
            }
            finally
            {
                Console.SetOut(o);
                Console.SetError(e);
            }
            string output = outW.ToString();
            Assert.Contains("out 14300 CMD_BUDDY_TEAMSC", output);
            Assert.Contains("NameLabel [UILabel] \"Gawain\"", output);
            Assert.Contains("NameLabel [UILabel] \"Lancelot\"", output);
            Assert.Contains("NameLabel [UILabel] \"Percival\"", output);
            Assert.Equal("1002", helm);
            // (InGameState, another area's, may still log its own errors here)
            Assert.DoesNotMatch(@"at (Charactor|WearEquipCell|Assets\.GameLogic\.GameModules\.(ItemBagModule|BuddyModule|BattleFormation))", errW.ToString());
        }
    }
}
