using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Assets.Core;
using Assets.Core.PAL;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issues 19 and 28: the server stand-in's answers follow what was asked (the account's role, the ordered product, the founded army
    /// group), what the role sees first (recharge products, arena cool-down, texts), and the shipped world's stock role (arthur) reaches each job
    /// that a new account's poor role is refused.</summary>
    public class ServerWorldTests : IDisposable
    {
        const string UI = "LoginUI", R = "CreateRoleUI", K = R + "/Magician";
        static readonly string Setting = Path.Combine(UnityEngine.Resources.Root, "Settings", "SDK.txt");
        readonly string _saved = File.ReadAllText(Setting);

        public ServerWorldTests()
        {
            Harness.FreshPrefs();
            Module<ShareManager>.Destroy(); // GameBaseState leaves it when the game ends; a game started anew makes it on its connection
            ShareManager.ShareInfo.Clear(); // the shares asked in an earlier test's game (a new process starts with none)
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            UseSdk(null);
            GameServer.Stop();
        }

        /// <summary>Writes the channel setting (null: back as it was) and lets PlatformAbstractLayer read it again.</summary>
        void UseSdk(string name)
        {
            File.WriteAllText(Setting, name == null ? _saved : "sdk = " + name);
            typeof(PlatformAbstractLayer).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Starts the player, runs the commands, quits: what a user does between starting the game and quitting it.</summary>
        static (string Out, string Err) Play(params string[] commands)
        {
            return Harness.Capture(() =>
            {
                Player.Start("BootScene");
                foreach (string c in commands) Harness.Step(c);
                Player.Quit();
            });
        }

        /// <summary>The login screen, the given screens of the main UI (opened before the game loads it), then the given sign-in.</summary>
        static string[] Start(string[] screens, params string[] signIn)
        {
            return new[] { "frames 10" }.Concat(screens).Concat(signIn).Concat(new[] { "frames 10" }).ToArray();
        }

        static string[] Login(string account, params string[] screens)
        {
            return Start(screens, "input " + UI + "/AccountLogin/NameInput " + account, "input " + UI + "/AccountLogin/PasswordInput secret",
                "send " + UI + "/MainLogin OnStartClick");
        }

        /// <summary>After the sign-in: a male mage named name is created (the creation scene replaces the scene, so the main UI's screens are
        /// opened again) and the game goes in with it; then the steps.</summary>
        static string[] CreateMage(string[] signIn, string name, string[] screens, params string[] steps)
        {
            return signIn.Concat(new[] { "frames 2" }).Concat(screens).Concat(new[] { "click " + K, "send " + K + " OnMaleClick", "input " + R + "/NameInput " + name,
                "send " + R + " OnCreate", "frames 100" }).Concat(steps).ToArray();
        }

        static readonly string[] None = { }, Recharge = { "open RechargeView MainUI/Recharge", "open UIBlock MainUI/Recharge" };
        const string ShowRecharge = "send MainUI ToggleUIBlock Recharge";

        [Fact]
        public void ARoleCreatedOnceIsListedAtTheAccountsNextLoginWhichEntersTheCityAsIt()
        {
            var (output, err) = Play(CreateMage(Login("ann"), "Morgan", None));
            Assert.Contains("in  12004 CMD_NEWROLECS {\"Crypted\":0,\"m_dwRoleBaseID\":3,\"m_szName_arraylen\":6,\"m_szName\":\"Morgan\"", output);
            Assert.Contains("Master role: Morgan (10001)", output);
            Assert.Equal("", err);

            (output, err) = Play(Login("ann"));
            Assert.Contains("out 12103 CMD_LOGINSC {\"m_nResult\":0,\"m_bLoginType\":0,", output);
            Assert.Contains("in  12104 CMD_ROLE_LISTCS", output);
            Assert.Contains("out 12104 CMD_ROLE_LISTSC {\"m_roles_arraylen\":1,\"m_roles\":[{\"m_base\":{\"m_dwBaseID\":3,\"m_dwRoleID\":10001,\"m_szName\":\"Morgan\"", output);
            Assert.Contains("Master role: Morgan (10001)", output);
            Assert.Contains("In main city state entered.", output);
            Assert.DoesNotContain("CreateRoleState entered.", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void ARefusedRoleIsNotKeptAndAnotherAccountStillCreatesOne()
        {
            Play(CreateMage(Login("ann"), "Morgan", None));
            GameServer.World["CMD_NEWROLESC"] = JsonNode.Parse("{\"m_nResult\":2}");
            Harness.FreshPrefs();
            Play(CreateMage(Login("bob"), "Morgan", None));
            Harness.FreshPrefs();
            Assert.Contains("CreateRoleState entered.", Play(Login("bob")).Out);
        }

        [Fact]
        public void ANewRolesRechargeListShowsTheProductsAndItsArenaButtonCountsTheCoolDownDown()
        {
            var (output, err) = Play(CreateMage(Login("ann"), "Morgan", Recharge, ShowRecharge, "frames 1", "tree MainUI/Recharge/List/Grid",
                "open ArenaCD MainUI/ArenaBtn", "frames 1", "tree MainUI/ArenaBtn", "frames 40", "tree MainUI/ArenaBtn"));
            Assert.Contains("\"60 crystals\"", output);
            Assert.Contains("\"330 crystals\"", output);
            int[] left = Regex.Matches(output, "Label \\[UILabel\\] \"1:(\\d\\d)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(2, left.Length);
            Assert.Equal(2, left[0] - left[1]);
            Assert.Equal("", err);
        }

        [Fact]
        public void TwoProductsOrderedThrough360CarryTheirOwnAmounts()
        {
            UseSdk("QH360SDK");
            const string Q = "QH360SDKMessageReceiver";
            string[] signIn = Start(None, "open " + Q + " " + Q, "send " + UI + "/MainLogin OnStartClick", "frames 2",
                "send " + Q + " QH360SDKsetUserInfo {\"id\":\"mi42\",\"name\":\"Mi\",\"ticket\":\"tk9\"}");
            var (output, err) = Play(CreateMage(signIn, "Morgan", Recharge, ShowRecharge, "frames 1", "click MainUI/Recharge/List/Grid/Item0",
                "send UIMsgCenter/MessageBox OnYes", "frames 5", "click MainUI/Recharge/List/Grid/Item1", "send UIMsgCenter/MessageBox OnYes", "frames 5"));
            Assert.Contains("currentActivity.QH360Pay(order-1, 600, crystal60, ", output);
            Assert.Contains("currentActivity.QH360Pay(order-1, 3000, crystal300, ", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void AShareAskedAfterABenefitTakeIsReportedToTheServerWhichEndsTheShare()
        {
            const string S = "MainUI/SignIn";
            var (output, err) = Play(Login("arthur", "open UIBlock " + S, "open SignInView " + S).Concat(new[] { "send MainUI ToggleUIBlock SignIn", "frames 3",
                "send " + S + " OnChoose 0", "frames 5", "send UIMsgCenter/MessageBox OnYes", "open VietnamLANVANIAMessageReceiver",
                "send VietnamLANVANIAMessageReceiver OnShareWithFacebookSucceed ok", "frames 5" }).ToArray());
            Assert.Contains("in  12318 CMD_BENEFIT_SHARECS {\"m_bType\":2,\"m_bResult\":1,", output);
            Assert.Single(Regex.Matches(output, "MsgBox: Share your victory\\?"));
            Assert.DoesNotContain("Exception", err);
        }

        /// <summary>The stock account's role (arthur: level 45, 2,000,000 copper, 500 crystals, 100 strength, 500 feats, VIP1) in the main city,
        /// with the given screens of the main UI; then the steps.</summary>
        static string Arthur(string[] screens, params string[] steps)
        {
            var (output, err) = Play(Login("arthur", screens).Concat(steps).ToArray());
            Assert.Equal("", err);
            return output;
        }

        /// <summary>A new account's role (poor: level 1, nothing else) in the main city, with the given screens of the main UI; then the steps.</summary>
        static string Poor(string[] screens, params string[] steps)
        {
            Harness.FreshPrefs();
            var (output, err) = Play(CreateMage(Login("bob"), "Morgan", screens, steps));
            Assert.Equal("", err);
            return output;
        }

        const string I = "MainUI/ArmyGroupInfo", AG = "MainUI/ArmyGroupUI", Map = "MainUI/WorldMap", Box = "UIMsgCenter/MessageBox";
        static readonly string[] Group = { };
        static readonly string[] Found = { "click MainUI/ButtonController/Buttons/ArmyGroupInfo", "input " + I + "/NameBox Camelot Guard", "click " + I + "/SignSelect/Sign3",
            "click " + I + "/ColorSelect/Color4", "send " + I + " Verify", "frames 5" };

        [Fact]
        public void TheFoundersArmyGroupMapMarksItsOwnAndNearMapsAndABidIsSent()
        {
            const string T = "MainUI/TransitionAGImperialUI";
            string output = Arthur(Group.Concat(new[] { "open UIBlock " + T, "open TransitionAGImperialView " + T }).ToArray(), Found.Concat(new[] {
                "send MainUI ToggleUIBlock TransitionAGImperialUI", "frames 5", "tree " + Map + "/MapTiles1/barLabel", "tree " + Map + "/MapTiles2/barLabel",
                "click " + Map + "/MapTiles2", "input " + Map + "/CompeteBox/CountInput 250", "click " + Map + "/CompeteBox", "frames 5" }).ToArray());
            Assert.Contains("barLabel [UILabel] \"Ours\"", output);
            Assert.Contains("barLabel [UILabel] \"Can bid\"", output);
            Assert.Contains("in  16901 CMD_SSID_GANG_BIDCS {\"m_dwGangId\":12,\"m_dwRoleId\":10001,\"m_dwMapID\":30102,\"m_dwBids\":250", output);
        }

        static readonly string[] Sweep = { "send MainUI ToggleUIBlock WorldMap", "frames 5", "click " + Map + "/MapTiles1", "send " + Map + " OnAutoDoAll", "frames 3" };

        [Fact]
        public void TheStockRoleSweepsSixRoundsAndAPoorRoleIsRefusedForStrength()
        {
            string output = Arthur(None, Sweep.Concat(new[] { "set " + Map + "/checkBoxControl CheckBoxControl Selected Result2", "send " + Map + " AutoBattleStart", "frames 3" }).ToArray());
            Assert.Contains("in  17505 CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":0,\"m_bIsElite\":0,\"m_dwRounds\":6,", output);
            output = Poor(None, Sweep.Concat(new[] { "send " + Map + " AutoBattleStart", "frames 3" }).ToArray());
            Assert.Contains("MsgBox: Not enough strength. Buy some?", output);
            Assert.DoesNotContain("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":0", output);
        }

        [Fact]
        public void ALotteryDrawWithCrystalShowsThePrize()
        {
            const string C = "MainUI/LotteryUI_Content";
            string output = Arthur(new[] { "open UIBlock MainUI/LotteryUI_Main", "open LotteryUI_Main MainUI/LotteryUI_Main", "open UIBlock " + C, "open LotteryUI_Content " + C },
                "send MainUI ToggleUIBlock LotteryUI_Main", "frames 5", "send MainUI/LotteryUI_Main goToPlaceHero", "frames 1", "send " + C + " OnOneTime", "frames 1",
                "send " + Box + " OnYes", "frames 5", "send " + C + " OnOneTime", "frames 2", "send " + C + " LotteryStopedListener", "tree " + C);
            Assert.Contains("in  15031 CMD_LOTTERY_HUNTCS {\"m_bPlace\":1,\"m_bType\":0,", output);
            Assert.Contains("DialogResult_Name [UILabel] \"Green Gem\"", output);
        }

        static readonly string[] Shop = { "open MoneyInfo MainUI/MoneyInfo", "open CrystalShopView MainUI/CrystalShop", "open UIBlock MainUI/CrystalShop" };
        static readonly string[] Buy = { "send MainUI ToggleUIBlock CrystalShop", "frames 3", "click MainUI/CrystalShop/List/Grid/Item0", "click MainUI/CrystalShop/Info/BuyBtn",
            "send " + Box + " OnYes", "frames 5" };

        [Fact]
        public void TheStockRoleBuysInTheCrystalShopAndAPoorRoleIsAskedToRecharge()
        {
            string output = Arthur(Shop, Buy);
            Assert.Contains("MsgBox: Buy it for 20 crystals?", output);
            Assert.Contains("in  13017 CMD_TRADE_BUYCS {\"m_bShopType\":0,\"m_wItemID\":301,\"m_wCount\":1,", output);
            output = Poor(Shop, Buy);
            Assert.Contains("MsgBox: Not enough crystals. Recharge now?", output);
            Assert.DoesNotContain("CMD_TRADE_BUYCS", output);
        }

        [Fact]
        public void TheStockRolesVipSalaryAndGiftAreTaken()
        {
            const string V = "MainUI/VIPShow", Panel = V + "/PanelGrid/MainInfoPanel(Clone)";
            string output = Arthur(new[] { "open VIPShowView " + V, "open UIBlock " + V, "set " + V + "/PageController ScrollPageController PageContainer " + V + "/PanelGrid" },
                "send MainUI ToggleUIBlock VIPShow", "frames 2", "click " + Panel + "/SalaryBtn", "click " + Panel + "/GiftBtn", "frames 5");
            Assert.Contains("in  13011 CMD_BENEFIT_VIP_DAILYCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 salary taken", output);
            Assert.Contains("in  13010 CMD_BENEFIT_GIFTCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 gift taken", output);
        }

        [Fact]
        public void TheStockRolesWingIsStrengthenedAndUpgradedAndItsPetRenamedButNotToAnEmptyName()
        {
            const string V = "MainUI/MiracleUI", Tab = V + "/PageTabs/Miraclepet", W = "MainUI/WingUpgradeUI", N = V + "/petrenamebox";
            string output = Arthur(new[] { "open UIBlock " + V, "open MiracleView " + V, "set " + V + " MiracleView stars 5", "open UIButtonMessage " + Tab,
                "set " + Tab + " UIButtonMessage target " + V, "set " + Tab + " UIButtonMessage functionName OnPetPage", "open UIBlock " + W, "open WingUpgradeView " + W },
                "send MainUI ToggleUIBlock MiracleUI", "send " + V + " OnNormalStrengthen", "frames 5", "send " + V + " OnUpgrade", "send " + W + " OnConUpgrade", "frames 5",
                "send MainUI ToggleUIBlock WingUpgradeUI", "click " + Tab, "send " + V + " OnReNamebtn", "input " + N + "/input Rex", "send " + N + " OnBtnOKClick",
                "send " + Box + " OnYes", "frames 5", "send " + V + " OnReNamebtn", "input " + N + "/input", "send " + N + " OnBtnOKClick", "frames 5");
            Assert.Contains("in  19051 CMD_MIRACLE_WING_STRENGTHENCS {\"m_bType\":0,", output);
            Assert.Contains("Notify: Wing strengthened", output);
            Assert.Contains("in  19052 CMD_MIRACLE_WING_UPGRADECS {\"m_bType\":0,", output);
            Assert.Contains("in  19053 CMD_MIRACLE_PET_RENAMECS {\"m_bType\":1,\"m_bCurr\":2,\"m_bPetID\":1,\"m_szName\":\"Rex\"", output);
            Assert.Contains("Notify: Please enter something first", output);
            Assert.Single(Regex.Matches(output, "in  19053"));
        }

        [Fact]
        public void TheStockRoleUpgradesOneTacticAndIsRefusedAnotherForFeats()
        {
            const string T = "MainUI/TacticsUI";
            string output = Arthur(new[] { "open UIBlock " + T, "open TacticsView " + T }, "send MainUI ToggleUIBlock TacticsUI", "frames 2", "send " + T + " OnUpgrade", "frames 2",
                "click " + T + "/TacticsGrid/Tactics11", "send " + T + " OnUpgrade", "frames 2");
            Assert.Contains("in  14001 CMD_TACTICS_UPGRADECS {\"m_dwTacticsID\":1", output);
            Assert.Contains("Notify: Genius tactic upgraded", output);
            Assert.Contains("Warning: Not enough feats to upgrade this tactic", output);
            Assert.Single(Regex.Matches(output, "CMD_TACTICS_UPGRADECS"));
        }

        [Fact]
        public void TheNewRewardsCoolDownIsShownAtEntry()
        {
            const string N = "MainUI/NewRewardUI";
            string output = Arthur(None, "open NewRewardBtn MainUI/NewRewardBtn", "open UIBlock " + N, "open NewRewardUI " + N, "frames 3", "tree MainUI/NewRewardBtn");
            Assert.Contains("in  15020 CMD_NEW_REWARD_INFOCS {\"m_dwLevel\":45", output);
            Assert.Contains("TimeLabel [UILabel] \"5:00\"", output);
        }

        [Fact]
        public void TheSettingsGiftCodeButtonIsOnAndACodeIsSubmitted()
        {
            string output = Arthur(new[] { "open UIBlock MainUI/GiftCode", "open GiftCode MainUI/GiftCode" }, "send MainUI ToggleUIBlock Setting", "tree MainUI/Setting/BtnCode",
                "send MainUI/Setting OnGiftCode", "frames 1", "input MainUI/GiftCode/inputCode GIFT-42", "send MainUI/GiftCode OnSubmitCode", "frames 5");
            Assert.Contains("\nBtnCode\n", output);
            Assert.Contains("in  15004 CMD_BENEFIT_GIFT_CODECS {\"m_szCode_arraylen\":7,\"m_szCode\":\"GIFT-42\",", output);
            Assert.Contains("Notify: Gift code accepted", output);
        }

        [Fact]
        public void A91OrderGetsItsOrderId()
        {
            UseSdk("Nd91SDK");
            string[] signIn = Start(None, "open UnityEngine.AndroidPhone Phone", "send Phone Answer GetUIN=arthur", "open NdMessageReceiver R", "send R kNdCPInitDidFinishNotification ok",
                "frames 5", "send " + UI + "/MainLogin OnStartClick", "frames 2", "send R kNdCPLoginNotification redefineRes=userOK");
            var (output, err) = Play(signIn.Concat(Recharge).Concat(new[] { "frames 1", ShowRecharge, "frames 1", "click MainUI/Recharge/List/Grid/Item0",
                "send " + Box + " OnYes", "frames 5" }).ToArray());
            Assert.Contains("out 13002 CMD_TRADE_91_ORDERSC {\"m_szProductId_arraylen\":9,\"m_szProductId\":\"crystal60\",\"m_szOrderId_arraylen\":8,\"m_szOrderId\":\"order-91\"", output);
            Assert.Contains("call 91 sdk", output);
            Assert.Equal("", err);
        }
    }
}
