/*
 * Plays whole sessions through the world map, dungeon walking, sweeping, elite chapters and the
 * army-group map. Each test is a single Play call that starts BootScene, signs in, creates a role
 * for any account but arthur, runs the steps and quits the player in a finally block. Action steps
 * read module and scene state mid-run into local arrays, which are asserted once Play returns.
 * Other Actions change the server's replies between steps through Answer or GameServer.World. Play
 * returns stdout and stderr together, and each test checks stderr last, after its other
 * assertions.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Assets.Core;
using Assets.GameLogic.GameModules.Worldmap;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world map, warps, auto battle, elite copies and the army-group map, against the server stand-in.</summary>
    public class WorldmapTests : IDisposable
    {
        /// <summary>
        /// Map and AG are the world map and army-group entry panels, and Box is the shared message
        /// box.
        /// </summary>
        const string Map = "MainUI/WorldMap", AG = "MainUI/TransitionAGImperialUI", Box = "UIMsgCenter/MessageBox";

        public WorldmapTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            // The player is not quit here because every Play already quits it in its finally
            // block.
            GameServer.Stop();
        }

        static WorldmapModule World
        {
            // The running WorldmapModule, read by Action steps for map, item and sweep state.
            get { return Module<WorldmapModule>.Instance; }
        }

        /// <summary>Logs in to the main city as arthur (the stock role: 100 strength, 500 crystals, in no army group until it founds one, the founding
        /// steps below) or as a new account whose poor role (no strength, no crystals) is created; then the steps: a player command or code reading what is shown.</summary>
        static (string Out, string Err) Play(string account, params object[] steps)
        {
            // Role creation for a new account: the warrior class, a random name, creation, then
            // sixty frames for what follows to load.
            string[] create = { "frames 2", "click CreateRoleUI/Warrior", "send CreateRoleUI RadomName", "frames 1", "send CreateRoleUI OnCreate", "frames 60" };
            return Harness.Capture(() =>
            {
                try
                {
                    Player.Start("BootScene");
                    // Steps run in this order: ten frames, sign-in, ten frames, the creation steps
                    // unless the account is arthur, then the test's own steps. A nested array is
                    // not flattened here, so tests join Found with their own steps into one array.
                    foreach (object step in new object[] { "frames 10" }.Concat(Harness.SignIn(account)).Append("frames 10").Concat(account == "arthur" ? new string[0] : create).Concat(steps)) Harness.Step(step);
                }
                finally
                {
                    // Quitting in finally shuts the player down even when a step throws, before
                    // Capture returns the output.
                    Player.Quit();
                }
            });
        }

        const string Info = "MainUI/ArmyGroupInfo", Open = "click MainUI/ButtonController/Buttons/WorldMap";
        /// <summary>
        /// Founds the army group Camelot Guard: it fills the name, picks a sign and a colour, sends
        /// Verify and waits five frames for the answer.
        /// </summary>
        static readonly object[] Found = { "click MainUI/ButtonController/Buttons/ArmyGroupInfo", "input " + Info + "/NameBox Camelot Guard",
            "click " + Info + "/SignSelect/Sign3", "click " + Info + "/ColorSelect/Color4", "send " + Info + " Verify", "frames 5" };

        static bool Active(string path)
        {
            // activeSelf is the object's own flag, so it can be true while a parent is hidden.
            return Player.Find(path).activeSelf;
        }

        static void Answer(string message, string json)
        {
            // Replaces the whole reply for that message, so later requests of that kind get this
            // JSON until the entry is set again.
            GameServer.World[message] = JsonNode.Parse(json);
        }

        [Fact]
        public void WorldMapTellsOpenLockedAndSweepableMapsApart()
        {
            bool[] seen = new bool[6];
            // The first Action runs after tile 1 is chosen. Tile 2 shows a lock and tile 1 does
            // not, the sweep button shows, and 20001 is open and sweepable while 20002 is not
            // open.
            var (output, err) = Play("arthur", Open, "frames 5", "click " + Map + "/MapTiles1", (Action)(() =>
            {
                seen[0] = Active(Map + "/MapTiles2/lockMark");
                seen[1] = Active(Map + "/MapTiles1/lockMark");
                seen[2] = Active(Map + "/AutoDoAllUpBtn");
                seen[3] = World.GetSceneMap(20001).Sweepable && World.GetSceneMap(20001).Open && !World.GetSceneMap(20002).Open;
            }), "tree " + Map + "/tipsUp", "click " + Map + "/MapTiles2", (Action)(() => seen[4] = Active(Map + "/AutoDoAllUpBtn")));
            // Choosing tile 2 afterwards hides the sweep button, so seen[4] is false.
            Assert.Contains("in  17500 CMD_WORLDMAP_INFOCS", output);
            Assert.Contains("\"Green Hills\"", output);
            Assert.Contains("\"Bandits roam\"", output);
            Assert.Equal(new[] { true, false, true, true, false, false }, seen);
            Assert.Equal("", err);
        }

        static string Where()
        {
            // Gives the state name and current map ID, such as "DungeonState 20001" inside a
            // dungeon or "InMainCityState 10001" in the city.
            return StateManager.Instance.CurrentStateName + " " + World.CurrentMap.Id;
        }

        [Fact]
        public void WarpToAMapAndBackChangesTheStateAndARefusedWarpGoesBackToTheCity()
        {
            string[] at = new string[3];
            const string Enter = "click " + Map + "/EnterBtn";
            // Tile 2 is tried first and refused as locked. Tile 1 then enters dungeon 20001, and
            // tile 0 goes back to the city. The warp reply is set to result 1 just before the
            // third Enter and set back to {} three frames later.
            var (output, err) = Play("arthur", Open, "frames 5", "click " + Map + "/MapTiles2", Enter, "click " + Map + "/MapTiles1", Enter, "frames 5",
                (Action)(() => at[0] = Where()), "click " + Map + "/MapTiles0", Enter, "frames 5",
                (Action)(() => { at[1] = Where(); Answer("CMD_WORLDMAP_WARPSC", "{\"m_bResult\": 1}"); }), "click " + Map + "/MapTiles1", Enter, "frames 3",
                (Action)(() => Answer("CMD_WORLDMAP_WARPSC", "{}")), "frames 5", (Action)(() => at[2] = Where()));
            Assert.Contains("Notify: This map is still locked", output);
            Assert.Equal(new[] { "DungeonState 20001", "InMainCityState 10001", "InMainCityState 10001" }, at);
            // Taking the text from the last warp request to 20001 leaves only the refused attempt:
            // a failed reply, then a warp request back to 10001.
            string refused = output.Substring(output.LastIndexOf("CMD_WORLDMAP_WARPCS {\"m_dwMapID\":20001"));
            Assert.Contains("CMD_WORLDMAP_WARPSC {\"m_bResult\":1,\"m_dwMapID\":20001", refused);
            Assert.Contains("CMD_WORLDMAP_WARPCS {\"m_dwMapID\":10001", refused);
            Assert.Equal("", err);
        }

        /// <summary>Where the checker and the team hovering over it stand in the dungeon scene, and whether the pad is shown.</summary>
        static string Walk(string scene)
        {
            // Positions are rounded to two decimals, so a checker and team both at x 3 with the
            // pad shown read "3 3 True".
            return Math.Round(Player.Find(scene + "/Checker").transform.position.x, 2) + " " + Math.Round(Player.Find(scene + "/HoverTeam").transform.position.x, 2) + " " + Active("MainUI/VirtualPad");
        }

        [Fact]
        public void ThePadWalksTheCheckerAlongTheDungeonsNodesAndLandsOnTheEvent()
        {
            const string Enter = "click " + Map + "/EnterBtn", Pad = "send MainUI/VirtualPad OnDirection ";
            string[] at = new string[6];
            bool[] city = new bool[5];
            // Each Walk runs after a set number of frames. In 20003, Right moves the checker from
            // 0 to 3, a second Right leaves it at 3, and Left then Center bring it to 2. In 20001,
            // Right takes it from 0 to 3.
            var (output, err) = Play("arthur", (Action)(() => city[0] = Active("MainUI/VirtualPad")), Open, "frames 5", "click " + Map + "/MapTiles3", Enter, "frames 10",
                (Action)(() => at[0] = Walk("CheckerMap0003")), Pad + "Right", "frames 100", (Action)(() => at[1] = Walk("CheckerMap0003")),
                Pad + "Right", "frames 40", (Action)(() => at[2] = Walk("CheckerMap0003")), Pad + "Left", "frames 25", Pad + "Center", "frames 60",
                (Action)(() => at[3] = Walk("CheckerMap0003")), "click " + Map + "/MapTiles1", Enter, "frames 10", (Action)(() => at[4] = Walk("CheckerMap0001")),
                Pad + "Right", "frames 100", (Action)(() => at[5] = Walk("CheckerMap0001")),
                // the map closed, the dungeon's folded bar is unfolded by its fold button to reach the map and the city, which unfolds it
                "click " + Map + "/MsgBtnClose", "frames 5", Open, "click MainUI/ButtonController/FoldBtn", Open, "frames 5", "click " + Map + "/MapTiles0", Enter, "frames 10",
                (Action)(() => city[1] = Active("MainUI/VirtualPad")), (Action)(() => city[2] = Active("MainUI/ButtonController/Buttons")),
                "click MainUI/ButtonController/FoldBtn", (Action)(() => city[3] = Active("MainUI/ButtonController/Buttons")),
                "click MainUI/ButtonController/FoldBtn", (Action)(() => city[4] = Active("MainUI/ButtonController/Buttons")));
            Assert.Equal(new[] { "0 0 True", "3 3 True", "3 3 True", "2 2 True", "0 0 True", "3 3 True" }, at);
            // The pad is hidden in the city at the start and after the return. The button bar
            // shows on arrival, and each FoldBtn click hides or shows it in turn.
            Assert.Equal(new[] { false, false, true, false, true }, city);
            // The first Open after closing the map finds the WorldMap button hidden in the folded
            // dungeon bar, so it prints "not shown" until FoldBtn unfolds the bar.
            Assert.Contains("not shown MainUI/ButtonController/Buttons/WorldMap", output);
            // Searching after that refusal shows that the city was entered later, through the
            // second Open.
            Assert.Contains("In main city state entered.", output.Substring(output.IndexOf("not shown MainUI/ButtonController/Buttons/WorldMap")));
            // the event on node 2 of 20003, landed on going there and back; none in 20001
            Assert.Equal(2, Regex.Matches(output, "Landed on event 1 at node 2").Count);
            Assert.Equal("", err);
        }

        [Fact]
        public void SixRoundsSweptAcceleratedStoppedAndTheGainsCounted()
        {
            // Slots hold the counts of items 301 and 4001, GetItemsCount, whether auto battle
            // still runs after finishing, and the map entered last.
            int[] counts = new int[5];
            // the sweep button hidden until a tile is chosen; the map closed with the panel open, then both opened again
            var (output, err) = Play("arthur", Open, "frames 5", "click " + Map + "/AutoDoAllUpBtn", "click " + Map + "/MapTiles1", "click " + Map + "/AutoDoAllUpBtn", "frames 3",
                "click " + Map + "/MsgBtnClose", "frames 3", Open, "frames 5", "click " + Map + "/MapTiles1", "click " + Map + "/AutoDoAllUpBtn", "frames 3",
                "click " + Map + "/checkBoxControl/Result2", "send " + Map + " AutoBattleStart", "frames 3", "tree " + Map + "/AutoDoAll",
                "send " + Map + " AutoBattleAccelerate", "send " + Box + " OnYes", "frames 3", "send " + Map + " AutoBattleEnd", "frames 6", "tree " + Map + "/AutoDoAll/GainLabel",
                (Action)(() => { counts[0] = World.GetItemCount(301); counts[1] = World.GetItemCount(4001); counts[2] = World.GetItemsCount(); }),
                "send " + Map + " AutoBattleFinish", "frames 3", (Action)(() => counts[3] = World.IsAutoBattle ? 1 : 0),
                // the panel's close shows Enter again; a second opening and closing leaves one handler for each answer
                "click " + Map + "/AutoDoAll/CloseBtn", "click " + Map + "/MapTiles1", "click " + Map + "/AutoDoAllUpBtn", "click " + Map + "/AutoDoAll/CloseBtn",
                "click " + Map + "/MapTiles1", "click " + Map + "/AutoDoAllUpBtn", "frames 3", "send " + Map + " AutoBattleStart", "frames 3", "send " + Map + " AutoBattleEnd", "frames 3",
                "click " + Map + "/AutoDoAll/CloseBtn", "click " + Map + "/EnterBtn", "frames 5", (Action)(() => counts[4] = (int)World.CurrentMap.Id));
            Assert.Contains("1 x2\n", output);
            Assert.Contains("2 x1\n", output);
            // With Result2 checked, the start request carries six rounds for map 20001 alone.
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":0,\"m_bIsElite\":0,\"m_dwRounds\":6,\"m_dwMapIds_arraylen\":1,\"m_dwMapIds\":[20001]", output);
            Assert.Contains("TimeLabel [UILabel] \"10:00 left\"", output);
            // Accelerating asks for 10 gold, and answering Yes sends the request with action 4
            // checked next.
            Assert.Contains("MsgBox: Finish at once for 10 gold?", output);
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":4", output);
            Assert.Contains("\"Coins 500, clovers 2, exp 300, contribution 0, popularity 1, items 2\"", output);
            // counts[3] is 0 because IsAutoBattle is false after AutoBattleFinish. counts[4] of
            // 20001 shows that Enter still goes to the chosen tile after the panel closes.
            Assert.Equal(new[] { 2, 1, 2, 0, 20001 }, counts);
            // The text after the last request with action 1 covers only the second sweep. Actions
            // 0, 5 and 2 each appearing once there show that opening and closing the panel twice
            // did not send any of them twice.
            string again = output.Substring(output.LastIndexOf("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":1"));
            foreach (int action in new[] { 0, 5, 2 })
            {
                Assert.Single(Regex.Matches(again, "in  17505 CMD_WORLDMAP_AUTOBATTLECS \\{\"m_bAction\":" + action));
            }
            // The first AutoDoAllUpBtn click, made before any tile was chosen, found the button
            // hidden.
            Assert.Contains("not shown " + Map + "/AutoDoAllUpBtn", output);
            // Action 2 goes out once for each of the two sweeps.
            Assert.Equal(2, Regex.Matches(output, "in  17505 CMD_WORLDMAP_AUTOBATTLECS \\{\"m_bAction\":2").Count);
            Assert.Equal("", err);
        }

        [Fact]
        public void APoorRoleIsRefusedTheSweepForStrengthBuysSomeAndIsAskedToRechargeToFinishAnEliteSweep()
        {
            // bob has no strength, so starting the six-round sweep raises the strength question.
            // The first OnBuy reaches the buy box while it is hidden, and only the second, after
            // Yes, sends a purchase.
            var (output, err) = Play("bob", "send MainUI/MasterInfo/BuySPBox OnBuy", Open, "frames 5", "click " + Map + "/MapTiles1", "click " + Map + "/AutoDoAllUpBtn", "frames 3",
                "click " + Map + "/checkBoxControl/Result2", "send " + Map + " AutoBattleStart", "click " + Box + "/Yes", "send MainUI/MasterInfo/BuySPBox OnBuy", "frames 3",
                "click " + Map + "/blackhole", "frames 3",
                "click MainUI/EliteDungeonUI/SweepBtn", "frames 3", "send " + Map + " AutoBattleStart", "frames 3", "send " + Map + " AutoBattleAccelerate");
            Assert.Contains("MsgBox: Not enough strength. Buy some?", output);
            // The six-round ordinary sweep request never goes out for the poor role.
            Assert.DoesNotContain("\"m_bIsElite\":0,\"m_dwRounds\":6", output);
            Assert.Contains("not shown MainUI/MasterInfo/BuySPBox", output);
            Assert.Single(Regex.Matches(output, "in  12303 CMD_BENEFIT_BUYSPCS"));
            Assert.Contains("MsgBox: Finishing at once needs 10 gold. Recharge?", output);
            // Without enough gold, accelerating the elite sweep asks for a recharge and sends no
            // action 4.
            Assert.DoesNotContain("\"m_bAction\":4", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void AnUnsweepableMapAndAFullBagAreRefused()
        {
            // the auto battle opened on a sweepable map stays open when a map not yet sweepable is chosen
            var (output, err) = Play("arthur", Open, "frames 5", "click " + Map + "/MapTiles1", "click " + Map + "/AutoDoAllUpBtn", "frames 3", "click " + Map + "/MapTiles2",
                "send " + Map + " AutoBattleStart", (Action)(() => GameServer.World["CMD_WORLDMAP_AUTOBATTLESC"]["m_bResult"] = 1), "send " + Map + " AutoBattleFinish", "frames 3");
            // The panel opened for tile 1 stays open when tile 2 is chosen. Starting is then
            // refused because 20002 is not sweepable, so no start request is sent.
            Assert.Contains("Notify: This map cannot be swept yet", output);
            Assert.DoesNotContain("\"m_bAction\":0", output);
            // The Action edits m_bResult inside the existing auto-battle reply instead of
            // replacing it as Answer does, so that entry must already exist. With result 1,
            // finishing brings up the bag-full box.
            Assert.Contains("MsgBox: The bag is full. Open it?", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void EliteChaptersAreListedResetAndSwept()
        {
            bool[] btn = new bool[6];
            string ui = "MainUI/EliteDungeonUI";
            // buttons(at) returns an Action that stores ResetBtn, SweepBtn and BattleBtn
            // visibility in slots at to at + 2, so buttons(0) records chapter one and buttons(3)
            // records chapter two.
            Action buttons(int at) => () => { btn[at] = Active(ui + "/ResetBtn"); btn[at + 1] = Active(ui + "/SweepBtn"); btn[at + 2] = Active(ui + "/BattleBtn"); };
            var (output, err) = Play("arthur", Open, "frames 5", "click " + Map + "/blackhole", "frames 3", "tree " + ui, buttons(0),
                "click " + ui + "/NextChapterBtn", "tree " + ui, buttons(3), "click " + ui + "/ResetBtn", "send " + Box + " OnYes", "frames 5",
                "click " + ui + "/PreChapterBtn", "click " + ui + "/SweepBtn", "frames 3", "send " + Map + " AutoBattleStart", "frames 3");
            Assert.Contains("ChapterLabel [UILabel] \"Chapter One 1/2\"", output);
            Assert.Contains("\"Bandits to fight\n\"", output);
            Assert.Contains("ChapterLabel [UILabel] \"Chapter Two 2/2\"", output);
            Assert.Contains("\"Iron Guard done\nWolves to fight\n\"", output);
            // Chapter one shows sweep and battle but no reset; chapter two shows reset and battle
            // but no sweep.
            Assert.Equal(new[] { false, true, true, true, false, true }, btn);
            Assert.Contains("MsgBox: Reset this chapter for 50 crystals?", output);
            // Reset, after the 50-crystal question is accepted, sends both maps of chapter two.
            Assert.Contains("CMD_WORLDMAP_ELITE_RESETCS {\"m_dwMapIds_arraylen\":2,\"m_dwMapIds\":[20102,20103]", output);
            // Back in chapter one, SweepBtn sends an elite request for 20101 with zero rounds, and
            // AutoBattleStart then sends the elite start.
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":3,\"m_bIsElite\":1,\"m_dwRounds\":0,\"m_dwMapIds_arraylen\":1,\"m_dwMapIds\":[20101", output);
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":0,\"m_bIsElite\":1", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void TheBattleButtonEntersTheChaptersFirstCopyToFightWhichLoadsItsDungeonAndThenTheNextChapters()
        {
            string[] at = new string[2];
            const string ui = "MainUI/EliteDungeonUI";
            // BattleBtn warps to 20101 from chapter one and to 20103 from chapter two, and Where
            // confirms the dungeon state on each map.
            var (output, err) = Play("arthur", Open, "frames 5", "click " + Map + "/blackhole", "frames 3", "click " + ui + "/BattleBtn", "frames 5",
                (Action)(() => at[0] = Where()), "click " + ui + "/NextChapterBtn", "click " + ui + "/BattleBtn", "frames 5", (Action)(() => at[1] = Where()));
            Assert.Contains("CMD_WORLDMAP_WARPCS {\"m_dwMapID\":20101", output);
            Assert.Contains("Scene loaded: CheckerMap0101", output);
            Assert.Contains("CMD_WORLDMAP_WARPCS {\"m_dwMapID\":20103", output);
            Assert.Contains("Scene loaded: CheckerMap0103", output);
            Assert.Equal(new[] { "DungeonState 20101", "DungeonState 20103" }, at);
            Assert.Equal("", err);
        }

        [Fact]
        public void TheEliteTeachingStepPointsAtTheBlackHoleHidesAtTheAutoBattleAndEndsAsTheMapCloses()
        {
            const string Hero = "click MainUI/ButtonController/Buttons/CharactorUI", Close = "click MainUI/CharactorUI/btn_Close";
            // The hero panel is opened and closed twice before the world map opens. The auto
            // battle panel then opens over tile 1, and MiracleUI is clicked after the map closes.
            var (output, err) = Play("arthur", Hero, Close, "frames 1", Hero, Close, "frames 1", Open, "frames 5", "click " + Map + "/MapTiles1",
                "click " + Map + "/AutoDoAllUpBtn", "frames 3", "tree MainUI/Teaching", "tree " + Map + "/AutoDoAll/MapLabel",
                "click " + Map + "/MsgBtnClose", "frames 1", "click MainUI/ButtonController/Buttons/MiracleUI");
            Assert.Contains("Teaching: Tap here to enter the elite dungeon.", output);
            // An inactive _uiObject shows the teaching pointer hidden while the auto battle panel
            // is open.
            Assert.Contains("_uiObject (inactive)", output);
            Assert.Contains("MapLabel [UILabel] \"Green Hills\"", output);
            Assert.Contains("Teaching: Your pet lives here", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void TheFoundersArmyGroupMapMarksItsOwnAndNearMapsAndABidIsSentAndOneRefused()
        {
            bool[] box = new bool[2], again = new bool[2];
            short[] maps = new short[2];
            string bid = "input " + Map + "/CompeteBox/CountInput 250";
            // Found runs first, then the army-group entry opens the map. box[0] needs exactly one
            // near map with the map shown, and is then and-ed with the CompeteBox being open after
            // tile 2 is clicked.
            var (output, err) = Play("arthur", Found.Concat(new object[] { "click MainUI/ButtonController/Buttons/TransitionAGImperialUI", "frames 5",
                (Action)(() => { maps[0] = World.OwnMaps[0].BaseData.ID; maps[1] = World.NearMaps[0].BaseData.ID; box[0] = World.NearMaps.Count == 1 && Active(Map); }),
                "tree " + Map + "/MapTiles1/barLabel", "tree " + Map + "/MapTiles2/barLabel", "click " + Map + "/MapTiles1", "click " + Map + "/MapTiles2",
                (Action)(() => box[0] &= Active(Map + "/CompeteBox")), bid, "click " + Map + "/CompeteBox", "frames 5", (Action)(() => box[1] = Active(Map + "/CompeteBox")),
                (Action)(() => Answer("CMD_SSID_GANG_BIDSC", "{\"m_dwResult\": 1}")), "click " + Map + "/MapTiles2", bid, "click " + Map + "/CompeteBox", "frames 5",
                // closing the map leaves no entry open, and one click opens it again
                "click " + Map + "/MsgBtnClose", (Action)(() => again[0] = !Active(AG) && !Active(Map)), "click MainUI/ButtonController/Buttons/TransitionAGImperialUI", "frames 5",
                (Action)(() => again[1] = Active(Map)) }).ToArray());
            // OwnMaps[0] is 30101 and NearMaps[0] is 30102; their tiles read "Ours" and "Can bid".
            Assert.Equal(new short[] { 30101, 30102 }, maps);
            Assert.Contains("barLabel [UILabel] \"Ours\"", output);
            Assert.Contains("barLabel [UILabel] \"Can bid\"", output);
            // box[1] is false because clicking the CompeteBox with 250 entered sends the bid and
            // closes the box.
            Assert.Equal(new[] { true, false }, box);
            // After the map closes, neither the entry nor the map is shown, and a single click on
            // the entry opens the map again.
            Assert.Equal(new[] { true, true }, again);
            Assert.Contains("CMD_SSID_GANG_BIDCS {\"m_dwGangId\":12,\"m_dwRoleId\":10001,\"m_dwMapID\":30102,\"m_dwBids\":250", output);
            Assert.Contains("Notify: Bid placed", output);
            // The Answer step set the second bid's reply to result 1, which the client shows as
            // too few funds.
            Assert.Contains("Notify: Not enough army-group funds for this bid", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void InTheWarAnArmyGroupThatFightsForNoMapIsToldSoAndStaysOffTheMap()
        {
            bool[] open = new bool[2];
            // The reply is set under arthur's account entry. Map 30102 is owned by group 9, not by
            // group 12, the founded group in the bid request above, so this group fights for no
            // map.
            GameServer.World["accounts"]["arthur"]["CMD_SSID_GANG_BID_MAPSC"] = JsonNode.Parse("{\"m_stBidMap\": {\"m_dwMapStat\": 1, \"m_stMaps\": [{\"m_dwMapID\": 30102, \"m_dwOwnerGangID\": 9}]}}");
            var (output, err) = Play("arthur", Found.Concat(new object[] { "click MainUI/ButtonController/Buttons/TransitionAGImperialUI", "frames 5",
                (Action)(() => open[0] = Active(AG)), "send " + Box + " OnYes", (Action)(() => open[1] = Active(AG) || Active(Map)) }).ToArray());
            Assert.Contains("MsgBox: Your army group fights for no map in this war", output);
            // The entry panel shows together with the message box, and after Yes neither it nor
            // the map stays open.
            Assert.Equal(new[] { true, false }, open);
            Assert.Equal("", err);
        }
    }
}
