using System;
using Assets.Core;
using Assets.GameLogic.GameModules.ActivityModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.BattleModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.Worldmap;
using CProto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 6: battles and dungeons, against the server stand-in.</summary>
    public class BattleTests : IDisposable
    {
        const string UI = "UI/MainUI";

        public BattleTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            GameServer.Stop();
        }

        /// <summary>Boots, gives the master role (temp role: tempRole), makes the world map's modules; then the steps.</summary>
        static (string Out, string Err) Play(uint tempRole, params object[] steps)
        {
            return Harness.Capture(() =>
            {
                try
                {
                    Player.Start("BootScene");
                    Run("frames 5", "open MainUI " + UI, "open TyroUI " + UI + "/TyroUI", "open SceneLoading " + UI + "/SceneLoading");
                    uint[] atts = new uint[51];
                    atts[(int)CONSTANT.LIFEATT_IS_TEMP_ROLE] = tempRole;
                    atts[(int)CONSTANT.LIFEATT_HP] = 640;
                    atts[(int)CONSTANT.LIFEATT_HPMAX] = 900;
                    Module<CharacterManager>.Instance.SetMasterRole(new RoleInfo { m_base = new SimpleRoleBase { m_dwRoleID = 10001 }, m_atts_arraylen = 51, m_atts = atts });
                    Module<ArmyGroupManager>.Create();
                    Module<MonsterGroupMgr>.Create();
                    Module<ActivityManager>.Create();
                    StateManager.Instance.PushState("InGameState");
                    Module<WorldmapModule>.Create();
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

        /// <summary>What the battle shows: the formation grid, each fighter's HP bar, anger bar and hit effects, the battle screen's labels.</summary>
        static string Stage()
        {
            BattleModule battle = Module<BattleModule>.Instance;
            BattlePlayerManager mgr = battle == null ? null : battle.PlayerMgr;
            if (mgr == null || mgr.GetGameObjectByID(0) == null) return "";
            string seen = "formation " + mgr.battleSceneRoot.Find("4").gameObject.activeSelf;
            foreach (uint id in new uint[] { 0, 9 })
            {
                GameObject fighter = mgr.GetGameObjectByID(id);
                CharacterBarHUD bar = fighter.GetComponent<CharacterBarHUD>();
                seen += "; " + fighter.name + " " + bar.CurHP + "/" + bar.MaxHP + " " + bar.hpBar.sliderValue + " anger " + bar.mpBar.sliderValue;
                foreach (Transform t in fighter.GetComponentsInChildren<Transform>(true))
                    if (t.name.EndsWith("(Clone)")) seen += " " + t.name;
                if (fighter.GetComponent<Winner>() != null) seen += " wins";
            }
            return seen;
        }

        [Fact]
        public void ABattleFromTheWorldMapShowsTheFormationPlaysTheReportsActionsAndPopsBackWhenOver()
        {
            var stages = new System.Collections.Generic.List<string>();
            string[] seen = new string[3];
            const string Fight = UI + "/FightUI";
            var steps = new System.Collections.Generic.List<object> { "open UIBlock " + Fight, "open FightView " + Fight, "frames 60" };
            for (int i = 0; i < 80; i++)
            {
                steps.Add("frames 1");
                steps.Add((Action)(() =>
                {
                    if (StateManager.Instance.CurrentStateName != "BattleState") return;
                    string now = Stage();
                    if (now == "") return;
                    if (stages.Count == 0 || stages[stages.Count - 1] != now) stages.Add(now);
                    BattlePlayerManager mgr = Module<BattleModule>.Instance.PlayerMgr;
                    Pet pet = mgr.battleSceneRoot.GetComponentInChildren<Pet>();
                    if (pet != null) seen[0] = pet.DynInfo.m_szName + " " + (pet.transform.localPosition - mgr.GetGameObjectByID(0).transform.localPosition);
                }));
            }
            steps.Add("tree " + Fight);
            steps.Add("frames 40");
            steps.Add((Action)(() => seen[1] = StateManager.Instance.CurrentStateName));
            var (output, err) = Play(1, steps.ToArray());
            Assert.Contains("in  17904 CMD_REQUEST_ENTER_BATTLECS", output);
            Assert.Equal(new[] {
                "formation True; Hero 800/1000 0.8 anger 1 power_max(Clone); Monster101 500/500 1 anger 0.2",
                "formation False; Hero 800/1000 0.8 anger 0; Monster101 200/500 0.4 anger 0.45 hurt(Clone)",
                "formation False; Hero 760/1000 0.76 anger 0.25 block(Clone); Monster101 200/500 0.4 anger 0.7",
                "formation False; Hero 760/1000 0.76 anger 0.5; Monster101 200/500 0.4 anger 0.95",
                "formation False; Hero 760/1000 0.76 anger 0.75; Monster101 0/500 0 anger 1 hurt(Clone) power_max(Clone)",
                "formation False; Hero 760/1000 0.76 anger 0.75; Monster101 0/500 0 anger 1 power_max(Clone)",
                "formation False; Hero 760/1000 0.76 anger 0.75 wins; Monster101 0/500 0 anger 1 power_max(Clone)" }, stages);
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
            GameServer.World[message] = System.Text.Json.Nodes.JsonNode.Parse(json);
        }

        /// <summary>Warps to dungeon map 20001.</summary>
        static void IntoDungeon()
        {
            Module<WorldmapModule>.Instance.Warp(20001, 0);
        }

        [Fact]
        public void ADungeonLoadsItsEventsHandlesEachRefreshAndIsLeftForTheCity()
        {
            string[] seen = new string[3];
            Answer("CMD_MAPEVENT_LOADSC", "{ \"m_bType\": 2, \"m_dwOwner\": 5, \"m_events\": [ { \"m_bNode\": 0, \"m_wEventID\": 1 } ] }");
            string[] refreshes = { "{ \"m_bReason\": 1, \"m_szInfo\": \"The gate opens\" }", "{ \"m_bReason\": 2, \"m_dwCoundown\": 30 }",
                "{ \"m_bReason\": 4, \"m_wStreak\": 3, \"m_bNotify\": 1, \"m_szGodName\": \"Mordred\" }", "{ \"m_bReason\": 5 }",
                "{ \"m_bReason\": 6, \"m_treasureRefresh\": { \"m_bCount\": 2 } }", "{ \"m_bReason\": 11, \"m_bLordBossNotify\": 1 }",
                "{ \"m_bReason\": 12, \"m_dwSceneOwner\": 9 }", "{ \"m_bReason\": 0, \"m_bState\": 1 }",
                "{ \"m_bReason\": 8, \"m_worldbossRefresh\": { \"m_dwGold\": 50 } }", "{ \"m_bReason\": 10, \"m_battlefieldRefresh\": { \"m_bReason\": 3, \"m_wContribution3\": 7, \"m_wCopper3\": 90 } }" };
            var then = new System.Text.Json.Nodes.JsonArray { "CMD_MAPEVENT_LOADSC" };
            for (int i = 0; i < refreshes.Length; i++)
            {
                Answer("CMD_DUNGEON_REFRESHSC#" + i, refreshes[i]);
                then.Add("CMD_DUNGEON_REFRESHSC#" + i);
            }
            Answer("CMD_DUNGEON_QUICK_REVIVESC", "{ \"m_dwObjectID\": 301 }");
            then.Add("CMD_DUNGEON_QUICK_REVIVESC");
            GameServer.World["then"]["CMD_WORLDMAP_WARPCS"] = then;
            var (output, err) = Play(0, "open UIStreakControl " + UI + "/Streak", "open PVPLordBossUIView " + UI + "/LordBoss", "frames 5", (Action)IntoDungeon, "frames 10", (Action)(() =>
                {
                    seen[0] = StateManager.Instance.CurrentStateName + " type " + Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance.DungeonType
                        + " owner " + Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance.DungeonOwner;
                    seen[1] = UIStreakControl.Instance.Streak + " " + UIStreakControl.Instance.notifyLabel.text + " " + Player.Find(UI + "/LordBoss").activeSelf;
                    GameServer.World["then"].AsObject().Remove("CMD_WORLDMAP_WARPCS");
                    Module<WorldmapModule>.Instance.WarpMainCity();
                }), "frames 10", (Action)(() => seen[2] = StateManager.Instance.CurrentStateName));
            Assert.Equal("DungeonState type 2 owner 9", seen[0]);
            Assert.Equal("3 Mordred won 3 in a row! True", seen[1]);
            Assert.Equal("InMainCityState", seen[2]);
            Assert.Contains("Notify: The gate opens", output);
            Assert.Contains("Notify: No HP potions to recover with.", output);
            Assert.Contains("Notify: New treasures appeared in the dungeon.", output);
            Assert.Contains("Notify: You have no Star Stone to revive with.", output);
            Assert.Contains("This round of the world boss gave you 50 coins.", output);
            Assert.Contains("The battlefield gave you 7 contribution and 90 copper.", output);
            Assert.True(err == "", err);
        }

        [Fact]
        public void ADungeonThatShowsHpShowsTheCheckersTeamHpBar()
        {
            string seen = null;
            Answer("CMD_MAPEVENT_LOADSC", "{ \"m_bType\": 1 }");
            GameServer.World["then"]["CMD_WORLDMAP_WARPCS"] = new System.Text.Json.Nodes.JsonArray { "CMD_MAPEVENT_LOADSC" };
            var (output, err) = Play(0, "frames 5", (Action)IntoDungeon, "frames 20", (Action)(() =>
            {
                CharacterBarHUD bar = Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance.Checker.GetComponent<CharacterBarHUD>();
                seen = bar.CurHP + "/" + bar.MaxHP + " " + bar.hpBar.gameObject.activeSelf + " " + bar.CharacterBar.activeSelf;
                GameServer.World["then"].AsObject().Remove("CMD_WORLDMAP_WARPCS");
            }));
            Assert.Equal("640/900 True True", seen);
            Assert.True(err == "", err);
        }

        [Fact]
        public void BossAdviceShowsInAnEliteDungeonAndOpensTheBossScreenAndThePvpBarPopsUp()
        {
            string[] seen = new string[3];
            const string Advise = UI + "/BossAdvise", Pvp = UI + "/PvpBar";
            Answer("CMD_MAPEVENT_LOADSC", "{ \"m_bType\": 2 }");
            GameServer.World["then"]["CMD_WORLDMAP_WARPCS"] = new System.Text.Json.Nodes.JsonArray { "CMD_MAPEVENT_LOADSC" };
            var (output, err) = Play(0, "open BossAdvise " + Advise, "open CharacterBarPvp " + Pvp, "frames 2", (Action)(() =>
                {
                    GameObject block = new GameObject("RecommendBossUI");
                    block.transform.parent = MainUI.Instance.transform;
                    block.AddComponent<UIBlock>();
                    BossAdvise advise = Player.Find(Advise).GetComponent<BossAdvise>();
                    seen[0] = advise.label.enabled + " ";
                    Player.Find(Pvp).GetComponent<CharacterBarPvp>().Show(true);
                    seen[1] = Player.Find(Pvp).GetComponent<CharacterBarPvp>().tweenScale.enabled + " " + Player.Find(Pvp).GetComponent<CharacterBarPvp>().tweenScale.transform.localScale;
                    IntoDungeon();
                }), "frames 10", "click " + Advise, (Action)(() =>
                {
                    BossAdvise advise = Player.Find(Advise).GetComponent<BossAdvise>();
                    seen[0] += advise.label.enabled + " " + advise.label.text + " " + advise.background.spriteName;
                    seen[2] = MainUI.Instance.GetUIBlock("RecommendBossUI").Opened + " " + StateManager.Instance.CurrentStateName;
                    GameServer.World["then"].AsObject().Remove("CMD_WORLDMAP_WARPCS");
                }));
            Assert.Equal("False True Boss eliteEntrance", seen[0]);
            Assert.Equal("True " + Vector3.one, seen[1]);
            Assert.Equal("True DungeonState", seen[2]);
            Assert.True(err == "", err);
        }

        [Fact]
        public void ALostBattleMakesTheRightSideTheWinnersAndADramaHoldsTheFightersBack()
        {
            string[] seen = new string[2];
            Answer("CMD_FIGHT_FINSC", "{ \"m_bResult\": 0 }");
            var (output, err) = Play(1, "frames 120", (Action)(() =>
            {
                BattlePlayerManager mgr = Module<BattleModule>.Instance.PlayerMgr;
                seen[0] = (mgr.GetGameObjectByID(0).GetComponent<Winner>() != null) + " " + (mgr.GetGameObjectByID(9).GetComponent<Winner>() != null) + " " + mgr.GetBattlePartInfo().LeftPartName + " " + mgr.GetBattlePartInfo().RightPartLevel;
                mgr.waitPostDrama = true;
                seen[1] = mgr.GetGameObjectByID(0).activeSelf + " " + mgr.GetGameObjectByID(0).GetComponent<CharacterBarHUD>().CharacterBar.activeSelf;
            }));
            Assert.Equal("False True Hero 12", seen[0]);
            Assert.Equal("False False", seen[1]);
            Assert.True(err == "", err);
        }
    }
}
