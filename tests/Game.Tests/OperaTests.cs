using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Core;
using CProto;
using Assets.GameLogic.GameModules.OperaModule;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OperaTests
    {
        const string Opera = "MainUI/BlackUI";

        /// <summary>Logs the stock temp role in (squire: its first battle starts at once, after the cutscene) whose battle fighters come with the drama
        /// (its own, 3, or another a test gives); the main UI with the opera screen, closed, as the scene holds it; then the commands.</summary>
        static (string Out, string Err) BattleWithDrama(int drama, params object[] commands)
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
            GameServer.World["accounts"]["squire"]["CMD_FIGHT_MEMBERSC"]["m_wDramaID"] = drama;
            try
            {
                return Harness.Capture(() =>
                {
                    Player.Start("BootScene");
                    foreach (object c in new object[] { "frames 10", "input LoginUI/AccountLogin/NameInput squire", "input LoginUI/AccountLogin/PasswordInput secret",
                        "send LoginUI/MainLogin OnStartClick", "frames 5", (Action)(() => { while (CGController.Instance != null) Player.Execute("frames 1"); }) }.Concat(commands)) Harness.Step(c);
                    Player.Quit();
                });
            }
            finally
            {
                GameServer.Stop();
            }
        }

        [Fact]
        public void ABattleDramaThatClosesItsScreenMidwayPlaysToItsEndAndStartsTheBattle()
        {
            var (output, err) = BattleWithDrama(3, "frames 80", "tree " + Opera);
            Assert.Contains("Animation play idle\nAnimation play stand\ndrama play is over\n", output);
            Assert.Contains("monster pos is 9", output.Substring(output.IndexOf("drama play is over")));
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
            Assert.Contains("monster pos is 9", output.Substring(output.IndexOf("drama play is over")));
            Assert.Equal("", err);
        }

        [Fact]
        public void ABattleDramaThatClosesItsScreenOnItsFirstLinePlaysToItsWarpAndTellsItIsOver()
        {
            // the screen, opened and closed again within the frame the battle starts its drama, is seen closed after every frame
            bool seen = false, showing = true, opened = false;
            object[] frames = Enumerable.Range(0, 80).SelectMany(i => new object[] { "frames 1", (Action)(() => seen |= Player.Find(Opera)?.activeSelf == true) }).ToArray();
            var (output, err) = BattleWithDrama(1, frames.Append((Action)(() =>
            {
                showing = Module<OperaModule>.Instance.operaMgr.IsShowing;
                opened = Module<Assets.GameLogic.GameModules.TeachingModule.TeachingManager>.Instance.CheckBlackUI;
            })).ToArray());
            Assert.False(seen);
            Assert.False(showing);
            Assert.True(opened);
            Assert.Contains("drama play is over", output.Substring(output.IndexOf("Load scene MainCity")));
            Assert.Equal("", err);
        }

        [Fact]
        public void CutscenePlaysFadesAnimationsSubtitlesAndSoundInOrderToItsEnd()
        {
            var (output, err) = Harness.Run("CG", true, "frames 400", "tree CG/Camera/Subtitle", "frames 800", "tree");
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
