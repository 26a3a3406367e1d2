/*
 * Drives the login flow end to end. Each test boots the player, types commands on the login screen
 * and asserts on what the game prints, including protocol lines of the form "in  <id> <name>
 * <json>". The constructor deletes prefs and starts a GameServer whose port is published in
 * GAME_SERVER_PORT, and Dispose stops it. Because xUnit builds a new instance per test, every test
 * begins with its own server and no remembered accounts. Step lists are joined with Then, so Login
 * and City build on each other, and MiracleTests reuses City and NewRole to reach the main city.
 */
using System;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    /// <summary>Account login, the Facebook sign-in, role creation and the main city, against the server stand-in.</summary>
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// Root of the login UI tree; paths such as LoginUI/MainLogin address its children in send,
        /// click, input and tree commands.
        /// </summary>
        const string UI = "LoginUI";
        /// <summary>
        /// Ten frames after boot is the wait every login sequence here starts with before touching
        /// the login screen.
        /// </summary>
        static readonly string[] ToLoginScreen = { "frames 10" };

        public LoginTests()
        {
            Harness.FreshPrefs();
            // GameServer.Start(0) returns the port it listens on, and it is stored before any test
            // calls Player.Start.
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            // WithTheServerDownTheLoginFailsAndTheWaitingSignGoes already stops the server, so in
            // that test Stop runs a second time here.
            GameServer.Stop();
        }

        /// <summary>Harness.Boot, but a frame also takes a few milliseconds of real time, so that the server's answers come in.</summary>
        static (string Out, string Err) Play(params string[] commands)
        {
            // Unlike Harness.Run, each step goes through Harness.Step, so "frames N" runs frame by
            // frame; the player is always quit inside the capture so its exit lines are part of
            // the output.
            return Harness.Capture(() =>
            {
                Player.Start("BootScene");
                foreach (string c in commands) Harness.Step(c);
                Player.Quit();
            });
        }

        /// <summary>
        /// Returns a new array holding first and then more, leaving both inputs unchanged, so
        /// shared arrays like ToLoginScreen and NewRole can be reused; e.g. Then({"frames 10"},
        /// "a", "b") gives {"frames 10", "a", "b"}.
        /// </summary>
        static string[] Then(string[] first, params string[] more)
        {
            string[] all = new string[first.Length + more.Length];
            first.CopyTo(all, 0);
            more.CopyTo(all, first.Length);
            return all;
        }

        /// <summary>Types an account and password on the login screen (after the given scene content is opened) and starts.</summary>
        static string[] Login(string account, string password, params string[] scene)
        {
            // Order: wait for the login screen, run the extra scene steps, sign in through the
            // account list, then ten frames for the login answers to come in.
            return Then(Then(Then(ToLoginScreen, scene), Harness.SignIn(account, password)), "frames 10");
        }

        /// <summary>From the boot scene into the main city: as the stock account arthur, or as a new account whose poor role (a mage, Morgan) is created first.</summary>
        public static string[] City(string account)
        {
            // Only "arthur" skips NewRole, because that account already has a role; any other
            // account name goes through role creation before the city.
            return Then(Login(account, "secret"), account == "arthur" ? new string[0] : NewRole);
        }

        /// <summary>
        /// Picks the mage class, types the role name, sends create, then waits 100 frames for the
        /// role and the main city to arrive.
        /// </summary>
        public static readonly string[] NewRole = { "click CreateRoleUI/Magician", "input CreateRoleUI/NameInput Morgan", "send CreateRoleUI OnCreate", "frames 100" };

        /// <summary>
        /// Prefs are only reset in the constructor, so accounts remembered in one Play run change
        /// the account list in the next run of the same test.
        /// </summary>
        [Fact]
        public void AccountLoginReachesRoleChoiceAndASecondAccountIsAddedFromTheListThenChosenFromIt()
        {
            // typing reaches the account panel only once the account list's "New account" shows it
            var (output, err) = Play(Then(Then(ToLoginScreen, "input " + UI + "/AccountLogin/NameInput eve"), Login("ann", "secret")));
            // The first run types into the account panel before it is open, so the game reports it
            // as not shown and the later "ann" login is the one sent.
            Assert.Contains("not shown LoginUI/AccountLogin/NameInput", output);
            Assert.Contains("in  12100 CMD_ACCOUNT_LOGINCS {\"m_szAccount\":\"ann\",\"m_szPassword\":\"secret\"", output);
            // The login request carries the ticket value and server 1, the first entry of the
            // server list.
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"ann\",\"m_szTicket\":\"ticket-7\",\"m_dwServerID\":1", output);
            Assert.Contains("CreateRoleState entered.", output);
            Assert.Equal("", err);

            // the list's new entry opens the account panel, whose close goes back to the start with the account typed
            (output, err) = Play(Then(ToLoginScreen, "send " + UI + "/MainLogin OnAccountClick", "tree " + UI + "/AccountList", "click " + UI + "/AccountList/Grid/Item1",
                "input " + UI + "/AccountLogin/NameInput bob", "input " + UI + "/AccountLogin/PasswordInput secret", "send " + UI + "/AccountLogin OnClose", "send " + UI + "/MainLogin OnStartClick", "frames 10"));
            // ann, remembered from the first run, is now the list's first entry, and "New account"
            // has moved to Item1.
            Assert.Contains("Item [AccountItem,UILabel] \"ann\"\n    Item1 [AccountItem,UILabel] \"New account\"", output);
            Assert.Contains("in  12100 CMD_ACCOUNT_LOGINCS {\"m_szAccount\":\"bob\"", output);

            // each list's close button goes back to the start
            (output, err) = Play(Then(ToLoginScreen, "send " + UI + "/MainLogin OnServerClick", "click " + UI + "/ServerList/CloseBtn", "send " + UI + "/MainLogin OnAccountClick",
                "click " + UI + "/AccountList/CloseBtn", "send " + UI + "/MainLogin OnAccountClick", "tree " + UI + "/AccountList", "click " + UI + "/AccountList/Grid/Item1",
                "send " + UI + "/MainLogin OnStartClick", "frames 10"));
            Assert.DoesNotContain("not shown", output);
            // After bob's login the list reads bob, ann, then New account, so Item1 now chooses
            // ann directly and the panel stays closed.
            Assert.Contains("Item [AccountItem,UILabel] \"bob\"\n    Item1 [AccountItem,UILabel] \"ann\"\n    Item2 [AccountItem,UILabel] \"New account\"", output);
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"ann\"", output);
            Assert.Equal("", err);
        }

        /// <summary>
        /// Logs in as ann, who has no role yet, waits two frames for the create screen, picks
        /// Warrior and the female option, then appends the test's own steps.
        /// </summary>
        static string[] CreateRole(params string[] steps)
        {
            const string K = "CreateRoleUI/Warrior";
            return Then(Then(Login("ann", "secret"), "frames 2", "click " + K, "click " + K + "/FemaleBG"), steps);
        }

        [Fact]
        public void CreateRoleAsksANameCreatesTheRoleAndChoosesANation()
        {
            // RadomName asks the server for a name; the one frame lets that answer arrive before
            // OnCreate uses it.
            var (output, err) = Play(CreateRole("send CreateRoleUI RadomName", "frames 1", "send CreateRoleUI OnCreate", "frames 60"));
            Assert.Contains("in  12009 CMD_RAND_ROLE_NAMECS {\"m_bSex\":0", output);
            Assert.Contains("request create role: Gawain", output);
            // The Warrior/female choice is sent as role base ID 4, and the six-letter name gives
            // m_szName_arraylen 6.
            Assert.Contains("in  12004 CMD_NEWROLECS {\"Crypted\":0,\"m_dwRoleBaseID\":4,\"m_szName_arraylen\":6,\"m_szName\":\"Gawain\"", output);
            // Once the role is created, the nation request follows without further input.
            Assert.Contains("in  12005 CMD_CHOOSE_COUNTRYCS", output);
            Assert.Contains("Master role: Gawain (10001)", output);
            Assert.Contains("In main city state entered.", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void EachClassChosenShowsItsDescription()
        {
            // Clicking each class in turn, and the final tree dump, makes all three descriptions
            // appear in the output.
            var (output, err) = Play(CreateRole("click CreateRoleUI/Gunman", "click CreateRoleUI/Magician", "tree CreateRoleUI"));
            Assert.Contains("\"Warrior: heavy armour and a blade, first into the fight\"", output);
            Assert.Contains("\"Gunman: strikes from afar with guns\"", output);
            Assert.Contains("\"Magician: spells that strike many foes at once\"", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void EmptyOrRefusedRoleNameShowsTheMessage()
        {
            // OnCreate with no name typed is stopped on the client, so no create request is sent.
            var (output, _) = Play(CreateRole("send CreateRoleUI OnCreate", "frames 2"));
            Assert.Contains("Warning: Please enter a name.", output);
            Assert.DoesNotContain("CMD_NEWROLECS", output);

            // World holds the server's answers by message name; setting m_nResult to 2 turns the
            // create answer into a refusal, shown as a taken name, and the nation choice never
            // follows.
            GameServer.World["CMD_NEWROLESC"] = JsonNode.Parse("{\"m_nResult\":2}");
            (output, _) = Play(CreateRole("input CreateRoleUI/NameInput Gawain", "send CreateRoleUI OnCreate", "frames 10"));
            Assert.Contains("Warning: That name is already taken.", output);
            Assert.DoesNotContain("CMD_CHOOSE_COUNTRYCS", output);
        }

        [Fact]
        public void FacebookSignInRegistersTheAccountWithTheUsersNameAndEmail()
        {
            // the list's new entry (its last) opens the account panel, whose Facebook button signs in
            Func<string, string[]> toFacebook = item => Then(ToLoginScreen, "send " + UI + "/MainLogin OnAccountClick", "click " + UI + "/AccountList/Grid/" + item,
                "click " + UI + "/AccountLogin/FacebookBtn");
            // The SDK callback is simulated by sending OnLoginComplete to the plugin object with
            // the user's data as JSON.
            var (output, _) = Play(Then(toFacebook("Item"),
                "send UnityFacebookSDKPlugin OnLoginComplete {\"user_id\":\"1001\",\"access_token\":\"tok\",\"name\":\"Ann Lee\",\"email\":\"ann@example.com\"}",
                "frames 10"));
            Assert.Contains("FB LogCallback2:fbName:Ann Lee,fbEmail:ann@example.com", output);
            // The registered account name is built from a prefix and the email, and the Facebook
            // user ID is sent as the password.
            Assert.Contains("in  12101 CMD_ACCOUNT_REGISTERCS {\"m_szAccount\":\"Facebook_eur_ann@example.com\",\"m_szPassword\":\"1001\"", output);
            Assert.Contains("Notify: Account registered.", output);

            // a user who does not share the email
            var (noEmail, err) = Play(Then(toFacebook("Item1"), "send UnityFacebookSDKPlugin OnLoginComplete {\"user_id\":\"1002\",\"access_token\":\"tok\",\"name\":\"Bo\"}", "frames 2"));
            // A payload without an email, like the empty payload below, ends in the same failure
            // warning.
            Assert.Contains("Warning: Facebook login failed.", noEmail);
            Assert.Equal("", err);
            (output, _) = Play(Then(toFacebook("Item1"), "send UnityFacebookSDKPlugin OnLoginComplete {}", "frames 2"));
            Assert.Contains("Warning: Facebook login failed.", output);
        }

        [Fact]
        public void EnteringTheMainCityShowsTheMainUIAndRaisesTheArenaStatue()
        {
            var (output, err) = Play(Then(City("arthur"), "frames 10", "tree MainCityManager", "tree MainUI/ButtonController"));
            Assert.Contains("in  12104 CMD_ROLE_LISTCS", output);
            Assert.Contains("In main city state entered.", output);
            // The statue request carries the master role's ID, 10001, and the answer puts another
            // role's statue in the city.
            Assert.Contains("in  12900 CMD_STATUE_INFOCS {\"m_dwRoleId\":10001", output);
            Assert.Contains("Arena statue of Lancelot (role 20002, look 1001)", output);
            Assert.Contains("ArenaStatue [UILabel] \"Lancelot\"", output);
            // Buttons must sit under ButtonController; MiracleTests opens its view through
            // MainUI/ButtonController/Buttons/MiracleUI.
            Assert.Contains("ButtonController [MainUIButtonController]\n  Buttons\n", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void TheServerChosenFromTheListIsTheOneLoggedInTo()
        {
            // Item1 in the server list is Camelot, server ID 2; choosing it both relabels the
            // login panel and changes m_dwServerID in the login request.
            var (output, _) = Play(Then(Then(ToLoginScreen, "send " + UI + "/MainLogin OnServerClick", "tree " + UI + "/ServerList",
                "click " + UI + "/ServerList/Grid/Item1", "tree " + UI + "/MainLogin/ServerLabel"), Then(Harness.SignIn("ann"), "frames 10")));
            Assert.Contains("Item [ServerItem,UILabel] \"Avalon\"", output);
            Assert.Contains("Item1 [ServerItem,UILabel] \"Camelot\"", output);
            Assert.Contains("ServerLabel [UILabel] \"Camelot\"", output);
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"ann\",\"m_szTicket\":\"ticket-7\",\"m_dwServerID\":2", output);
        }

        [Fact]
        public void TheLoginPanelNamesTheCurrentServerOnceTheListArrives()
        {
            // Within the ten boot frames the server list arrives and the label takes its first
            // entry, Avalon.
            var (output, err) = Play(Then(ToLoginScreen, "tree " + UI + "/MainLogin/ServerLabel"));
            Assert.Contains("ServerLabel [UILabel] \"Avalon\"", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void WithTheServerDownTheLoginFailsAndTheWaitingSignGoes()
        {
            // The server is stopped before boot, so nothing answers on the port in
            // GAME_SERVER_PORT.
            GameServer.Stop();
            // the server list, empty, closes by its button
            var (output, err) = Play(Then(Then(ToLoginScreen, "send " + UI + "/MainLogin OnServerClick", "click " + UI + "/ServerList/CloseBtn"), Then(Login("ann", "secret"), "tree UIMsgCenter")));
            Assert.DoesNotContain("not shown", output);
            Assert.Contains("Warning: The game server cannot be reached.", output);
            // The waiting sign under UIMsgCenter is inactive again after the failure.
            Assert.Contains("ModuleState (inactive)", output);
            Assert.DoesNotContain("CreateRoleState entered.", output);
            // This is the only test here that expects stderr output; the connection failure is
            // reported there.
            Assert.Contains("cannot connect to game server", err);
        }

        [Fact]
        public void EmptyAccountOrPasswordIsRefused()
        {
            // Each empty field is caught on the client with its own warning.
            var (output, _) = Play(Login("", "secret"));
            Assert.Contains("Warning: Please enter an account.", output);
            (output, _) = Play(Login("ann", ""));
            Assert.Contains("Warning: Please enter a password.", output);
            // These last checks apply only to the empty-password run's output.
            Assert.DoesNotContain("CMD_ACCOUNT_LOGINCS", output);
            Assert.DoesNotContain("CreateRoleState entered.", output);
        }
    }
}
