/*
 * Plays the client through battles and dungeons, reading state both from the text log and from
 * live objects inside Action steps that run between frames. Each test starts its own GameServer
 * and sets GAME_SERVER_PORT. Here Play itself starts the player, signs in and always quits, then
 * returns stdout and stderr for the test to check. Tests shape the server's answers beforehand
 * through GameServer.World, either by replacing a reply with Answer or by listing under "then" the
 * messages sent after a request. Stage, Dungeon and the per-test lambdas turn module state into
 * strings, so a single Assert.Equal can check them.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Core;
using Assets.GameLogic.GameModules.BattleModule;
using Assets.GameLogic.GameModules.DungeonModule;
using CProto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Battles and dungeons, against the server stand-in.</summary>
    public class BattleTests : IDisposable
    {
        /// <summary>
        /// Dispose only has to stop the server, because Play quits the player in its own finally.
        /// </summary>
        public BattleTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            GameServer.Stop();
        }

        /// <summary>Logs in with the stock account (squire: a temporary role whose first battle starts at once after the cutscene; arthur: a role of
        /// 640/900 HP); then the steps.</summary>
        static (string Out, string Err) Play(string account, params object[] steps)
        {
            // Capture collects the output of the whole run. The finally quits the player even when
            // a step throws, so a failed step leaves no player for the next test.
            return Harness.Capture(() =>
            {
                try
                {
                    Player.Start("BootScene");
                    // Steps may be command strings or Actions, and all go through Harness.Step in
                    // order. They run after ten frames, the sign-in and ten more frames.
                    foreach (object step in new object[] { "frames 10" }.Concat(Harness.SignIn(account)).Append("frames 10").Concat(steps)) Harness.Step(step);
                }
                finally
                {
                    Player.Quit();
                }
            });
        }

        /// <summary>What the battle shows: the formation grid, each fighter's HP bar, anger bar and hit effects, the battle screen's labels.</summary>
        static string Stage()
        {
            // Returns "" while there is no battle module, no manager or no fighter 0, so callers
            // can sample every frame and skip the frames outside a battle.
            BattleModule battle = Module<BattleModule>.Instance;
            BattlePlayerManager mgr = battle == null ? null : battle.PlayerMgr;
            if (mgr == null || mgr.GetGameObjectByID(0) == null) return "";
            // The formation flag is whether the battle scene's child named 4 is active. In the
            // squire's battle only the first snapshot shows True.
            string seen = "formation " + mgr.battleSceneRoot.Find("4").gameObject.activeSelf;
            // Fighter 0 is the left side's Hero and 9 is the right side's Monster101. The loop
            // reads fighter 9 without a null check whenever fighter 0 exists.
            foreach (uint id in new uint[] { 0, 9 })
            {
                GameObject fighter = mgr.GetGameObjectByID(id);
                CharacterBarHUD bar = fighter.GetComponent<CharacterBarHUD>();
                // For example, "Hero 800/1000 0.8 anger 1" is the bar's current and maximum HP,
                // its HP slider (800/1000 = 0.8) and its anger slider.
                seen += "; " + fighter.name + " " + bar.CurHP + "/" + bar.MaxHP + " " + bar.hpBar.sliderValue + " anger " + bar.mpBar.sliderValue;
                foreach (Transform t in fighter.GetComponentsInChildren<Transform>(true))
                    if (t.name.EndsWith("(Clone)")) seen += " " + t.name;
                if (fighter.GetComponent<Winner>() != null) seen += " wins";
            }
            return seen;
        }

        [Fact]
        public void TheTempRolesCutsceneThenItsDramaThenItsBattleShowTheFormationPlayTheReportsActionsAndPopBackWhenOver()
        {
            var stages = new System.Collections.Generic.List<string>();
            string[] seen = new string[2];
            const string Fight = "MainUI/FightUI";
            var steps = new System.Collections.Generic.List<object> { "tree CG" };
            // Each of the 1400 frames is followed by a sampling action. It records a Stage string
            // only when it differs from the last one recorded, so stages holds one entry per
            // visible change rather than one per frame.
            for (int i = 0; i < 1400; i++)
            {
                steps.Add("frames 1");
                steps.Add((Action)(() =>
                {
                    // Sampling only in BattleState keeps cutscene and drama frames out of stages.
                    if (StateManager.Instance.CurrentStateName != "BattleState") return;
                    string now = Stage();
                    if (now == "") return;
                    if (stages.Count == 0 || stages[stages.Count - 1] != now) stages.Add(now);
                    BattlePlayerManager mgr = Module<BattleModule>.Instance.PlayerMgr;
                    Pet pet = mgr.battleSceneRoot.GetComponentInChildren<Pet>();
                    // seen[0] keeps the last pet seen, with its name and its local offset from
                    // fighter 0.
                    if (pet != null) seen[0] = pet.DynInfo.m_szName + " " + (pet.transform.localPosition - mgr.GetGameObjectByID(0).transform.localPosition);
                }));
            }
            steps.Add("tree " + Fight);
            steps.Add("tree MainUI/BlackUI");
            steps.Add("frames 40");
            // Read after the loop and 40 more frames, to check that the finished battle has handed
            // control back to InGameState.
            steps.Add((Action)(() => seen[1] = StateManager.Instance.CurrentStateName));
            var (output, err) = Play("squire", steps.ToArray());
            Assert.Contains("CG [CGController]\n  _uScript [cg,uScript_Global]", output);
            // the cutscene's fades, animations, subtitles and sound in order, then the drama (its screen closed midway), then the battle
            int at = 0;
            foreach (string step in new[] { "UIFadeInOut out Black", "UIFadeInOut in Title", "Animation play sleep", "Animation play ride",
                "Subtitle: The border village, on the third night of the war.", "Subtitle: He held it until dawn.", "Animation play kneel", "Subtitle: Lead them.",
                "AudioSource play M7", "Animation play salute", "UIFadeInOut in Black", "Animation play idle\nAnimation play stand\ndrama play is over\n", "monster pos is 9" })
            {
                // Each search starts where the previous step was found, so the steps must appear
                // in this order, not just all appear. The step text doubles as the failure
                // message.
                at = output.IndexOf(step, at);
                Assert.True(at >= 0, step);
            }
            Assert.Contains("BlackUI (inactive)", output);
            Assert.DoesNotContain("scene/", output);
            Assert.Contains("in  17904 CMD_REQUEST_ENTER_BATTLECS", output);
            // Across snapshots the monster goes from 500 to 200 and then to 0 HP, while the hero
            // goes from 800 to 760. For example, the hero's slider 0.76 is 760/1000.
            Assert.Equal(new[] {
                "formation True; Hero 800/1000 0.8 anger 1 power_max(Clone); Monster101 500/500 1 anger 0.2",
                "formation False; Hero 800/1000 0.8 anger 0; Monster101 200/500 0.4 anger 0.45 hurt(Clone)",
                "formation False; Hero 760/1000 0.76 anger 0.25 block(Clone); Monster101 200/500 0.4 anger 0.7 hurt(Clone)",
                "formation False; Hero 760/1000 0.76 anger 0.25 block(Clone); Monster101 200/500 0.4 anger 0.7",
                "formation False; Hero 760/1000 0.76 anger 0.5 block(Clone); Monster101 200/500 0.4 anger 0.95",
                "formation False; Hero 760/1000 0.76 anger 0.5; Monster101 200/500 0.4 anger 0.95",
                "formation False; Hero 760/1000 0.76 anger 0.75; Monster101 0/500 0 anger 1 hurt(Clone) power_max(Clone)",
                "formation False; Hero 760/1000 0.76 anger 0.75 wins; Monster101 0/500 0 anger 1 power_max(Clone)" }, stages);
            // Vector3's ToString formats the expected offset the same way as the recorded one, so
            // comparing strings compares the rounded positions.
            Assert.Equal("Pup " + new Vector3(-0.75f, 0.6f, -1.0f), seen[0]);
            Assert.Contains("LeftNameLabel [UILabel] \"Hero\"", output);
            Assert.Contains("LeftLevelLabel [UILabel] \"10\"", output);
            Assert.Contains("RightNameLabel [UILabel] \"Bandits\"", output);
            Assert.Contains("RightLevelLabel [UILabel] \"12\"", output);
            Assert.Equal("InGameState", seen[1]);
            Assert.Equal("", err);
        }

        static void Answer(string message, string json)
        {
            // Assigning the parsed node replaces the whole stored reply for that message, so
            // fields missing from the JSON are not carried over.
            GameServer.World[message] = JsonNode.Parse(json);
        }

        /// <summary>Into the dungeon map 200NN from the world map (its tile NN).</summary>
        static object[] IntoDungeon(int tile)
        {
            // The tile number follows "MapTiles" with no padding, so 3 clicks
            // MainUI/WorldMap/MapTiles3. Ten frames pass after EnterBtn.
            return new object[] { "click MainUI/ButtonController/Buttons/WorldMap", "frames 5", "click MainUI/WorldMap/MapTiles" + tile, "click MainUI/WorldMap/EnterBtn", "frames 10" };
        }

        static string Dungeon()
        {
            // A typical result is "DungeonState type 2 owner 5".
            return StateManager.Instance.CurrentStateName + " type " + Module<DungeonModule>.Instance.DungeonType + " owner " + Module<DungeonModule>.Instance.DungeonOwner;
        }

        [Fact]
        public void ATypeTwoDungeonLoadsItsEventsAndRefreshes()
        {
            string seen = null;
            // The Action runs after IntoDungeon's last step, so seen holds the state once the
            // dungeon is entered.
            var (output, err) = Play("arthur", IntoDungeon(3).Append((Action)(() => seen = Dungeon())).ToArray());
            Assert.Equal("DungeonState type 2 owner 5", seen);
            Assert.Contains("Notify: The gate opens", output);
            Assert.True(err == "", err);
        }

        [Fact]
        public void EachDungeonRefreshIsHandled()
        {
            string[] seen = new string[2];
            // Each JSON is one refresh with its own m_bReason. The reason-12 refresh sets the
            // owner to 9, and the reason-4 refresh sets the streak and its notice.
            string[] refreshes = { "{ \"m_bReason\": 2, \"m_dwCoundown\": 30 }",
                "{ \"m_bReason\": 4, \"m_wStreak\": 3, \"m_bNotify\": 1, \"m_szGodName\": \"Mordred\" }", "{ \"m_bReason\": 5 }",
                "{ \"m_bReason\": 6, \"m_treasureRefresh\": { \"m_bCount\": 2 } }", "{ \"m_bReason\": 11, \"m_bLordBossNotify\": 1 }",
                "{ \"m_bReason\": 12, \"m_dwSceneOwner\": 9 }", "{ \"m_bReason\": 0, \"m_bState\": 1 }",
                "{ \"m_bReason\": 8, \"m_worldbossRefresh\": { \"m_dwGold\": 50 } }", "{ \"m_bReason\": 10, \"m_battlefieldRefresh\": { \"m_bReason\": 3, \"m_wContribution3\": 7, \"m_wCopper3\": 90 } }" };
            var then = new System.Collections.Generic.List<string> { "CMD_MAPEVENT_LOADSC" };
            for (int i = 0; i < refreshes.Length; i++)
            {
                // The #i suffix lets one message name store several replies, one per refresh,
                // named in the then list in the order they are sent.
                Answer("CMD_DUNGEON_REFRESHSC#" + i, refreshes[i]);
                then.Add("CMD_DUNGEON_REFRESHSC#" + i);
            }
            Answer("CMD_DUNGEON_QUICK_REVIVESC", "{ \"m_dwObjectID\": 301 }");
            then.Add("CMD_DUNGEON_QUICK_REVIVESC");
            // the refreshes that the dungeon's play sends, each of another reason
            GameServer.World["then"]["CMD_WORLDMAP_WARPCS#20003"] = new JsonArray(then.Select(t => (JsonNode)t).ToArray());
            var (output, err) = Play("arthur", IntoDungeon(3).Append((Action)(() =>
                {
                    seen[0] = Dungeon();
                    seen[1] = UIStreakControl.Instance.Streak + " " + UIStreakControl.Instance.notifyLabel.text + " " + Player.Find("MainUI/PVPLordBossUIView").GetComponent<PVPLordBossUIView>().settleLabel.text;
                })).ToArray());
            // Owner 9 instead of the 5 seen in the plain dungeon test shows the reason-12 refresh
            // was applied.
            Assert.Equal("DungeonState type 2 owner 9", seen[0]);
            // The streak count, the streak notice and the lord boss settle label, joined by
            // spaces.
            Assert.Equal("3 Mordred won 3 in a row! The lord is defeated!", seen[1]);
            Assert.Contains("Notify: No HP potions to recover with.", output);
            Assert.Contains("Notify: New treasures appeared in the dungeon.", output);
            Assert.Contains("Notify: You have no Star Stone to revive with.", output);
            Assert.Contains("This round of the world boss gave you 50 coins.", output);
            Assert.Contains("The battlefield gave you 7 contribution and 90 copper.", output);
            Assert.True(err == "", err);
        }

        [Fact]
        public void ACheckerDungeonShowsTheCheckersTeamHpBar()
        {
            string seen = null;
            // the pet's info comes again before the dungeon's scene is loaded
            GameServer.World["then"]["CMD_WORLDMAP_WARPCS#20001"] = new JsonArray("CMD_MIRACLE_INFOSC#pet", "CMD_MAPEVENT_LOADSC#checker");
            // the server list names the account a game master on the first server
            GameServer.World["CMD_SERVER_LISTSC"]["m_servers"][0]["m_bGMAccount"] = 1;
            var (output, err) = Play("arthur", IntoDungeon(1).Append((Action)(() =>
            {
                CharacterBarHUD bar = Module<DungeonModule>.Instance.Checker.GetComponent<CharacterBarHUD>();
                // VipSign's sprite name ends the string, so the game-master flag set on the server
                // list shows up as GM.
                seen = Dungeon() + " " + bar.CurHP + "/" + bar.MaxHP + " " + bar.hpBar.gameObject.activeSelf + " " + bar.CharacterBar.activeSelf
                    + " " + Player.Find("CheckerMap0001/Checker/CharacterBar/VipSign").GetComponent<UISprite>().spriteName;
            })).Append("tree CheckerMap0001/PetRoot").ToArray());
            // the master's 640/900 and his partner's in the active formation, Percival's 600/600; the game master's sign
            Assert.Equal("DungeonState type 1 owner 0 1240/1500 True True GM", seen);
            // the checker's pet goes under the scene's pet root
            Assert.Contains("PetRoot\n  Pet_1(Clone) [Pet", output);
            Assert.True(err == "", err);
        }

        [Fact]
        public void BossAdviceShowsInAnEliteDungeonAndOpensTheBossScreen()
        {
            string[] seen = new string[2];
            const string Advise = "MainUI/BossAdvise";
            // The first Action runs before the dungeon is entered, so the advice label's enabled
            // flag is read once outside the dungeon and once after the click inside it. The second
            // Action also records whether RecommendBossUI opened and that the state is still
            // DungeonState.
            var (output, err) = Play("arthur", new object[] { (Action)(() =>
                    seen[0] = Player.Find(Advise).GetComponent<BossAdvise>().label.enabled + " ") }.Concat(IntoDungeon(3)).Concat(new object[] { "click " + Advise, (Action)(() =>
                {
                    BossAdvise advise = Player.Find(Advise).GetComponent<BossAdvise>();
                    seen[0] += advise.label.enabled + " " + advise.label.text + " " + advise.background.spriteName;
                    seen[1] = MainUI.Instance.GetUIBlock("RecommendBossUI").Opened + " " + StateManager.Instance.CurrentStateName;
                }) }).ToArray());
            Assert.Equal("False True Boss eliteEntrance", seen[0]);
            Assert.Equal("True DungeonState", seen[1]);
            Assert.True(err == "", err);
        }

        [Fact]
        public void ALostBattleMakesTheRightSideTheWinners()
        {
            string seen = null;
            // m_bResult 0 makes the fight end as a loss for the left side.
            Answer("CMD_FIGHT_FINSC", "{ \"m_bResult\": 0 }");
            // Samples every frame until fighter 9 holds a Winner, then records whether fighter 0
            // holds one too, with the left side's name and the right side's level. If the right
            // side never wins, seen stays null.
            var (output, err) = Play("squire", Enumerable.Range(0, 1400).SelectMany(i => new object[] { "frames 1", (Action)(() =>
            {
                BattlePlayerManager mgr = Module<BattleModule>.Instance?.PlayerMgr;
                if (mgr?.GetGameObjectByID(9)?.GetComponent<Winner>() != null)
                    seen = (mgr.GetGameObjectByID(0).GetComponent<Winner>() != null) + " " + mgr.GetBattlePartInfo().LeftPartName + " " + mgr.GetBattlePartInfo().RightPartLevel;
            }) }).ToArray());
            Assert.Equal("False Hero 12", seen);
            Assert.True(err == "", err);
        }
    }
}
