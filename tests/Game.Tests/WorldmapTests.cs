using System;
using System.Text.Json.Nodes;
using Assets.Core;
using Assets.GameLogic.GameModules.ActivityModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.Worldmap;
using CProto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 5: the world map, warps, auto battle, elite copies and the army-group map, against the server stand-in.</summary>
    public class WorldmapTests : IDisposable
    {
        const string UI = "UI/MainUI";
        const string Map = UI + "/WorldMap";
        const string Box = "UIMsgCenter/MessageBox";

        public WorldmapTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            GameServer.Stop();
        }

        static WorldmapModule World
        {
            get { return Module<WorldmapModule>.Instance; }
        }

        /// <summary>Boots, gives the master role (as the login would: strength, gold, VIP 2, army group 7), makes the modules
        /// that InGameState makes for the world map and lays out the main UI with the world map (what its unwritten prefab
        /// holds); then the steps: a player
        /// command (a frame takes 20 ms of real time, for the server's answers) or code.</summary>
        static (string Out, string Err) Play(uint gold, params object[] steps)
        {
            return Harness.Capture(() =>
            {
                try
                {
                    Player.Start("BootScene");
                    Run("frames 5", "open MainUI " + UI, "open TyroUI " + UI + "/TyroUI", "open QuickQuestController " + UI + "/QuickQuest", "open SceneLoading " + UI + "/SceneLoading");
                    uint[] atts = new uint[51];
                    atts[(int)CONSTANT.OBJNPC] = 30;
                    atts[(int)CONSTANT.LIFEATT_GOLD] = gold;
                    atts[(int)CONSTANT.LIFEATT_VIP] = 2;
                    atts[(int)CONSTANT.LIFEATT_GANG_ID] = 7;
                    Module<CharacterManager>.Instance.SetMasterRole(new RoleInfo { m_base = new SimpleRoleBase { m_dwRoleID = 10001 }, m_atts_arraylen = 51, m_atts = atts });
                    Module<ArmyGroupManager>.Create();
                    Module<MonsterGroupMgr>.Create();
                    Module<ActivityManager>.Create();
                    Module<WorldmapModule>.Create();
                    Run("frames 10");
                    Transform ui = MainUI.Instance.transform;
                    WorldMapView view = Block<WorldMapView>(ui, "WorldMap");
                    view.OldObjt = new GameObject[0];
                    view.NewObjt = new GameObject[0];
                    view.AutoDoAll.AddComponent<AutoBattle>();
                    int i = 0;
                    foreach (int id in System.Linq.Enumerable.Concat(new[] { 0 }, System.Linq.Enumerable.Range(20001, 54)))
                    {
                        WorldMapTile tile = new GameObject("Tile" + id).AddComponent<WorldMapTile>();
                        tile.transform.parent = view.transform;
                        tile.mapID = id;
                        view.MapTiles[i++] = tile;
                    }
                    Block<EliteDungeonView>(ui, "EliteDungeonUI");
                    foreach (object step in steps) Harness.Step(step);
                }
                finally
                {
                    Player.Quit();
                    Module<WorldmapModule>.Destroy();
                    Module<ActivityManager>.Destroy();
                    Module<MonsterGroupMgr>.Destroy();
                    Module<ArmyGroupManager>.Destroy();
                }
            });
        }

        static void Run(params string[] commands)
        {
            foreach (string c in commands) Harness.Step(c);
        }

        /// <summary>A closed UI block of the main UI holding view T.</summary>
        static T Block<T>(Transform ui, string name) where T : Component
        {
            GameObject g = new GameObject(name);
            g.SetActive(false);
            g.transform.parent = ui;
            g.AddComponent<UIBlock>();
            return g.AddComponent<T>();
        }

        static bool Active(string path)
        {
            return Player.Find(path).activeSelf;
        }

        static void Answer(string message, string json)
        {
            GameServer.World[message] = JsonNode.Parse(json);
        }

        [Fact]
        public void WorldMapTellsOpenLockedAndSweepableMapsApart()
        {
            bool[] seen = new bool[6];
            var (output, err) = Play(0, "send " + UI + " ToggleUIBlock WorldMap", "frames 5", "click " + Map + "/Tile20001", (Action)(() =>
            {
                seen[0] = Active(Map + "/Tile20002/lockMark");
                seen[1] = Active(Map + "/Tile20001/lockMark");
                seen[2] = Active(Map + "/AutoDoAllUpBtn");
                seen[3] = World.GetSceneMap(20001).Sweepable && World.GetSceneMap(20001).Open && !World.GetSceneMap(20002).Open;
            }), "tree " + Map + "/tipsUp", "click " + Map + "/Tile20002", (Action)(() => seen[4] = Active(Map + "/AutoDoAllUpBtn")));
            Assert.Contains("in  17500 CMD_WORLDMAP_INFOCS", output);
            Assert.Contains("\"Green Hills\"", output);
            Assert.Contains("\"Bandits roam\"", output);
            Assert.Equal(new[] { true, false, true, true, false, false }, seen);
            Assert.Equal("", err);
        }

        static string Where()
        {
            return StateManager.Instance.CurrentStateName + " " + World.CurrentMap.Id;
        }

        [Fact]
        public void WarpToAMapAndBackChangesTheStateAndARefusedWarpGoesBackToTheCity()
        {
            string[] at = new string[4];
            var (output, err) = Play(0, (Action)(() => StateManager.Instance.PushState("InGameState")), "frames 5",
                "send " + UI + " ToggleUIBlock WorldMap", "frames 5", "click " + Map + "/Tile20002", "send " + Map + " OnEnterMap",
                "click " + Map + "/Tile20001", "send " + Map + " OnEnterMap", "frames 5", (Action)(() => { at[0] = Where(); World.ReWarp(3); }), "frames 5",
                (Action)(() => { at[1] = Where(); World.WarpMainCity(); }), "frames 5",
                (Action)(() => { at[2] = Where(); Answer("CMD_WORLDMAP_WARPSC", "{\"m_bResult\": 1}"); World.Warp(20002, 0); }), "frames 3",
                (Action)(() => Answer("CMD_WORLDMAP_WARPSC", "{}")), "frames 5", (Action)(() => at[3] = Where()));
            Assert.Contains("Notify: This map is still locked", output);
            Assert.Contains("CMD_WORLDMAP_WARPCS {\"m_dwMapID\":20001,\"m_dwNodeID\":3,", output);
            Assert.Equal(new[] { "DungeonState 20001", "DungeonState 20001", "InMainCityState 10001", "InMainCityState 10001" }, at);
            string refused = output.Substring(output.IndexOf("CMD_WORLDMAP_WARPCS {\"m_dwMapID\":20002"));
            Assert.Contains("CMD_WORLDMAP_WARPSC {\"m_bResult\":1,\"m_dwMapID\":20002", refused);
            Assert.Contains("CMD_WORLDMAP_WARPCS {\"m_dwMapID\":10001", refused);
            Assert.Equal("", err);
        }

        [Fact]
        public void AutoBattleStartsAcceleratesStopsAndCountsTheGains()
        {
            int[] counts = new int[4];
            var (output, err) = Play(100, "send " + UI + " ToggleUIBlock WorldMap", "frames 5", "click " + Map + "/Tile20001", "send " + Map + " OnAutoDoAll", "frames 3",
                "send " + Map + " AutoBattleStart", "frames 3", "tree " + Map + "/AutoDoAll",
                (Action)(() => GameServer.World["CMD_WORLDMAP_AUTOBATTLESC"]["m_dwCostTime"] = 0), "send " + Map + " AutoBattleAccelerate", "send " + Box + " OnYes", "frames 3",
                "send " + Map + " AutoBattleEnd", "frames 6", "tree " + Map + "/AutoDoAll/GainLabel",
                (Action)(() => { counts[0] = World.GetItemCount(301); counts[1] = World.GetItemCount(4001); counts[2] = World.GetItemsCount(); }),
                "send " + Map + " AutoBattleFinish", "frames 3", (Action)(() => counts[3] = World.IsAutoBattle ? 1 : 0));
            Assert.Contains("1 x2\n", output);
            Assert.Contains("2 x1\n", output);
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":0,\"m_bIsElite\":0,\"m_dwRounds\":1,\"m_dwMapIds_arraylen\":1,\"m_dwMapIds\":[20001]", output);
            Assert.Contains("TimeLabel [UILabel] \"10:00 left\"", output);
            Assert.Contains("MsgBox: Finish at once for 10 gold?", output);
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":4", output);
            Assert.Contains("\"Coins 500, clovers 2, exp 300, contribution 0, popularity 1, items 2\"", output);
            Assert.Equal(new[] { 2, 1, 2, 0 }, counts);
            Assert.Equal("", err);
        }

        [Fact]
        public void TooLittleGoldToSpeedUpAsksToRecharge()
        {
            var (output, err) = Play(5, "send " + UI + " ToggleUIBlock WorldMap", "frames 5", "click " + Map + "/Tile20001", "send " + Map + " OnAutoDoAll", "frames 3",
                "send " + Map + " AutoBattleStart", "frames 3", "send " + Map + " AutoBattleAccelerate");
            Assert.Contains("MsgBox: Finishing at once needs 10 gold. Recharge?", output);
            Assert.DoesNotContain("\"m_bAction\":4", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void UnsweepableMapTooLittleStrengthAndAFullBagAreRefused()
        {
            var (output, err) = Play(0, "send " + UI + " ToggleUIBlock WorldMap", "frames 5", "click " + Map + "/Tile20002", "send " + Map + " OnAutoDoAll", "frames 3",
                "send " + Map + " AutoBattleStart", "click " + Map + "/Tile20001", "set " + Map + "/checkBoxControl CheckBoxControl Selected Result3",
                "send " + Map + " AutoBattleStart", (Action)(() => GameServer.World["CMD_WORLDMAP_AUTOBATTLESC"]["m_bResult"] = 1), "send " + Map + " AutoBattleFinish", "frames 3");
            Assert.Contains("Notify: This map cannot be swept yet", output);
            Assert.Contains("MsgBox: Not enough strength. Buy some?", output);
            Assert.DoesNotContain("\"m_bAction\":0", output);
            Assert.Contains("MsgBox: The bag is full. Open it?", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void EliteChaptersAreListedResetAndSwept()
        {
            bool[] btn = new bool[9];
            string ui = UI + "/EliteDungeonUI";
            Action buttons(int at) => () => { btn[at] = Active(ui + "/ResetBtn"); btn[at + 1] = Active(ui + "/SweepBtn"); btn[at + 2] = Active(ui + "/BattleBtn"); };
            var (output, err) = Play(0, "send " + UI + " ToggleUIBlock WorldMap", "frames 5", "click " + Map + "/blackHole", "frames 3", "tree " + ui, buttons(0),
                "send " + ui + " OnNextChapter", "tree " + ui, buttons(3), "send " + ui + " OnReset",
                (Action)(() => GameServer.World["CMD_WORLDMAP_ELITEINFOSC"]["m_dwStat"] = new JsonArray(1, 1)), "send " + Box + " OnYes", "frames 5", buttons(6),
                "send " + ui + " OnPreChapter", "send " + ui + " OnSweep", "frames 3", "send " + Map + " AutoBattleStart", "frames 3");
            Assert.Contains("ChapterLabel [UILabel] \"Chapter One 1/2\"", output);
            Assert.Contains("\"Bandits to fight\n\"", output);
            Assert.Contains("ChapterLabel [UILabel] \"Chapter Two 2/2\"", output);
            Assert.Contains("\"Iron Guard done\n\"", output);
            Assert.Equal(new[] { false, true, true, true, false, false, false, false, true }, btn);
            Assert.Contains("MsgBox: Reset this chapter for 50 crystals?", output);
            Assert.Contains("CMD_WORLDMAP_ELITE_RESETCS {\"m_dwMapIds_arraylen\":1,\"m_dwMapIds\":[20102]", output);
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":3,\"m_bIsElite\":1,\"m_dwRounds\":0,\"m_dwMapIds_arraylen\":1,\"m_dwMapIds\":[20101", output);
            Assert.Contains("CMD_WORLDMAP_AUTOBATTLECS {\"m_bAction\":0,\"m_bIsElite\":1", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void ArmyGroupMapShowsOwnAndNearMapsAndABidIsAnswered()
        {
            bool[] box = new bool[2];
            short[] maps = new short[2];
            string bid = "input " + Map + "/CompeteBox/CountInput 250";
            Answer("CMD_SSID_GANG_INFOSC", "{\"m_stGang\": {\"m_dwLvl\": 2}}");
            var (output, err) = Play(0, "open UIBlock " + UI + "/TransitionAGImperialUI", "open TransitionAGImperialView " + UI + "/TransitionAGImperialUI",
                "send " + UI + " ToggleUIBlock TransitionAGImperialUI", "frames 5",
                (Action)(() => { maps[0] = World.OwnMaps[0].BaseData.ID; maps[1] = World.NearMaps[0].BaseData.ID; box[0] = World.NearMaps.Count == 1 && Active(Map); }),
                "tree " + Map + "/Tile20001/barLabel", "tree " + Map + "/Tile20002/barLabel", "click " + Map + "/Tile20001", "click " + Map + "/Tile20002",
                (Action)(() => box[0] &= Active(Map + "/CompeteBox")), bid, "click " + Map + "/CompeteBox", "frames 5", (Action)(() => box[1] = Active(Map + "/CompeteBox")),
                (Action)(() => Answer("CMD_SSID_GANG_BIDSC", "{\"m_dwResult\": 1}")), "click " + Map + "/Tile20002", bid, "click " + Map + "/CompeteBox", "frames 5");
            Assert.Equal(new short[] { 30101, 30102 }, maps);
            Assert.Contains("barLabel [UILabel] \"Ours\"", output);
            Assert.Contains("barLabel [UILabel] \"Can bid\"", output);
            Assert.Equal(new[] { true, false }, box);
            Assert.Contains("CMD_SSID_GANG_BIDCS {\"m_dwGangId\":7,\"m_dwRoleId\":10001,\"m_dwMapID\":30102,\"m_dwBids\":250", output);
            Assert.Contains("Notify: Bid placed", output);
            Assert.Contains("Notify: Not enough army-group funds for this bid", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void InTheWarAnArmyGroupThatFightsForNoMapIsToldSoAndStaysOffTheMap()
        {
            bool[] open = new bool[2];
            Answer("CMD_SSID_GANG_BID_MAPSC", "{\"m_stBidMap\": {\"m_dwMapStat\": 1, \"m_stMaps\": [{\"m_dwMapID\": 30102, \"m_dwOwnerGangID\": 9}]}}");
            var (output, err) = Play(0, "open UIBlock " + UI + "/TransitionAGImperialUI", "open TransitionAGImperialView " + UI + "/TransitionAGImperialUI",
                "send " + UI + " ToggleUIBlock TransitionAGImperialUI", "frames 5", (Action)(() => open[0] = Active(UI + "/TransitionAGImperialUI")),
                "send " + Box + " OnYes", (Action)(() => open[1] = Active(UI + "/TransitionAGImperialUI") || Active(Map)));
            Assert.Contains("MsgBox: Your army group fights for no map in this war", output);
            Assert.Equal(new[] { true, false }, open);
            Assert.Equal("", err);
        }
    }
}
