using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Assets.Core;
using Assets.GameLogic.GameModules.ActivityBoardModule;
using Assets.GameLogic.GameModules.BibleModule;
using Assets.GameLogic.GameModules.NewRewardModule;
using CProto;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issues 11, 23 and 28: rewards and activities, against the server stand-in's shipped world.</summary>
    public class RewardTests : IDisposable
    {
        /// <summary>
        /// Prefix for clicking one of the main UI's buttons; the button's name is appended, as in
        /// `Tap + "SignIn"`.
        /// </summary>
        const string Tap = "click MainUI/ButtonController/Buttons/";

        public RewardTests()
        {
            Harness.FreshPrefs();
            // Cleared before the player starts, so share assertions see only this test's entries.
            ShareManager.ShareInfo.Clear(); // the shares asked in an earlier test's game (a new process starts with none)
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            Player.Quit();
            GameServer.Stop();
        }

        /// <summary>Logs in through the login screen as the account (arthur: the stock role, level 45, 500 crystals, a new reward waiting, salary
        /// and welfare open; another: a new account, at role creation) and reaches the main city; returns what was printed.</summary>
        static string EnterCity(string account = "arthur")
        {
            // The player started here keeps running; every later `City` call continues the same
            // session.
            Player.Start("BootScene");
            // "frames 10" lets the login screen come up before the sign-in steps, and "frames 20"
            // lets the game reach the city afterwards.
            return City(new[] { "frames 10" }.Concat(Harness.SignIn(account)).Append("frames 20").ToArray());
        }

        /// <summary>Runs the commands in the running player; nothing may go to stderr.</summary>
        static string City(params string[] commands)
        {
            var (output, err) = Harness.Play(commands);
            // Any stderr output fails the test here, so each step run through `City` must be free
            // of errors.
            Assert.Equal("", err);
            return output;
        }

        [Fact]
        public void BenefitsListedSalaryAndLoginRewardTakenStaminaBoughtAndTheSevenDaysGiftTaken()
        {
            const string S = "MainUI/SignIn";
            // today's seven-days gift is still to take: no login reward pops up at entry
            string output = EnterCity() + City("tree MainUI/LogInRewardUI", Tap + "SignIn", "frames 3", "tree " + S, "send " + S + "/Box OnGet");
            Assert.Contains("LogInRewardUI (inactive)", output);
            // Sending `OnGet` to the box before any benefit is chosen must come back as "not
            // shown".
            Assert.Contains("not shown " + S + "/Box", output);
            // The list's order gives the indices that `OnChoose` takes below; for example,
            // `OnChoose 2` has to show the Welfare box, position 2 here.
            Assert.Contains("ListLabel [UILabel] \"Salary: to take\nLogin reward: to take\nWelfare: to take\nSeven-days gift: to take\nInvite gift: to take\nGift: to take\n"
                + "Army group salary 200: to take\n\"", output);

            // Choices 0 and 6 take a salary directly, choice 1 shows the login days and needs
            // `OnLogInGet`, and choice 2 opens a box showing the cost that must be confirmed with
            // `OnGet`.
            output = City("send " + S + " OnChoose 0", "frames 3", "send " + S + " OnChoose 1", "frames 3", "tree " + S, "send " + S + " OnLogInGet", "frames 3",
                "send " + S + " OnChoose 6", "frames 3", "send " + S + " OnChoose 3", "frames 3", "send " + S + " OnChoose 2", "tree " + S + "/Box", "send " + S + "/Box OnGet", "frames 3");
            Assert.Contains("in  12302 CMD_BENEFIT_GETCS {\"m_bType\":1", output);
            Assert.Contains("Notify: Salary taken", output);
            Assert.Contains("LogInLabel [UILabel] \"Day 3 of 7\"", output);
            Assert.Contains("in  12302 CMD_BENEFIT_GETCS {\"m_bType\":2", output);
            Assert.Contains("Notify: Army group salary taken", output);
            Assert.Contains("in  12302 CMD_BENEFIT_GETCS {\"m_bType\":6", output);
            Assert.Contains("Box [SignInBox]\n  NameLabel [UILabel] \"Welfare\"\n  CostLabel [UILabel] \"Costs 20 gold\"", output);
            Assert.Contains("in  12302 CMD_BENEFIT_GETCS {\"m_bType\":3", output);
            Assert.Contains("Notify: Welfare taken", output);

            // `AddSP` opens the buy box and `OnBuy` sends the purchase; the count shown
            // afterwards, 2, must equal the `m_dwCount` sent.
            output = City("send MainUI/MasterInfo AddSP", "tree MainUI/MasterInfo", "send MainUI/MasterInfo/BuySPBox OnBuy", "frames 3");
            Assert.Contains("CountLabel [UILabel] \"Stamina bought today: 2\"", output);
            Assert.Contains("in  12303 CMD_BENEFIT_BUYSPCS {\"m_dwCount\":2", output);
            Assert.Contains("Notify: You got 40 stamina", output);
        }

        [Fact]
        public void InviteCodeShownAGiftTakenAFriendsCodeUsedAndAnEmptyOneRefused()
        {
            const string I = "MainUI/InviteCode";
            EnterCity();
            string output = City(Tap + "InviteCode", "frames 3", "tree " + I, "send " + I + " OnGetGift 1", "frames 3");
            Assert.Contains("CodeLabel [UILabel] \"Your invite code: K7Q2ZX (friends invited: 2)\"", output);
            Assert.Contains("GiftLabel [UILabel] \"Star Stone x1\nPhoenix Feather x2\n\"", output);
            Assert.Contains("in  15002 CMD_BENEFIT_INVITER_GIFTCS {\"m_dwGiftIndex\":1", output);
            Assert.Contains("Notify: Invite gift taken", output);

            output = City("input " + I + "/CodeInput  ", "send " + I + " OnSubmitCode", "input " + I + "/CodeInput AB12CD", "send " + I + " OnSubmitCode", "frames 3");
            Assert.Contains("Notify: Please enter something first", output);
            Assert.Single(Regex.Matches(output, "CMD_BENEFIT_INVITE_LOGINCS"));
            Assert.Contains("in  15001 CMD_BENEFIT_INVITE_LOGINCS {\"m_szCode_arraylen\":6,\"m_szCode\":\"AB12CD\"", output);

            GameServer.World["CMD_BENEFIT_INVITE_LOGINSC"]["m_dwResult"] = (int)Carrier_Invite_Login_ERROR.Result_Invited;
            Assert.Contains("InviteCode (inactive)", City("send " + I + " OnSubmitCode", "frames 3", "tree MainUI"));
        }

        [Fact]
        public void ACompletedDailyGoalsAwardTaken()
        {
            const string D = "MainUI/DailyGoalUI";
            // The liveness notice already shows while entering the city, before the daily goals
            // screen is opened.
            Assert.Contains("Notify: Dungeon: +10liveness", EnterCity());
            string output = City("click MainUI/DailyGoalBtn", "tree " + D,
                "send " + D + " OnGetAward 0", "frames 3", "tree " + D);
            Assert.Contains("QuestLabel [UILabel] \"Dungeon 2/2\nArena 1/3\n\"", output);
            // The 20 award is takeable and the 40 award is not; `OnGetAward 0` must send award id
            // 1 and turn the first line to "taken".
            Assert.Contains("AwardLabel [UILabel] \"20: to take\n40: not yet\n\"", output);
            Assert.Contains("in  19012 CMD_ENLIVEN_GET_AWARDCS {\"m_uiAwardID\":1", output);
            Assert.Contains("Notify: Daily goal award taken", output);
            Assert.Contains("AwardLabel [UILabel] \"20: taken\n40: not yet\n\"", output);
        }

        [Fact]
        public void ActivityBoardListsTwoActivitiesShowsTextAndDetailAndTakesOnesRewardOnce()
        {
            const string A = "MainUI/TransitionActivityBoardUI";
            EnterCity();
            // `OnGetReward 0` is sent three times, first before any activity is chosen and twice
            // after; the single-match assert below lets only one request through.
            string output = City("click MainUI/ActivityBoardBtn", "frames 3", "send " + A + " OnGetReward 0", "frames 3",
                "send " + A + " OnChoose 0", "frames 3", "tree " + A, "tree MainUI/ActivityBoardBtn", "send " + A + " OnGetReward 0", "frames 3", "send " + A + " OnGetReward 0", "frames 3",
                "tree MainUI/ActivityBoardBtn");
            Assert.Contains("ListLabel [UILabel] \"Activity 1\nActivity 2\n\"", output);
            Assert.Contains("TextLabel [UILabel] \"Double drops this weekend\"", output);
            Assert.Contains("in  19014 CMD_ACTIVITYBOARD_DETAILCS {\"m_dwActivityID\":1", output);
            Assert.Contains("DetailLabel [UILabel] \"Reward 5\n\"", output);
            // The button's `Flash` child shows while a reward is waiting; the last tree dump must
            // end with it inactive after the take.
            Assert.Contains("ActivityBoardBtn [ActivityBoardBtn]\n  Flash\n", output);
            Assert.Single(Regex.Matches(output, "in  19015 CMD_ACTIVITYBOARD_GET_AWARDCS {\"m_dwActivityID\":1,\"m_dwBlockId\":5,"));
            Assert.Contains("Notify: Activity reward taken", output);
            Assert.EndsWith("Flash (inactive)\n", output);
        }

        [Fact]
        public void ABagFullRefusesTheBenefitAndTheActivityReward()
        {
            const string S = "MainUI/SignIn", A = "MainUI/TransitionActivityBoardUI";
            EnterCity();
            // Both answers are replaced with failing results, so the benefit and the activity
            // reward must each give one bag-full notice and no "taken" line.
            GameServer.World["CMD_BENEFIT_GETSC"] = new JsonObject { ["m_bResult"] = 1 };
            GameServer.World["CMD_ACTIVITYBOARD_GET_AWARDSC"] = new JsonObject { ["m_dwResult"] = (int)ActivityBoardCode.FULL };
            string output = City(Tap + "SignIn", "frames 3", "send " + S + " OnChoose 0", "frames 3", "click MainUI/ActivityBoardBtn", "frames 3", "send " + A + " OnChoose 0", "frames 3",
                "send " + A + " OnGetReward 0", "frames 3");
            Assert.Equal(2, Regex.Matches(output, "Notify: The bag is full").Count);
            Assert.DoesNotContain("taken", output);
        }

        [Fact]
        public void TheNewRewardsCoolDownCountsDownAndKeepsItsTakeOffThenItIsTakenAndAFullBagRefused()
        {
            const string ui = "MainUI/NewRewardUI", take = "click " + ui + "/Button";
            // The two `NewRewardBtn` dumps are 100 frames apart; their labels must read 4:59 and
            // then 4:54.
            string output = EnterCity() + City("tree MainUI/NewRewardBtn", "frames 100", "tree MainUI/NewRewardBtn", Tap + "NewRewardUI", "frames 1", "tree " + ui, take, "frames 5");
            Assert.Contains("in  15020 CMD_NEW_REWARD_INFOCS {\"m_dwLevel\":45", output);
            Assert.Contains("TimeLabel [UILabel] \"4:59\"", output);
            Assert.Contains("TimeLabel [UILabel] \"4:54\"", output);
            Assert.Matches("Cell0 \\[SimpleItemCell\\]\\n.*\\n *NameLabel \\[UILabel\\] \"Iron Sword\"", output);
            // Clicking take during the cool-down must send nothing.
            Assert.DoesNotContain("CMD_NEW_REWARD_GETCS", output);

            // after the cool-down: a full bag refuses the take and keeps the screen; a take on the shipped answer closes it
            GameServer.World["CMD_NEW_REWARD_GETSC"]["m_bResult"] = (int)resultType.Full;
            // At the rate seen above, 100 frames per 5 s, the remaining 4:54 (294 s) needs 5880
            // frames, so 6000 frames end the cool-down.
            output = City("frames 6000", take, "frames 5");
            Assert.Contains("Notify: The bag is full", output);
            GameServer.World["CMD_NEW_REWARD_GETSC"]["m_bResult"] = (int)resultType.Success;
            output += City(take, "frames 5", "tree MainUI");
            // Two requests in all: the refused take, which leaves the screen open, and the
            // accepted one, which closes it.
            Assert.Equal(2, Regex.Matches(output, "in  15021 CMD_NEW_REWARD_GETCS {\"m_dwLevel\":45,").Count);
            Assert.Contains("NewRewardUI (inactive)", output);
        }

        [Fact]
        public void SnatchingListsCompetitorsAndRecordsCombinesAGemFightsOneInTheBattleAndShowsTheResult()
        {
            const string S = "MainUI/SnatchingUI";
            EnterCity();
            string output = City(Tap + "SnatchingUI", "frames 3", "tree " + S, "send " + S + " OnCombine", "frames 3");
            Assert.Contains("CompetitorLabel [UILabel] \"Lancelot 30 5000 40%\n\"", output);
            Assert.Contains("InfoLabel [UILabel] \"Snatches left: 4/5, one more every 30 minutes\"", output);
            Assert.Contains("RecordLabel [UILabel] \"Mordred BlueDiamond\n\"", output);
            Assert.Contains("in  14108 CMD_ROB_GEM_COMBINECS {\"m_dwGemType\":0", output);
            Assert.Contains("Notify: Gem pieces combined", output);

            // Snatching right after combining must be refused locally with a warning and send no
            // fight request.
            output = City("send " + S + " OnSnatch 0", "frames 2");
            Assert.Contains("Warning: Wait a moment before the next snatch", output);
            Assert.DoesNotContain("CMD_ROB_FIGHTCS", output);

            // After 200 frames the snatch goes through, sends competitor 0's role id, and enters
            // battle; 100 more frames return to the city, where the result is shown.
            output = City("frames 200", "send " + S + " OnSnatch 0", "frames 2");
            Assert.Contains("in  15011 CMD_ROB_FIGHTCS {\"m_dwRoleID\":20002,\"m_dwFakeRole\":0,\"m_dwRevenge\":0,\"m_dwGemType\":0", output);
            Assert.Contains("Battle state entered.", output);
            output = City("frames 100", "tree " + S);
            Assert.Contains("In main city state entered.", output);
            Assert.Contains("ResultLabel [UILabel] \"You snatched a BlueDiamond piece\"", output);
        }

        [Fact]
        public void ExitGameAsksAndOnYesLeavesForTheLoginScreen()
        {
            EnterCity();
            // Answering No keeps the game running: nothing may be exited.
            string output = City(Tap + "Setting", "send MainUI/Setting OnExitGame", "send UIMsgCenter/MessageBox OnNo", "frames 3");
            Assert.Contains("MsgBox: Leave the game?", output);
            Assert.DoesNotContain("exited", output);
            output = City("send MainUI/Setting OnExitGame", "send UIMsgCenter/MessageBox OnYes", "frames 3");
            Assert.Contains("In-game state exited.", output);
            Assert.Contains("Scene loaded: LoginUI", output);
        }

        [Fact]
        public void AShareAskedAfterABenefitTakeIsReportedToTheServerWhichEndsTheShare()
        {
            string output = EnterCity() + City(Tap + "SignIn", "frames 3", "send MainUI/SignIn OnChoose 0", "frames 5");
            // the receiver logs each report it sends as an error
            var (shared, err) = Harness.Play("click UIMsgCenter/MessageBox/Yes", "send VietnamLANVANIAMessageReceiver OnShareWithFacebookSucceed ok", "frames 5");
            // Stderr is not required to be empty here; it only must not hold an exception.
            Assert.DoesNotContain("Exception", err);
            // Checked across both outputs: the share must be asked exactly once.
            Assert.Single(Regex.Matches(output + shared, "MsgBox: Share your victory\\?"));
            Assert.Contains("in  12318 CMD_BENEFIT_SHARECS {\"m_bType\":2,\"m_bResult\":1,", shared);
            Assert.Empty(ShareInfoClass.typeList);
        }

        [Fact]
        public void TwoSharesAskedBeforeAnAnswerAreAskedOnceEachAndKeptApart()
        {
            GameServer.World["then"]["CMD_BENEFIT_GETCS#5"] = JsonNode.Parse("[ \"CMD_BENEFIT_SHARESC#prize\" ]");
            GameServer.World["CMD_BENEFIT_SHARESC#prize"] = JsonNode.Parse("{ \"m_bType\": 3, \"m_szDesc\": \"Share your prize?\" }");
            string output = EnterCity() + City(Tap + "SignIn", "frames 3", "send MainUI/SignIn OnChoose 0", "frames 5", "send MainUI/SignIn OnChoose 6", "frames 5");
            Assert.Single(Regex.Matches(output, "MsgBox: Share your victory\\?"));
            Assert.Single(Regex.Matches(output, "MsgBox: Share your prize\\?"));
            // Both shares are kept in the order they were asked, each with its own text.
            Assert.Equal(new[] { "Share your victory?", "Share your prize?" }, ShareManager.ShareInfo.Select(s => s.Desc));
        }

        [Fact]
        public void TheSettingsGiftCodeButtonIsOnACodeIsSubmittedAndAnEmptyOneRefused()
        {
            // Blank input is refused locally with a notice, and no gift code request is sent.
            string output = EnterCity() + City(Tap + "Setting", "tree MainUI/Setting/BtnCode", "click MainUI/Setting/BtnCode", "frames 1",
                "input MainUI/GiftCode/inputCode  ", "send MainUI/GiftCode OnSubmitCode", "frames 3");
            Assert.Contains("\nBtnCode [UIButtonMessage]", output);
            Assert.Contains("Notify: Please enter something first", output);
            Assert.DoesNotContain("CMD_BENEFIT_GIFT_CODECS", output);

            // Surrounding spaces are trimmed: "  GIFT-42 " goes out as "GIFT-42", array length 7;
            // acceptance then closes both the gift code and the settings screens.
            output = City("input MainUI/GiftCode/inputCode  GIFT-42 ", "send MainUI/GiftCode OnSubmitCode", "frames 5", "tree MainUI/GiftCode", "tree MainUI/Setting", "tree MainUI/ButtonController");
            Assert.Contains("in  15004 CMD_BENEFIT_GIFT_CODECS {\"m_szCode_arraylen\":7,\"m_szCode\":\"GIFT-42\",", output);
            Assert.Contains("Notify: Gift code accepted", output);
            Assert.Contains("GiftCode (inactive)", output);
            Assert.Contains("Setting (inactive)", output);
            Assert.DoesNotContain("GiftCode [UIButtonMessage]", output);

            GameServer.World["CMD_BENEFIT_GIFT_CODESC"] = new JsonObject { ["m_dwResult"] = 1 };
            output = City(Tap + "Setting", "click MainUI/Setting/BtnCode", "input MainUI/GiftCode/inputCode nope", "send MainUI/GiftCode OnSubmitCode", "frames 5");
            Assert.Contains("Warning: That gift code is not valid", output);
        }

        [Fact]
        public void ALotteryPoolOfThreePrizesFillsTheWheelAndADrawShowsThePrize()
        {
            const string content = "MainUI/LotteryUI_Content", one = "click " + content + "/BtnOne";
            GameServer.World["CMD_LOTTERY_INFOSC"]["m_arrItem3"] = JsonNode.Parse("[ { \"m_dwItemId\": 1001 }, { \"m_dwItemId\": 4001 }, { \"m_dwItemId\": 2001 } ]");
            // The first `BtnOne` click asks for confirmation and `Yes` starts the wheel; the
            // second click stops it and the prize shows.
            string output = EnterCity() + City(Tap + "LotteryUI_Main", "frames 1", "click MainUI/LotteryUI_Main/BtnPlace_God", "frames 1", one,
                "click UIMsgCenter/MessageBox/Yes", "frames 5", one, "frames 20", "tree " + content);
            Assert.Contains("in  15031 CMD_LOTTERY_HUNTCS {\"m_bPlace\":3,", output);
            Assert.Contains("DialogResult_Name [UILabel] \"Green Gem\"", output);
        }

        [Fact]
        public void ALotteryDrawWithCrystalShowsThePrizeThenADragonDrawAndANewRoleWithNoCrystalGetsTheLackBox()
        {
            const string content = "MainUI/LotteryUI_Content", one = "click " + content + "/BtnOne";
            string[] draw = { Tap + "LotteryUI_Main", "frames 5", "click MainUI/LotteryUI_Main/BtnPlace_Hero", "frames 1", one, "frames 1" };
            // After confirming, `LabelOne` reads "Stop" while the wheel turns; the next click
            // stops it, and the label goes back to "Draw once".
            string[] spin = { "click UIMsgCenter/MessageBox/Yes", "frames 5", "tree " + content + "/LabelOne", one, "frames 20", "tree " + content };
            string output = EnterCity() + City(draw) + City(spin);
            Assert.Contains("MsgBox: Spend crystal on a draw?", output);
            Assert.Contains("in  15031 CMD_LOTTERY_HUNTCS {\"m_bPlace\":1,\"m_bType\":0,", output);
            Assert.Contains("LabelOne [UILabel] \"Stop\"", output);
            Assert.Matches("\n  DialogResult\n(.*\n)*  DialogResult_Name \\[UILabel\\] \"Green Gem\"", output);
            Assert.Contains("LabelOne [UILabel] \"Draw once\"", output);
            // back (and later close) leaves the lottery: the place choice and the draw screen opened over it close
            Func<bool> shown = () => Player.Find("MainUI/LotteryUI_Main").activeSelf || Player.Find(content).activeSelf;
            City("click " + content + "/BtnBack", "frames 1");
            Assert.False(shown());

            output = City(new[] { Tap + "LotteryUI_Main", "frames 1", "click MainUI/LotteryUI_Main/BtnPlace_Dragon", "frames 1", one }.Concat(spin).ToArray());
            Assert.Contains("in  15031 CMD_LOTTERY_HUNTCS {\"m_bPlace\":2,", output);
            Assert.Matches("\n  DialogResult\n(.*\n)*  DialogResult_Title \\[UILabel\\] \"Dragon's prize\"\n  DialogResult_Name \\[UILabel\\] \"Green Gem\"", output);
            City("click " + content + "/BtnClose", "frames 1");
            Assert.False(shown());

            Player.Quit();
            // `bob` is a new account: the role made here has no crystal, so the draw must show the
            // lack box and send no request.
            Harness.FreshPrefs(); // a new device: no account remembered
            output = EnterCity("bob") + City("click CreateRoleUI/Magician", "input CreateRoleUI/NameInput Morgan", "send CreateRoleUI OnCreate", "frames 100") + City(draw);
            Assert.Contains("MsgBox: Not enough crystal", output);
            Assert.DoesNotContain("CMD_LOTTERY_HUNTCS", output);
        }

        [Fact]
        public void ArenaCoolDownCountsDownAndTheBibleReadsItsLevels()
        {
            const string A = "MainUI/ArenaBtn";
            string output = EnterCity() + City("frames 1", "tree " + A);
            Assert.Contains("out 15040 CMD_ARENA_CDSC {\"m_dwLeftTime\":90", output);
            Assert.Contains("Label [UILabel] \"1:29\"", output);
            Assert.Contains("label [UILabel] \"Arena\"", output);
            Assert.True(Player.Find(A + "/collider").GetComponent<UnityEngine.Collider>().enabled);

            // The bible holds two level entries: level 3 is found by id and level 4 gives null.
            Assert.Equal(2, Module<BibleModule>.Instance.DataDict.Count);
            Assert.Equal(3, Module<BibleModule>.Instance.GetLevelData(3).ID);
            Assert.Null(Module<BibleModule>.Instance.GetLevelData(4));
        }
    }
}
