/*
 * Boots the game from its boot scene and checks the results: config values are loaded, game
 * modules exist as singletons reached through Module<T>.Instance, the base state is registered and
 * the login screen is shown. Quitting then clears those singletons. A second test creates each
 * data-table module directly, without starting the player. It looks up key 2 in each table and
 * also a key that has no row.
 */
using Assets.Core;
using Assets.GameLogic;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.VIPModule;
using Xunit;

namespace Game.Tests
{
    public class GameBaseTests
    {
        [Fact]
        public void GameBaseLoadsConfigCreatesModulesAndLoginLoadsTheLoginScreen()
        {
            Harness.FreshPrefs();
            // Three frames give the boot scene time to load config, create modules and show
            // LoginUI. Quit is false so the running state can still be checked before Player.Quit
            // below.
            Harness.Run("BootScene", false, "frames 3");
            Assert.Equal(100, GameDefines.CSConfig.refineInitVal);
            Assert.NotNull(Module<VIPManager>.Instance);
            Assert.NotNull(Module<GameSettingModule>.Instance);
            Assert.True(StateManager.Instance.ContainState("GameBaseState"));
            Assert.NotNull(Player.Find("LoginUI"));

            // Quit runs inside Capture so the exit log lines are collected, and an empty stderr
            // shows teardown printed no error.
            var (output, err) = Harness.Capture(Player.Quit);
            // After quit the module singletons are cleared, so Instance reads null again.
            Assert.Null(Module<VIPManager>.Instance);
            Assert.Null(Module<GameSettingModule>.Instance);
            Assert.Contains("Login state exited.", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void EachDataTableAnswersALookupByKey()
        {
            // These modules are created without Player.Start, so the lookups below do not depend
            // on the boot sequence.
            Module<BuffDataManager>.Create();
            Module<BuildingDataManager>.Create();
            Module<ConductDataManager>.Create();
            Module<DramaDataManager>.Create();
            Module<FightParamMgr>.Create();
            Module<MapNpcDataManager>.Create();
            Module<MonsterGroupMgr>.Create();
            Module<NPCDataManager>.Create();
            Module<QuestDataManager>.Create();
            Module<SkillDataManager>.Create();
            Module<TalkMessageManager>.Create();
            Module<TreasureDataManager>.Create();
            Assert.Equal(2, Module<BuffDataManager>.Instance.GetBuffData(2).ID);
            Assert.Equal(2, Module<BuildingDataManager>.Instance.GetBuildingData(2).ID);
            Assert.Equal(2, Module<ConductDataManager>.Instance.GetConductData(2).ID);
            Assert.Equal(2, Module<DramaDataManager>.Instance.GetData(2).ID);
            Assert.Equal(2, Module<FightParamMgr>.Instance.GetFightParam(2).ID);
            Assert.Equal(2, Module<MapNpcDataManager>.Instance.GetNpcData(2).ID);
            Assert.Equal(2, Module<MonsterGroupMgr>.Instance.GetMonsterGroupData(2).ID);
            Assert.Equal(2, Module<NPCDataManager>.Instance.GetNPCData(2).ID);
            Assert.Equal(2, Module<QuestDataManager>.Instance.GetQuestData(2).ID);
            Assert.Equal(2, Module<SkillDataManager>.Instance.GetSkillData(2).ID);
            Assert.Equal(2, Module<TalkMessageManager>.Instance.GetTalkMessageData(2).ID);
            // The treasure row is checked by its resource path rather than by ID.
            Assert.Equal("Textures/Treasure2", Module<TreasureDataManager>.Instance.GetTreasureData(2).resPath);
            // Key 9 has no row; the lookup returns null instead of throwing.
            Assert.Null(Module<BuffDataManager>.Instance.GetBuffData(9));
        }
    }
}
