using System;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Core;
using Assets.GameLogic.GameModules.ActivityBoardModule;
using Assets.GameLogic.GameModules.ArenaModule;
using Assets.GameLogic.GameModules.BenefitModule;
using Assets.GameLogic.GameModules.BibleModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.DailyGoalModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.InlayModule;
using Assets.GameLogic.GameModules.InviteCodeModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.LotteryManager;
using Assets.GameLogic.GameModules.NewRewardModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.SevenDaysGiftModule;
using Assets.GameLogic.GameModules.SnatchingModule;
using Assets.GameLogic.GameModules.VIPModule;
using Assets.GameLogic.GameModules.Worldmap;
using CProto;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 11: rewards and activities, against the server stand-in.</summary>
    public class RewardTests : IDisposable
    {
        public RewardTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            Player.Quit();
            Leave();
            GameServer.Stop();
        }

        static void Leave()
        {
            Module<InviteCodeModule>.Destroy();
            Module<SnatchingManager>.Destroy();
            Module<InlayManager>.Destroy();
            Module<MonsterGroupMgr>.Destroy();
            Module<WorldmapModule>.Destroy();
            Module<ActivityBoardManager>.Destroy();
            Module<BenefitModule>.Destroy();
            Module<SevenDaysGiftManager>.Destroy();
            Module<ShareManager>.Destroy();
            Module<DailyGoalManager>.Destroy();
            Module<NewRewardManager>.Destroy();
            Module<LotteryManager>.Destroy();
            Module<ArenaManager>.Destroy();
            Module<BibleModule>.Destroy();
            Module<GameSettingModule>.Destroy();
            Module<ItemBag>.Destroy();
            Module<PackObjManager>.Destroy();
            Module<VIPManager>.Destroy();
            Module<CharacterManager>.Destroy();
            Module<GameOnlineManager>.Destroy();
        }

        /// <summary>Fresh modules on a fresh connection (as GameBaseState and InGameState make them) and the role: level 20, 60 crystal, a new reward waiting, salary and welfare open.</summary>
        static void Enter()
        {
            Harness.Run("BootScene", false, "frames 2");
            Leave();
            Module<GameOnlineManager>.Create();
            Module<CharacterManager>.Create();
            Module<PackObjManager>.Create();
            Module<ItemBag>.Create();
            Module<GameSettingModule>.Create();
            Module<VIPManager>.Create();
            uint[] atts = new uint[48];
            atts[(int)CONSTANT.Version] = 20;
            atts[(int)CONSTANT.LIFEATT_GOLD] = 60;
            atts[(int)CONSTANT.LIFEATT_NEW_REWARD_STEP] = 1;
            atts[(int)CONSTANT.LIFEATT_TURNON_FEATURE] = 1u << 18 | 1u << 19;
            Module<CharacterManager>.Instance.SetMasterRole(new RoleInfo { m_base = new SimpleRoleBase { m_szName = "Gawain" }, m_atts_arraylen = 48, m_atts = atts });
        }

        /// <summary>Runs the commands; a frame also takes real time and hands the server's answers out (as GameBaseState's Update does).</summary>
        static string Play(params string[] commands)
        {
            var (output, err) = Harness.Capture(() =>
            {
                foreach (string c in commands) Harness.Step(c, true);
            });
            Assert.DoesNotContain("Exception", err);
            return output;
        }

        [Fact]
        public void BenefitsListedDetailedTakenStaminaBoughtWithArmyGroupSalaryAndSevenDaysGift()
        {
            Enter();
            Module<SevenDaysGiftManager>.Create();
            GameServer.World["CMD_ROLE_SETTINGSC"] = new JsonObject { ["m_arrOpenFunction"] = new JsonArray(0, 0, 1, 1, 1) };
            GameServer.World["CMD_BENEFIT_INFOSC"] = new JsonObject { ["m_bDailyStatus"] = 1, ["m_bLoginStatus"] = 1, ["m_bSevendaysStatus"] = 1, ["m_dwBuySPCount"] = 2 };
            GameServer.World["CMD_BENEFIT_GANG_SALARYSC"] = new JsonObject { ["m_bSalaryStatus"] = 1, ["m_dwSalary"] = 200 };
            GameServer.World["CMD_BENEFIT_DETAILSC"] = new JsonObject { ["m_bLoginDays"] = 3 };
            GameServer.World["then"]["CMD_BENEFIT_INFOCS"] = new JsonArray("CMD_BENEFIT_GANG_SALARYSC");
            Module<GameSettingModule>.Instance.LoadFromServer();
            Play("open MainUI", "open UIBlock MainUI/SignIn", "open SignInView MainUI/SignIn", "frames 3");
            Module<BenefitModule>.Create();
            BenefitModule benefit = Module<BenefitModule>.Instance;
            Play("frames 5");
            Assert.Equal(new[] { BenefitModule.RewardType.Salary, BenefitModule.RewardType.LogIn, BenefitModule.RewardType.Welfare, BenefitModule.RewardType.SevenDaysGift,
                BenefitModule.RewardType.InviteGift, BenefitModule.RewardType.Gift, BenefitModule.RewardType.GangSalary }, benefit.List.Select(r => r.Type));
            Assert.Equal(200, benefit.List.Last().Count);
            Assert.False(benefit.LogIned);

            benefit.BenefitDetail();
            Play("frames 5");
            Assert.Equal(3, benefit.ToDay);
            Assert.Equal(7, benefit.LogInList.Count);

            SignInView.Instance.CurrentReward = benefit.List[0];
            benefit.BenefitGet();
            string output = Play("frames 5");
            Assert.Contains("Notify: Salary taken", output);
            benefit.BuySP(3);
            Assert.Contains("Notify: You got 40 stamina", Play("frames 5"));
            Assert.Equal(3u, benefit.BuySPCount);

            benefit.OnSevenDaysGiftGet(false);
            Assert.Equal(2, benefit.List.First(r => r.Type == BenefitModule.RewardType.SevenDaysGift).state);
            GameServer.World["CMD_BENEFIT_GETSC"] = new JsonObject { ["m_bResult"] = 1 };
            benefit.BenefitGet();
            Assert.Contains("Notify: The bag is full", Play("frames 5"));
        }

        [Fact]
        public void ActivityBoardListTextDetailAndRewardWithTheFlashNotice()
        {
            Enter();
            GameServer.World["CMD_ACTIVITYBOARD_LISTSC"] = new JsonObject { ["m_activityInfo"] = new JsonArray(new JsonObject { ["m_dwActivityID"] = 1 }, new JsonObject { ["m_dwActivityID"] = 2 }) };
            GameServer.World["CMD_ACTIVITYBOARD_DETAILSC"] = new JsonObject { ["m_blocks"] = new JsonArray(new JsonObject { ["m_dwBlockId"] = 5 }) };
            GameServer.World["CMD_ACTIVITYBOARD_TEXTSC"] = new JsonObject { ["m_strText"] = "Double drops this weekend" };
            GameServer.World["then"]["CMD_ACTIVITYBOARD_LISTCS"] = new JsonArray("CMD_ACTIVITYBOARD_AWARD_SPLASHSC");
            Play("open MainUI", "open ActivityBoardBtn MainUI/ActivityBoardBtn", "open UIDisableButton MainUI/ActivityBoard/BtnGet");
            Module<ActivityBoardManager>.Create();
            ActivityBoardManager board = Module<ActivityBoardManager>.Instance;
            board.BtnDis = Player.Find("MainUI/ActivityBoard/BtnGet").GetComponent<UIDisableButton>();
            string text = null;
            board.RefreshTextEvent += info => text = info.m_strText;
            board.RequestList();
            board.RequestText();
            board.RequestInfoDetail(1);
            Play("frames 5");
            Assert.Equal(new uint[] { 1, 2 }, board.ABList.Select(a => a.m_dwActivityID));
            Assert.Equal(5u, board.ABDetail.Single().m_dwBlockId);
            Assert.Equal("Double drops this weekend", text);
            Assert.True(board.IsFlash);

            board.RequestReward(1, 5, 0);
            Assert.Contains("Notify: Activity reward taken", Play("frames 5"));
            Assert.False(board.IsFlash);
            Assert.False(board.BtnDis.Enabled);
            GameServer.World["CMD_ACTIVITYBOARD_GET_AWARDSC"] = new JsonObject { ["m_dwResult"] = (int)ActivityBoardCode.FULL };
            board.RequestReward(1, 5, 0);
            Assert.Contains("Notify: The bag is full", Play("frames 5"));
        }

        [Fact]
        public void InviteCodeShownAndUsedAndTheInviterGiftTaken()
        {
            Enter();
            Module<InviteCodeModule>.Create();
            InviteCodeModule invite = Module<InviteCodeModule>.Instance;
            GameServer.World["CMD_BENEFIT_GET_INVITE_CODESC"] = new JsonObject { ["m_szCode"] = "K7Q2ZX", ["m_arrGifts"] = new JsonArray(301, 302),
                ["m_arrGiftCnt"] = new JsonArray(1, 2), ["m_dwInviteCnt"] = 2 };
            GameServer.World["CMD_BENEFIT_INVITE_LOGINSC"] = new JsonObject { ["m_dwGiftId"] = 7 };
            int refreshed = 0;
            invite.refreInviteCodeEvent += () => refreshed++;
            string output = Harness.Capture(() => invite.GetInviteInfo()).Out + Play("frames 5");
            Assert.Contains("Code:K7Q2ZX", output);
            Assert.Equal(new[] { 301, 302 }, invite.InviteGiftInfo.Objt);
            Assert.Equal(2, invite.InviteGiftInfo.InviteCount);

            output = Harness.Capture(() => invite.GetInvitedGift("AB12CD")).Out + Play("frames 5");
            Assert.Contains("CMD_BENEFIT_INVITE_LOGINCS {\"m_szCode_arraylen\":6,\"m_szCode\":\"AB12CD\"", output);
            Assert.True(invite.InviteOpen);
            Assert.Equal(7, invite.Invitegiftid);

            Assert.Contains("Notify: Invite gift taken", Harness.Capture(() => invite.GetInviteGift(1)).Out + Play("frames 5"));
            Assert.Equal(2, refreshed);

            GameServer.World["CMD_BENEFIT_INVITE_LOGINSC"]["m_dwResult"] = (int)Carrier_Invite_Login_ERROR.Result_Invited;
            invite.GetInvitedGift("AB12CD");
            Play("frames 5");
            Assert.False(invite.InviteOpen);
            Assert.False(invite.isActiveInviteCode);
        }

        [Fact]
        public void SnatchingCompetitorsRecordsAFightResultAndAGemCombined()
        {
            Enter();
            Module<MonsterGroupMgr>.Create();
            Module<InlayManager>.Create();
            Module<SnatchingManager>.Create();
            SnatchingManager snatch = Module<SnatchingManager>.Instance;
            GameServer.World["CMD_ROB_REFRESH_LISTSC"] = new JsonObject { ["m_arrList"] = new JsonArray(
                new JsonObject { ["m_RoleID"] = 20002, ["m_szName"] = "Lancelot", ["m_bLevel"] = 30, ["m_dwCombat"] = 5000, ["m_nSuRate"] = 40 },
                new JsonObject { ["m_RoleID"] = 999, ["m_szName"] = "Nobody", ["m_bFakePlayer"] = 1 }) };
            GameServer.World["CMD_ROB_INFOSC"] = new JsonObject { ["m_dwRobCnt"] = 5, ["m_dwRobMaxCnt"] = 5, ["m_dwAddMinite"] = 30, ["m_dwGemBlueCombine"] = 2 };
            GameServer.World["CMD_ROB_FIGHT_LISTSC"] = new JsonObject { ["m_arrList"] = new JsonArray(new JsonObject { ["m_dwRoleId"] = 20002, ["m_szRoleName"] = "Lancelot", ["m_dwGemType"] = 1 }) };
            GameServer.World["CMD_ROB_FIGHT_RESULTSC"] = new JsonObject { ["m_dwResult"] = 1, ["m_dwGemType"] = 1 };
            GameServer.World["then"]["CMD_ROB_REFRESH_LISTCS"] = new JsonArray("CMD_ROB_INFOSC");
            GameServer.World["then"]["CMD_ROB_FIGHT_LISTCS"] = new JsonArray("CMD_ROB_FIGHT_RESULTSC");
            var reasons = new System.Collections.Generic.List<SnatchingRefreshReason>();
            snatch.RefreshEvent += r => reasons.Add(r);
            snatch.RequestCompetitorList(DiamondType.BlueDiamond);
            snatch.RequestRecordList();
            Play("frames 5");
            Assert.Equal(new[] { SnatchingRefreshReason.CompetitorList, SnatchingRefreshReason.SnatchingInfo, SnatchingRefreshReason.RecordList }, reasons);
            Assert.Equal("Lancelot", snatch.CompetitorInfoList.Single().Name);
            Assert.Equal(5000u, snatch.CompetitorInfoList.Single().CombatAbility);
            Assert.Equal(DiamondType.BlueDiamond, snatch.RecordInfoList.Single().PieceType);
            Assert.Equal(2u, snatch.PieceComCntList[1]);
            Assert.True(snatch.ShowFightResult);
            Assert.Equal(1u, snatch.FightResult.m_dwResult);
            Assert.Contains("Warning: No snatches left today", Harness.Capture(() => snatch.CanSnatch()).Out);

            string output = Harness.Capture(() => Module<InlayManager>.Instance.CombineDiamondPiece(DiamondType.GreenDiamond)).Out + Play("frames 5");
            Assert.Contains("CMD_ROB_GEM_COMBINECS {\"m_dwGemType\":0,", output);
            Assert.Contains("Notify: Gem pieces combined", output);
        }

        [Fact]
        public void ShareAskedByTheServerMadeThroughTheSdkAndReported()
        {
            Enter();
            Module<ShareManager>.Create();
            GameServer.World["CMD_BENEFIT_SHARESC"] = new JsonObject { ["m_bType"] = 2, ["m_szName"] = "Heroes", ["m_szOfficialURL"] = "http://game.example/",
                ["m_szPictureURL"] = "http://game.example/a.png", ["m_szDesc"] = "Share your victory?" };
            GameServer.World["then"]["CMD_BENEFIT_GETCS"] = new JsonArray("CMD_BENEFIT_SHARESC");
            GameOnlineManager.MainConnection.SendMsg(new CMD_BENEFIT_GETCS { Cmd = MSG.CMD_BENEFIT_GETCS, m_bType = 1 });
            Assert.Contains("MsgBox: Share your victory?", Play("frames 5"));

            string output = Play("send UIMsgCenter/MessageBox OnYes", "open VietnamLANVANIAMessageReceiver",
                "send VietnamLANVANIAMessageReceiver OnShareWithFacebookSucceed ok", "frames 5");
            Assert.Contains("in  12318 CMD_BENEFIT_SHARECS {\"m_bType\":2,\"m_bResult\":1,", output);
            Assert.Empty(ShareInfoClass.typeList);
        }

        [Fact]
        public void DailyGoalsQueriedAQuestCompletedAndAnAwardTaken()
        {
            Enter();
            Play("open MainUI", "open DailyGoalBtn MainUI/DailyGoalBtn");
            Module<DailyGoalManager>.Create();
            string output = Play("frames 5");
            Assert.Contains("Notify: Dungeon: +10liveness", output);
            DailyGoalManager goals = Module<DailyGoalManager>.Instance;
            Assert.Equal(25u, goals.EnlivenValue);
            Assert.Equal(new uint[] { 1, 2 }, Array.ConvertAll(goals.Quests, q => q.m_uiID));

            output = Harness.Capture(() => goals.EnlivenGetAward(250)).Out + Play("frames 5");
            Assert.Contains("CMD_ENLIVEN_GET_AWARDCS {\"m_uiAwardID\":1,", output);
            Assert.Contains("Notify: Daily goal award taken", output);
            Assert.Equal(1u, goals.Awards[0].m_uiAcceptFlag);
        }

        [Fact]
        public void NewRewardShownWithItsCoolDownTakenAndAFullBagRefused()
        {
            Enter();
            const string ui = "MainUI/NewRewardUI";
            Play("open MainUI", "open NewRewardBtn MainUI/NewRewardBtn", "open UIBlock " + ui, "open NewRewardUI " + ui);
            for (int i = 0; i < NewRewardManager.BagCapacity; i++) Play("open SimpleItemCell " + ui + "/Table/c" + i);
            Module<NewRewardManager>.Create();
            Module<NewRewardManager>.Instance.Initialize();
            string output = Play("frames 5", "send MainUI ToggleUIBlock NewRewardUI", "frames 1", "tree MainUI");
            Assert.Contains("TimeLabel [UILabel] \"5:00\"", output);
            Assert.Matches("c0 \\[SimpleItemCell\\]\\n.*\\n *NameLabel \\[UILabel\\] \"Iron Sword\"", output);

            output = Play("send " + ui + " OnGetClick", "frames 5", "tree MainUI");
            Assert.Contains("in  15021 CMD_NEW_REWARD_GETCS {\"m_dwLevel\":20,", output);
            Assert.Contains("NewRewardUI (inactive)", output);
            Assert.Equal(4001u, Module<NewRewardManager>.Instance.Reward[0].m_nID);

            GameServer.World["CMD_NEW_REWARD_GETSC"]["m_bResult"] = (int)resultType.Full;
            Assert.Contains("Notify: The bag is full", Play("send " + ui + " OnGetClick", "frames 5"));
        }

        [Fact]
        public void GiftCodeSubmittedAndAnEmptyOneRefused()
        {
            Enter();
            Play("open MainUI", "open UIBlock MainUI/GiftCode", "open GiftCode MainUI/GiftCode", "frames 1");
            string output = Play("input MainUI/GiftCode/inputCode  ", "send MainUI/GiftCode OnSubmitCode", "frames 3");
            Assert.Contains("Notify: Please enter something first", output);
            Assert.DoesNotContain("CMD_BENEFIT_GIFT_CODECS", output);

            output = Play("input MainUI/GiftCode/inputCode  GIFT-42 ", "send MainUI/GiftCode OnSubmitCode", "frames 5");
            Assert.Contains("in  15004 CMD_BENEFIT_GIFT_CODECS {\"m_szCode_arraylen\":7,\"m_szCode\":\"GIFT-42\",", output);
            Assert.Contains("Notify: Gift code accepted", output);

            GameServer.World["CMD_BENEFIT_GIFT_CODESC"] = new JsonObject { ["m_dwResult"] = 1 };
            output = Play("input MainUI/GiftCode/inputCode nope", "send MainUI/GiftCode OnSubmitCode", "frames 5");
            Assert.Contains("Warning: That gift code is not valid", output);
        }

        [Fact]
        public void LotteryDrawWithCrystalShowsThePrizeAndTooFewCrystalsShowTheLackBox()
        {
            Enter();
            const string content = "MainUI/LotteryUI_Content";
            Module<LotteryManager>.Create();
            Play("open MainUI", "open UIBlock MainUI/LotteryUI_Main", "open LotteryUI_Main MainUI/LotteryUI_Main",
                "open UIBlock " + content, "open LotteryUI_Content " + content, "frames 5", "send MainUI/LotteryUI_Main goToPlaceHero", "frames 1");
            string output = Play("send " + content + " OnOneTime", "frames 1");
            Assert.Contains("MsgBox: Spend crystal on a draw?", output);

            output = Play("send UIMsgCenter/MessageBox OnYes", "frames 5", "send " + content + " OnOneTime", "frames 2",
                "send " + content + " LotteryStopedListener", "tree " + content);
            Assert.Contains("in  15031 CMD_LOTTERY_HUNTCS {\"m_bPlace\":1,\"m_bType\":0,", output);
            Assert.Contains("DialogResult_Name [UILabel] \"Green Gem\"", output);
            Assert.Contains("LabelOne [UILabel] \"Draw once\"", output);

            LotteryUI_Content.CurrentUI = 3;
            output = Play("send MainUI ToggleUIBlock LotteryUI_Content", "send MainUI ToggleUIBlock LotteryUI_Content", "send " + content + " OnOneTime", "frames 1");
            Assert.Contains("MsgBox: Not enough crystal", output);
        }

        [Fact]
        public void ArenaCoolDownCountsDownAndTheBibleReadsItsLevels()
        {
            Enter();
            Module<ArenaManager>.Create();
            GameServer.World["CMD_ARENA_CDSC"] = new JsonObject { ["m_dwLeftTime"] = 90 };
            GameServer.World["then"]["CMD_LOTTERY_INFOCS"] = new JsonArray("CMD_ARENA_CDSC");
            Module<LotteryManager>.Create();
            string output = Play("frames 5", "open ArenaCD MainUI/ArenaBtn", "open ArenaController MainUI/ArenaBtn", "frames 1", "tree MainUI/ArenaBtn");
            Assert.Contains("Label [UILabel] \"1:29\"", output);
            Assert.Contains("label [UILabel] \"No arena here\"", output);
            Assert.False(Player.Find("MainUI/ArenaBtn/collider").GetComponent<UnityEngine.Collider>().enabled);

            Module<BibleModule>.Create();
            Assert.Equal(2, Module<BibleModule>.Instance.DataDict.Count);
            Assert.Equal(3, Module<BibleModule>.Instance.GetLevelData(3).ID);
            Assert.Null(Module<BibleModule>.Instance.GetLevelData(4));
        }
    }
}
