/*
 * Checks the VIP pages, the VIP salary and gift, recharge and the crystal shop by running player
 * commands mixed with Action steps that read live game objects such as VIPShowView.Instance. Enter
 * starts BootScene and signs in through LoginTests.City. Play runs every step through Harness.Step
 * inside Harness.Capture and fails on any stderr. Tests change the server's replies by writing to
 * GameServer.World before the steps that trigger them, and remove an entry to get the usual reply
 * back.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Assets.Core;
using Assets.GameLogic.GameModules.VIPModule;
using Xunit;

namespace Game.Tests
{
    /// <summary>VIP, recharge and the crystal shop, with a role in the game against the server stand-in.</summary>
    public class VipTests : IDisposable
    {
        public VipTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            Player.Quit();
            GameServer.Stop();
        }

        /// <summary>Logs in and enters the main city: as arthur (VIP1, 500 crystals) or, for a new account, with a poor role (VIP0, no crystals) created first.</summary>
        static string Enter(string account = "arthur")
        {
            Player.Start("BootScene");
            // LoginTests.City supplies the sign-in and city entry commands, including role
            // creation for an account other than arthur.
            return Play(LoginTests.City(account));
        }

        /// <summary>Runs player commands and C# steps that read what the user sees; nothing on stderr.</summary>
        static string Play(params object[] steps)
        {
            var (output, err) = Harness.Capture(() =>
            {
                // SelectMany opens one level of arrays. A string[] such as buy passes the as-test
                // through array covariance, so Play(B + "CrystalShop", "frames 3", buy) runs six
                // steps, while a string or an Action is wrapped as a single step.
                foreach (object step in steps.SelectMany(x => x as object[] ?? new[] { x })) Harness.Step(step);
            });
            Assert.Equal("", err);
            return output;
        }

        const string Vip = "MainUI/VIPShow", B = "click MainUI/ButtonController/Buttons/";

        static int Centred()
        {
            // Reads the VIP level ID of the panel centred in the view, so an Action step can
            // record which page a click turned to.
            return VIPShowView.Instance.GetCurrentPanel().VipInfo.BasData.ID;
        }

        [Fact]
        public void VipViewShowsEachLevelAndPagesLeftAndRight()
        {
            int right = 0, left = 0;
            // Action steps between the clicks fill right and left. The expected 3 and 1 mean the
            // view opens on VIP2: one right click gives 3, and two left clicks from there give 1.
            string output = Enter() + Play(B + "VIPShow",
                "frames 2", "tree " + Vip, "click " + Vip + "/RightBtn", (Action)(() => right = Centred()), "click " + Vip + "/LeftBtn", "click " + Vip + "/LeftBtn", (Action)(() => left = Centred()));
            // Split gives one more piece than there are matches, so subtracting one counts 11
            // VipPanel clones, one per level.
            Assert.Equal(11, output.Split("MainInfoPanel(Clone) [VipPanel]").Length - 1);
            Assert.Contains("\"VIP1 privileges: 1 welfare doubles, 6 arena fights a day\"", output);
            Assert.Contains("\"VIP11 privileges: 11 welfare doubles, 16 arena fights a day\"", output);
            Assert.Contains("CurrentLabel [UILabel] \"VIP1\"", output);
            Assert.Contains("\"Charge 20 more crystals to reach VIP2\"", output);
            Assert.Equal(3, right);
            Assert.Equal(1, left);
        }

        [Fact]
        public void VipSalaryAndGiftAreTakenAndARefusedGiftShowsTheMessage()
        {
            string panel = Vip + "/PanelGrid/MainInfoPanel(Clone)";
            // turned to the VIP1 page: a gift refused for a full bag, then its salary and gift are taken and the salary button goes
            GameServer.World["CMD_BENEFIT_GIFTSC"] = new JsonObject { ["m_bResult"] = 1 };
            // One left click from the opening page turns to VIP1, whose buttons are clicked next.
            string output = Enter() + Play(B + "VIPShow", "frames 2", "click " + Vip + "/LeftBtn", "tree " + panel, "click " + panel + "/GiftBtn", "frames 5");
            Assert.Contains("Notify: The bag is full", output);
            // Removing the entry before the next clicks lets the second gift request succeed.
            GameServer.World.Remove("CMD_BENEFIT_GIFTSC");
            // SalaryBtn is clicked again after it has gone; that only prints "not shown" and sends
            // nothing, hence the single daily request checked next.
            output += Play("click " + panel + "/SalaryBtn", "click " + panel + "/GiftBtn", "frames 5", "click " + panel + "/SalaryBtn", "frames 5");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "CMD_BENEFIT_VIP_DAILYCS"));
            Assert.Contains("not shown " + panel + "/SalaryBtn", output);
            Assert.Contains("in  13012 CMD_BENEFIT_SALARY_INFOCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("GiftBtn [UIButtonMessage]", output);
            Assert.Contains("in  13011 CMD_BENEFIT_VIP_DAILYCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 salary taken", output);
            Assert.Contains("in  13010 CMD_BENEFIT_GIFTCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 gift taken", output);
        }

        [Fact]
        public void RechargeOrdersForTheChannelNothingIsCreditedUnpaidAndAConfirmedChargeRaisesVip()
        {
            int raisedTo = 0;
            string item = "MainUI/Recharge/List/Grid/Item0";
            // The first order goes out and the message box is accepted, but with no payment
            // confirmed the crystals stay at 500.
            string output = Enter() + Play(B + "Recharge", "frames 1", "click " + item, "send UIMsgCenter/MessageBox OnYes", "frames 5", "tree MainUI/Recharge/goldLabel");
            Assert.Contains("MsgBox: Buy 60 crystals for $6?", output);
            Assert.Contains("in  13006 CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":0,\"m_szProductId_arraylen\":9,\"m_szProductId\":\"crystal60\"", output);
            Assert.Contains("goldLabel [UILabel] \"500\"", output);

            // the channel confirms the payment: the server raises the role's VIP level, charge and crystals and reports the charge
            Module<VIPManager>.Instance.refreshVipLevelHandler += level => raisedTo = level;
            // These are the values asserted below: level 2 and 560 crystals, which is the 500 held
            // plus the 60 bought.
            GameServer.World["CMD_ROLE_ATT_CHANGESC"] = JsonNode.Parse("{\"m_atts\":[{\"m_bIndex\":43,\"m_dwValue\":2},{\"m_bIndex\":42,\"m_dwValue\":60},{\"m_bIndex\":31,\"m_dwValue\":560}]}");
            // The "then" entry makes the server follow the order request with the attribute change
            // and then the charge confirmation.
            GameServer.World["then"]["CMD_TRADE_COMMON_ORDERCS"] = new JsonArray("CMD_ROLE_ATT_CHANGESC", "CMD_CONSUMESTAT_CHARGEOKSC");
            output = Play("click " + item, "send UIMsgCenter/MessageBox OnYes", "frames 5", "tree MainUI/Recharge/goldLabel");
            Assert.Contains("TalkingData OnChargeSuccess order-1", output);
            Assert.Contains("goldLabel [UILabel] \"560\"", output);
            // The handler added above sets raisedTo, so 2 shows that refreshVipLevelHandler ran
            // with the new level.
            Assert.Equal(2, raisedTo);
            Play("click MainUI/Recharge/ActivityBtn", "frames 1");
            Assert.True(MainUI.Instance.GetUIBlock("RechargeActivityUI").Opened);
        }

        [Fact]
        public void TheCrystalShopListsGoodsAndSellsToTheStockRoleAndAPoorRoleIsAskedToRecharge()
        {
            // Picks the first good, presses buy and accepts the box; it is kept as an array so
            // both roles run the same four steps.
            string[] buy = { "click MainUI/CrystalShop/List/Grid/Item0", "click MainUI/CrystalShop/Info/BuyBtn", "send UIMsgCenter/MessageBox OnYes", "frames 5" };
            // BuyBtn is pressed once before any good is chosen. Item1 is picked only to show its
            // details, before buy picks Item0.
            string output = Enter() + Play(B + "CrystalShop", "frames 3", "click MainUI/CrystalShop/Info/BuyBtn", "tree MainUI/CrystalShop/List", "click MainUI/CrystalShop/List/Grid/Item1",
                "tree MainUI/CrystalShop/Info", buy);
            Assert.Contains("in  13016 CMD_TRADE_SHOP_LISTCS {\"m_bShopType\":0,", output);
            Assert.Contains("\"Star Stone 20\"", output);
            Assert.Contains("\"Phoenix Feather 40\"", output);
            Assert.Contains("NameLabel [UILabel] \"Phoenix Feather\"", output);
            // A single message box in the whole run shows that the early BuyBtn press raised none.
            Assert.Single(Regex.Matches(output, "MsgBox: "));
            Assert.Contains("MsgBox: Buy it for 20 crystals?", output);
            Assert.Contains("in  13017 CMD_TRADE_BUYCS {\"m_bShopType\":0,\"m_wItemID\":301,\"m_wCount\":1,", output);
            Assert.Contains("Notify: Bought", output);

            Player.Quit();
            // Preferences are reset again before bob signs in, as the constructor does for a new
            // test.
            Harness.FreshPrefs();
            output = Enter("bob") + Play(B + "CrystalShop", "frames 3", buy);
            Assert.Contains("MsgBox: Not enough crystals. Recharge now?", output);
            // The poor role only gets the recharge question, and no buy request leaves the client.
            Assert.DoesNotContain("CMD_TRADE_BUYCS", output);
        }
    }
}
