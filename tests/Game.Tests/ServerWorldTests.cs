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
    /// <summary>The server stand-in's answers follow what was asked (the account's role, the ordered product) and what the role sees
    /// first (recharge products, arena cool-down).</summary>
    public class ServerWorldTests : IDisposable
    {
        const string UI = "LoginUI", R = "CreateRoleUI", K = R + "/Magician";
        static readonly string Setting = Path.Combine(UnityEngine.Resources.Root, "Settings", "SDK.txt");
        /// <summary>
        /// The file as found at construction. Dispose writes it back so one test's channel does not
        /// carry into the next.
        /// </summary>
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
            // The layer keeps its instance in the static _instance. Clearing it by reflection
            // makes the next use read SDK.txt again, and this breaks if the field is renamed.
            typeof(PlatformAbstractLayer).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Starts the player, runs the commands, quits: what a user does between starting the game and quitting it.</summary>
        static (string Out, string Err) Play(params string[] commands)
        {
            // Unlike Harness.Play, each call is a whole run from boot to quit. The server keeps
            // its state across calls within a test.
            return Harness.Capture(() =>
            {
                Player.Start("BootScene");
                foreach (string c in commands) Harness.Step(c);
                Player.Quit();
            });
        }

        /// <summary>The login screen, then the given sign-in.</summary>
        static string[] Start(params string[] signIn)
        {
            return new[] { "frames 10" }.Concat(signIn).Concat(new[] { "frames 10" }).ToArray();
        }

        static string[] Login(string account)
        {
            return Start(Harness.SignIn(account));
        }

        /// <summary>After the sign-in: a male mage named name is created and the game goes in with it; then the steps.</summary>
        static string[] CreateMage(string[] signIn, string name, params string[] steps)
        {
            // Two frames let role creation show before the mage and its male form are picked.
            return signIn.Concat(new[] { "frames 2" }).Concat(new[] { "click " + K, "click " + K + "/MaleBG", "input " + R + "/NameInput " + name,
                "send " + R + " OnCreate", "frames 100" }).Concat(steps).ToArray();
        }

        [Fact]
        public void ARoleCreatedOnceIsListedAtTheAccountsNextLoginWhichEntersTheCityAsIt()
        {
            var (output, err) = Play(CreateMage(Login("ann"), "Morgan"));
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
            Play(CreateMage(Login("ann"), "Morgan"));
            // From here on the server refuses role creation, so bob's role is not kept and his
            // next login returns to role creation.
            GameServer.World["CMD_NEWROLESC"] = JsonNode.Parse("{\"m_nResult\":2}");
            // Forgets the remembered account, so the next run signs in as bob from the start.
            Harness.FreshPrefs();
            Play(CreateMage(Login("bob"), "Morgan"));
            Harness.FreshPrefs();
            Assert.Contains("CreateRoleState entered.", Play(Login("bob")).Out);
        }

        [Fact]
        public void ANewRolesRechargeListShowsTheProductsAndItsArenaButtonCountsTheCoolDownDown()
        {
            var (output, err) = Play(CreateMage(Login("ann"), "Morgan", "click MainUI/ButtonController/Buttons/Recharge", "frames 1", "tree MainUI/Recharge/List/Grid",
                "tree MainUI/ArenaBtn", "frames 40", "tree MainUI/ArenaBtn"));
            Assert.Contains("\"60 crystals\"", output);
            Assert.Contains("\"330 crystals\"", output);
            int[] left = Regex.Matches(output, "Label \\[UILabel\\] \"1:(\\d\\d)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(2, left.Length);
            // The two readings are 40 frames apart and differ by two seconds, for example 1:29
            // then 1:27.
            Assert.Equal(2, left[0] - left[1]);
            Assert.Equal("", err);
        }

        [Fact]
        public void TwoProductsOrderedThrough360CarryTheirOwnAmounts()
        {
            // Set before Play, so the started game reads the 360 channel.
            UseSdk("QH360SDK");
            const string Q = "QH360SDKMessageReceiver";
            string[] signIn = Start("send " + UI + "/MainLogin OnStartClick", "frames 2",
                "send " + Q + " QH360SDKsetUserInfo {\"id\":\"mi42\",\"name\":\"Mi\",\"ticket\":\"tk9\"}");
            var (output, err) = Play(CreateMage(signIn, "Morgan", "click MainUI/ButtonController/Buttons/Recharge", "frames 1", "click MainUI/Recharge/List/Grid/Item0",
                "send UIMsgCenter/MessageBox OnYes", "frames 5", "click MainUI/Recharge/List/Grid/Item1", "send UIMsgCenter/MessageBox OnYes", "frames 5"));
            // Each product goes out with its own amount: crystal60 with 600, crystal300 with 3000.
            Assert.Contains("currentActivity.QH360Pay(order-1, 600, crystal60, ", output);
            Assert.Contains("currentActivity.QH360Pay(order-1, 3000, crystal300, ", output);
            Assert.Equal("", err);
        }
    }
}
