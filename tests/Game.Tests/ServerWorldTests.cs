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
            var (output, err) = Play(CreateMage(Login("ann"), "Morgan", None, "click MainUI/ButtonController/Buttons/Recharge", "frames 1", "tree MainUI/Recharge/List/Grid",
                "tree MainUI/ArenaBtn", "frames 40", "tree MainUI/ArenaBtn"));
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
            string[] signIn = Start(None, "send " + UI + "/MainLogin OnStartClick", "frames 2",
                "send " + Q + " QH360SDKsetUserInfo {\"id\":\"mi42\",\"name\":\"Mi\",\"ticket\":\"tk9\"}");
            var (output, err) = Play(CreateMage(signIn, "Morgan", None, "click MainUI/ButtonController/Buttons/Recharge", "frames 1", "click MainUI/Recharge/List/Grid/Item0",
                "send UIMsgCenter/MessageBox OnYes", "frames 5", "click MainUI/Recharge/List/Grid/Item1", "send UIMsgCenter/MessageBox OnYes", "frames 5"));
            Assert.Contains("currentActivity.QH360Pay(order-1, 600, crystal60, ", output);
            Assert.Contains("currentActivity.QH360Pay(order-1, 3000, crystal300, ", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void TheArmyGroupFoundingScreenShowsItsTexts()
        {
            const string I = "MainUI/ArmyGroupInfo";
            var (output, err) = Play(CreateMage(Login("ann"), "Morgan", new[] { "open UIBlock " + I, "open AGInfoView " + I, "set " + I + " AGInfoView colors 9" },
                "send MainUI ToggleUIBlock ArmyGroupInfo", "send " + I + " SwitchColor", "frames 1", "tree " + I));
            Assert.Contains("\"Name\"", output);
            Assert.Contains("\"1. Founding an army group takes level 30 and 1,000,000 copper.\n2.", output);
            Assert.Contains("\"Choose a colour\"", output);
            Assert.DoesNotMatch("\"armygroup_", output);
            Assert.Equal("", err);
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
        public void AnArmyGroupFoundedWithItsSignAndColourIsKeptAndTheNextLoginIsInIt()
        {
            string output = Arthur(Group, Found.Concat(new[] { "tree " + AG + "/NameLabel" }).ToArray());
            Assert.Contains("in  16002 CMD_SSID_GANG_CREATECS {\"m_dwFlagId\":3,\"m_dwFlagColor\":4,", output);
            Assert.Contains("out 13018 CMD_ROLE_ATT_CHANGESC {\"m_atts_arraylen\":1,\"m_atts\":[{\"m_bIndex\":50,\"m_dwValue\":12,", output);
            Assert.Contains("NameLabel [UILabel] \"Camelot Guard\"", output);

            output = Arthur(Group, "send MainUI ToggleUIBlock ArmyGroupUI", "frames 5", "tree " + AG + "/NameLabel");
            Assert.Contains("in  16009 CMD_SSID_GANG_INFOCS {\"m_dwGangId\":12,", output);
            Assert.Contains("NameLabel [UILabel] \"Camelot Guard\"", output);
        }

        [Fact]
        public void TheFounderAsLeaderIsAskedGoldForAColourAcceptsAnApplicantAndPromotesAMember()
        {
            const string P = "MainUI/ApplyFor", M = AG + "/MemberList/AGManagerItem";
            string output = Arthur(Group.Concat(new[] { "open UIBlock " + P, "open ApplyForView " + P }).ToArray(), Found.Concat(new[] {
                "send MainUI ToggleUIBlock ArmyGroupInfo", "click " + I + "/ColorSelect/Color6", "send " + I + " Verify", "send " + Box + " OnYes", "frames 5",
                "send MainUI ToggleUIBlock ApplyFor", "tree " + P, "send " + P + " OnAccept 0", "frames 5",
                "send MainUI ToggleUIBlock ArmyGroupUI", "frames 5", "click " + M, "send MainUI/UIRelationshipTip OnChoose 2", "send " + Box + " OnYes", "frames 5" }).ToArray());
            Assert.Contains("MsgBox: Changing the flag costs 100 gold. Change it?", output);
            Assert.Contains("in  16010 CMD_SSID_GANG_MODIFYCS {\"m_dwGangId\":12,\"m_dwFlagId\":3,\"m_dwFlagColor\":6,\"m_dwChangeFlag\":1,", output);
            Assert.Contains("ListLabel [UILabel] \"Tristan\nIsolde\n\"", output);
            Assert.Contains("in  16007 CMD_SSID_GANG_JOIN_ACCEPTCS {\"m_dwGangId\":12,\"m_dwRoleId\":10004,\"m_dwAccept\":1", output);
            Assert.Contains("in  16005 CMD_SSID_GANG_PROMOTECS {\"m_dwGangId\":12,\"m_dwRoleId\":10002,\"m_dwRoleType\":1", output);
        }

        [Fact]
        public void APoorRoleInNoGroupAsksToJoinTheListsSecondGroup()
        {
            string output = Poor(Group, "send MainUI ToggleUIBlock ArmyGroupUI", "frames 5", "send " + AG + " OnJoin 1", "frames 5", "tree " + AG + "/NameLabel");
            Assert.Contains("in  16006 CMD_SSID_GANG_JOINCS {\"m_dwGangId\":7,", output);
            Assert.Contains("NameLabel [UILabel] \"\"", output);
        }
    }
}
