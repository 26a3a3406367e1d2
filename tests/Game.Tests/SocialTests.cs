/*
 * Drives the client through Harness player commands against a GameServer started for each test,
 * and checks the text the session prints: messages sent to the server, notices, message boxes and
 * UI trees. Enter starts BootScene and signs in as arthur. Play then runs further commands in the
 * same session, so a test can add later output to what it already holds and assert on the order of
 * events. Dispose quits the player before stopping the server.
 */
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Friends and blacklist (RelationshipUI), the game settings, the feedback form, against the server stand-in's shipped world.</summary>
    public class SocialTests : IDisposable
    {
        /// <summary>
        /// R and S are panel paths and Box is the shared message box. Tap is a click command that
        /// still needs a button name, and List is the player list inside R.
        /// </summary>
        const string R = "MainUI/Relationship", S = "MainUI/Setting", Box = "UIMsgCenter/MessageBox", Tap = "click MainUI/ButtonController/Buttons/", List = R + "/playerList";

        public SocialTests()
        {
            // Preferences are reset first, so settings saved in one test, such as the muted sound
            // below, do not reach the next.
            Harness.FreshPrefs();
            // The port that Start(0) returns goes into GAME_SERVER_PORT here, before any test
            // calls Player.Start.
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            Player.Quit();
            GameServer.Stop();
        }

        /// <summary>The login screen's sign-in as the account (arthur: the stock role; another: a new account, to role creation).</summary>
        static string[] Login(string account)
        {
            // Ten frames before Harness.SignIn's commands and ten after give the login screen and
            // the next scene time to run.
            return new[] { "frames 10" }.Concat(Harness.SignIn(account)).Append("frames 10").ToArray();
        }

        /// <summary>Logs in to the stock role arthur, enters the main city and runs the commands there.</summary>
        static string Enter(params string[] commands)
        {
            Player.Start("BootScene");
            // The login output and the command output come back as one string, in that order.
            return Play(Login("arthur")) + Play(commands);
        }

        /// <summary>Runs the commands; nothing on stderr.</summary>
        static string Play(params string[] commands)
        {
            var (output, err) = Harness.Play(commands);
            Assert.Equal("", err);
            return output;
        }

        /// <summary>
        /// Five frames after the click leave room for the relationship query and its answer, which
        /// the first test asserts.
        /// </summary>
        static readonly string[] OpenFriends = { Tap + "Relationship", "frames 5" };

        [Fact]
        public void FriendsListedWithOnlineStateAddedFoundAndMoodSet()
        {
            // The label colour tells online from offline friends: Lancelot is listed white and
            // Percival grey.
            string output = Enter(OpenFriends) + Play("tree " + List);
            Assert.Contains("in  18901 CMD_RELATIONSHIP_QUERYCS", output);
            Assert.Contains("NameLabel [UILabel] \"[FFFFFF]Lancelot\"", output);
            Assert.Contains("NameLabel [UILabel] \"[7F7F7F]Percival\"", output);

            // OnOK is sent once with the input empty and once with Galahad typed, so both the
            // refusal and the addition appear in this output.
            output = Play("click " + R + "/AddBtn", "input " + R + "/relationshipBox/Input", "send " + R + "/relationshipBox OnOK",
                "input " + R + "/relationshipBox/Input Galahad", "send " + R + "/relationshipBox OnOK", "frames 5",
                "click " + R + "/FindBtn", "send " + R + " OnMoodInput Jolly", "frames 5", "tree " + List, "tree MainUI/PlayersNearby", "tree " + R + "/moodInput");
            Assert.Contains("Notify: Please enter something first", output);
            Assert.Contains("in  18900 CMD_RELATIONSHIP_OPCS {\"m_bOp\":0,\"m_szName\":\"Galahad\",\"m_bType\":0", output);
            Assert.Contains("Notify: Galahad added", output);
            Assert.Contains("NameLabel [UILabel] \"[7F7F7F]Galahad\"", output);
            // No inactive PlayersNearby in the tree shows that FindBtn opened that panel.
            Assert.DoesNotContain("PlayersNearby (inactive)", output);
            Assert.Contains("in  18903 CMD_RELATIONSHIP_MOODCS {\"m_szMood\":\"Jolly\"", output);
            Assert.Contains("\"Jolly\"", output);
        }

        [Fact]
        public void BlacklistShownAPlayerRemovedAndTheFriendsListShownAgain()
        {
            // The first grid item of the blacklist, Mordred, is clicked, and choosing 1 in the tip
            // box leads to the removal request asserted below.
            string output = Enter(OpenFriends) + Play("click " + R + "/BlackListBtn", "tree " + List,
                "click " + List + "/Grid/Item(Clone)", "send MainUI/UIRelationshipTip OnChoose 1", "frames 5", "tree " + List, "click " + R + "/FriendsBtn", "tree " + List);
            Assert.Contains("NameLabel [UILabel] \"[7F7F7F]Mordred\"", output);
            Assert.Contains("in  18900 CMD_RELATIONSHIP_OPCS {\"m_bOp\":1,\"m_szName\":\"Mordred\",\"m_bType\":2", output);
            Assert.Contains("Notify: Mordred removed", output);
            // Only the text after the removal notice is searched, so the tree printed before the
            // removal, which still lists Mordred, cannot satisfy these checks.
            string after = output.Substring(output.IndexOf("Notify: Mordred removed"));
            Assert.DoesNotContain("[7F7F7F]Mordred", after);
            Assert.Contains("[7F7F7F]Morgana", after);
            Assert.Contains("[FFFFFF]Lancelot", after);
        }

        [Fact]
        public void SettingsSwitchSoundKeptAcrossARestartAndLogOut()
        {
            string output = Enter(Tap + "Setting") + Play("click " + S + "/Music", "click " + S + "/SoundEffect", "click " + S + "/BtnLogout", "click " + Box + "/Yes", "frames 10");
            Assert.Contains("Preload state entered.", output);
            Assert.Contains("MsgBox: Log out and go back to the login screen?", output);
            // Three pieces mean "Login state entered." appears twice: once at the first sign-in
            // and once after the confirmed logout.
            Assert.Equal(3, output.Split("Login state entered.").Length);

            // The player restarts within the test, so the sound setting must come from what was
            // stored, not from the running session.
            Player.Quit();
            Player.Start("BootScene");
            // a new account (the account list's last entry): role creation plays its music
            output = Play(new[] { "frames 10" }.Concat(Harness.SignIn("ann", newAccount: "Item1")).Append("frames 10").ToArray());
            // Role creation music playing muted shows that the Music click survived the restart.
            Assert.Contains("AudioSource play M10 muted", output);
        }

        [Fact]
        public void LogOutAnsweredNoByAClickStaysInTheCity()
        {
            string output = Enter(Tap + "Setting", "click " + S + "/BtnLogout", "tree " + Box, "click " + Box + "/No", "frames 5", "tree " + Box);
            Assert.Contains("YesLabel [UILabel] \"Yes\"", output);
            Assert.Contains("NoLabel [UILabel] \"No\"", output);
            Assert.Contains("MessageBox (inactive)", output);
            Assert.DoesNotContain("In-game state exited.", output);
            // the declined logout is not what the remove-role box's Yes does later
            output = Play("send " + S + " OnRemoveRole", "click " + Box + "/Yes", "frames 5");
            // Yes on the remove-role box sends the role deletion request and does not log out, so
            // Yes acts only on the question last asked.
            Assert.Contains("in  12911 CMD_DELROLECS", output);
            Assert.DoesNotContain("In-game state exited.", output);
        }

        [Fact]
        public void SwitchAccountGoesBackToTheAccountLogin()
        {
            // onBindAccount is sent to the settings panel directly, not through a button click.
            string output = Enter(Tap + "Setting", "send " + S + " onBindAccount", "frames 10");
            Assert.Contains("Load scene login", output);
            // Searching only after the city was entered shows that the account login followed the
            // city and was not the first sign-in.
            Assert.Contains("Account login state entered.", output.Substring(output.IndexOf("In main city state entered.")));
        }

        [Fact]
        public void FeedbackSentAndAnEmptyOneRefused()
        {
            const string F = "MainUI/FeedBack";
            // OnFeedBack is sent first with the input empty, which is refused, and again after the
            // text is typed.
            string output = Enter(Tap + "FeedBack", "frames 1", "send " + F + " OnFeedBack", "input " + F + "/input Lovely game", "send " + F + " OnFeedBack", "frames 5");
            Assert.Contains("Notify: Please enter something first", output);
            Assert.Contains("in  18905 CMD_CHAT_SENDCS {\"m_bChannel\":3,\"m_bType\":4,\"m_szSender\":\"Arthur\",\"m_szText\":\"Lovely game\"", output);
        }
    }
}
