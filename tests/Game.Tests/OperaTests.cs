using System;
using Assets.GameLogic.GameModules.DataModule;
using System.IO;
using Assets.Core;
using Assets.GameLogic.GameModules.ActivityModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.BattleModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.Worldmap;
using CProto;
using Assets.GameLogic.GameModules.OperaModule;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OperaTests
    {
        const string Opera = "UI/MainUI/BlackUI";

        /// <summary>A temp role's first battle (as in the battle tests) whose fighters come with the drama; the opera screen on the main UI; then the steps.</summary>
        static (string Out, string Err) BattleWithDrama(int drama, params object[] steps)
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
            GameServer.World["CMD_FIGHT_MEMBERSC"]["m_wDramaID"] = drama;
            return Harness.Capture(() =>
            {
                try
                {
                    Player.Start("BootScene");
                    foreach (string c in new[] { "frames 5", "open MainUI UI/MainUI", "open TyroUI UI/MainUI/TyroUI", "open SceneLoading UI/MainUI/SceneLoading",
                        "open UIBlock " + Opera, "open UnityEngine.MeshRenderer " + Opera + "/Stage/Plane", "open BlackUI " + Opera })
                    {
                        Harness.Step(c);
                    }
                    uint[] atts = new uint[51];
                    atts[(int)CONSTANT.LIFEATT_IS_TEMP_ROLE] = 1;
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
                    GameServer.Stop();
                }
            });
        }

        [Fact]
        public void ABattleDramaThatClosesItsScreenMidwayPlaysToItsEndAndStartsTheBattle()
        {
            var (output, err) = BattleWithDrama(3, "frames 80", "tree " + Opera);
            Assert.Contains("Animation play idle\nAnimation play stand\ndrama play is over\n", output);
            Assert.Contains("monster pos is 1", output.Substring(output.IndexOf("drama play is over")));
            Assert.Contains("BlackUI (inactive)", output);
            Assert.DoesNotContain("scene/", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void ABattleDramaWhoseEntityWaitsForATapGoesOnAtATapOnTheOperaScreen()
        {
            var (output, err) = BattleWithDrama(4, "frames 80", "tree " + Opera, "click " + Opera, "frames 10");
            Assert.Contains("Animation play idle\nBlackUI [UIBlock,BlackUI]\n", output);
            Assert.Contains("Animation play stand\ndrama play is over\n", output);
            Assert.Contains("monster pos is 1", output.Substring(output.IndexOf("drama play is over")));
            Assert.Equal("", err);
        }

        [Fact]
        public void CutscenePlaysFadesAnimationsSubtitlesAndSoundInOrderToItsEnd()
        {
            var (output, err) = Harness.Run("CG", true, "open cg CG/_uScript", "frames 400", "tree CG/Camera/Subtitle", "frames 800", "tree");
            string[] steps = { "UIFadeInOut out Black", "UIFadeInOut in Title", "Animation play sleep", "Animation play ride",
                "Subtitle [UILabel] \"The border village, on the third night of the war.\"", "Subtitle: He held it until dawn.",
                "Animation play kneel", "Subtitle: Lead them.", "AudioSource play M7", "Animation play salute", "UIFadeInOut in Black" };
            int at = 0;
            foreach (string step in steps)
            {
                at = output.IndexOf(step, at);
                Assert.True(at >= 0, step);
            }
            Assert.DoesNotContain("_uScript", output.Substring(at));
            Assert.Equal("", err);
        }

        [Fact]
        public void DramaPlaysItsInstructionsOneByOneThenTellsItIsOver()
        {
            Harness.Run("BootScene", false, "open MainUI", "open UIBlock MainUI/BlackUI");
            OperaManager opera = Module<OperaModule>.Create().operaMgr;
            bool over = false;
            opera.postHandle += () => over = true;
            opera.loadDrama(1);
            opera.showDrama();
            UIBlock screen = MainUI.Instance.GetUIBlock("BlackUI");
            Assert.True(screen.Opened);
            Assert.Equal(ExeState._autoContinue, opera.exeFirstInstruct());
            Assert.False(screen.Opened);
            opera.Update();
            Assert.Equal(ExeState._end, opera.InstrutState);
            Assert.Equal(ExeState._autoContinue, opera.exeFirstInstruct());
            Assert.Equal("MainCity", SceneManager.Instance.CurrentLevelScene());
            Assert.Equal(ExeState._end, opera.exeFirstInstruct());
            opera.showDrama();
            Assert.True(over);
            Module<OperaModule>.Destroy();
        }

        [Fact]
        public void EntityInstructionsPutTheNpcAndTheMasterOnTheBattleStage()
        {
            Harness.Run("BootScene", false, "frames 3");
            Module<Assets.GameLogic.GameModules.DataModule.NPCDataManager>.Create();
            var battle = Module<Assets.GameLogic.GameModules.BattleModule.BattleModule>.Create();
            OperaManager opera = Module<OperaModule>.Create().operaMgr;
            Transform root = new GameObject("BattleRoot").transform;
            root.parent = new GameObject("Battle").transform;
            new GameObject("StageRoot").transform.parent = root;
            foreach (string pos in new[] { "npc1", "hero1" })
            {
                Transform t = new GameObject(pos).transform;
                t.parent = root;
                t.position = new Vector3(pos.Length, 1, 0);
            }
            battle.PlayerMgr.battleSceneRoot = root;
            opera.loadDrama(2);
            Assert.Equal(ExeState._autoContinue, opera.exeFirstInstruct());
            Assert.Equal(ExeState._autoContinue, opera.exeFirstInstruct());
            Transform npc = root.Find("StageRoot/Guard");
            Assert.Equal(new Vector3(4, 1, 0), npc.position);
            Assert.Equal(new Vector3(5, 1, 0), root.Find("StageRoot/" + Module<Assets.GameLogic.GameModules.CharacterModule.CharacterManager>.Instance.Master.name).position);
            Module<Assets.GameLogic.GameModules.BattleModule.BattleModule>.Destroy();
            Module<OperaModule>.Destroy();
            Module<Assets.GameLogic.GameModules.DataModule.NPCDataManager>.Destroy();
            Harness.Capture(Player.Quit);
        }

        [Fact]
        public void DramaStopsLoadingAtALineThatIsNoInstructionAndDropsAScriptThatDoesNotParse()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-drama");
            Directory.CreateDirectory(Path.Combine(dir, "Drama"));
            File.WriteAllText(Path.Combine(dir, "Drama", "7.txt"), "warp Dungeon\r\n== night ==\r\nwarp Arena");
            File.WriteAllText(Path.Combine(dir, "Drama", "8.txt"), "warp Arena\r\ndance all night");
            string root = Resources.Root;
            Resources.Root = dir;
            try
            {
                OperaManager opera = Module<OperaModule>.Create().operaMgr;
                opera.loadDrama(7);
                Assert.Equal(ExeState._autoContinue, opera.exeFirstInstruct());
                Assert.Equal(ExeState._end, opera.exeFirstInstruct());
                opera.loadDrama(8);
                Assert.Equal(ExeState._end, opera.exeFirstInstruct());
                Assert.Equal("Dungeon", SceneManager.Instance.CurrentLevelScene());
            }
            finally
            {
                Resources.Root = root;
                Module<OperaModule>.Destroy();
            }
        }

        [Fact]
        public void UScriptActionsAnswerForLiveDestroyedAndNestedObjects()
        {
            var alive = new uScriptAct_GameObjectAlive();
            var hero = new GameObject("Hero");
            FightBase fighter = hero.AddComponent<FightBase>();
            alive.In(hero);
            Assert.True(alive.Dead);
            fighter.CurrentHP = 5;
            alive.In(hero);
            Assert.True(alive.Alive);
            UnityEngine.Object.DestroyImmediate(hero);
            alive.In(hero);
            Assert.True(alive.Dead);

            var stage = new GameObject("Stage");
            var model = new GameObject("Model");
            var hand = new GameObject("Hand");
            model.transform.parent = stage.transform;
            hand.transform.parent = model.transform;
            hand.transform.localPosition = new Vector3(1, 2, 3);
            var child = new uScriptAct_GetChildRecursively();
            Assert.Equal(new Vector3(1, 2, 3), child.In(stage, "Hand"));
            Assert.True(child.Success);
            child.In(stage, "Foot");
            Assert.True(child.Failed);
            stage.AddComponent<FightBase>();
            model.AddComponent<AnimationEventHandler>();
            child.In(stage, "Model");
            Assert.True(child.Failed);
            child.In(stage, "Hand");
            Assert.True(child.Success);
        }
    }
}
