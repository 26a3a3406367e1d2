using System;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Core;
using Assets.GameLogic.GameModules.OperaModule;
using Xunit;

namespace Game.Tests
{
    public class OperaTests
    {
        const string Opera = "MainUI/BlackUI";

        /// <summary>Logs a stock temp role in (its first battle starts at once, after the cutscene) whose battle fighters come with another drama than
        /// squire's (3, played in BattleTests): bedivere's 4, kay's 1; the main UI holds the opera screen, closed; then the commands.</summary>
        static (string Out, string Err) BattleWithDrama(string account, params object[] commands)
        {
            // This class has no setup of its own. Each call takes fresh prefs and its own server,
            // which is stopped even if the run throws.
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
            try
            {
                return Harness.Capture(() =>
                {
                    Player.Start("BootScene");
                    // The order is ten frames to the login screen, the sign-in, five frames, then
                    // single frames while the cutscene's CGController exists. Only then do the
                    // given commands run.
                    foreach (object c in new object[] { "frames 10" }.Concat(Harness.SignIn(account)).Concat(new object[] { "frames 5", (Action)(() => { while (CGController.Instance != null) Player.Execute("frames 1"); }) }).Concat(commands)) Harness.Step(c);
                    Player.Quit();
                });
            }
            finally
            {
                GameServer.Stop();
            }
        }

        [Fact]
        public void ABattleDramaWhoseEntityWaitsForATapGoesOnAtATapOnTheOperaScreen()
        {
            var (output, err) = BattleWithDrama("bedivere", "frames 80", "tree " + Opera, "click " + Opera, "frames 10");
            // After 80 frames the entity stands idle with the opera screen open, waiting for the
            // tap.
            Assert.Contains("Animation play idle\nBlackUI [UIBlock,BlackUI]\n", output);
            // the master, after the blank line in drama 4, is still added
            Assert.Contains("Animation play stand\ndrama play is over\n", output);
            // The monster is placed only once the drama is over.
            Assert.Contains("monster pos is 9", output.Substring(output.IndexOf("drama play is over")));
            Assert.Equal("", err);
        }

        [Fact]
        public void ABattleDramaThatClosesItsScreenOnItsFirstLinePlaysToItsWarpAndTellsItIsOverOnce()
        {
            // the screen, opened and closed again within the frame the battle starts its drama, is seen closed after every frame
            bool seen = false, showing = true, opened = false;
            // After every single frame this notes whether the opera screen was ever active. A
            // screen that is not found counts as not seen.
            object[] frames = Enumerable.Range(0, 80).SelectMany(i => new object[] { "frames 1", (Action)(() => seen |= Player.Find(Opera)?.activeSelf == true) }).ToArray();
            var (output, err) = BattleWithDrama("kay", frames.Append((Action)(() =>
            {
                // These are read after the last frame, before the city's tree is printed.
                showing = Module<OperaModule>.Instance.operaMgr.IsShowing;
                opened = Module<Assets.GameLogic.GameModules.TeachingModule.TeachingManager>.Instance.CheckBlackUI;
            })).Append("tree MainCity").ToArray());
            Assert.False(seen);
            Assert.False(showing);
            Assert.True(opened);
            Assert.Contains("drama play is over", output.Substring(output.IndexOf("Load scene MainCity")));
            // the warp's city is no battle stage: one battle asked, one drama over, no fighter in the city
            Assert.Single(Regex.Matches(output, "in  17904 CMD_REQUEST_ENTER_BATTLECS"));
            Assert.Single(Regex.Matches(output, "drama play is over"));
            Assert.Contains("\nMainCity\n  Festival\n", output);
            Assert.DoesNotContain("BattleRoot", output);
            Assert.Equal("", err);
        }
    }
}
