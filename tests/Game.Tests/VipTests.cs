using System;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Core;
using Assets.GameLogic.GameModules.VIPModule;
using CProto;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 7: VIP, recharge and the crystal shop, with a role in the game against the server stand-in.</summary>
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

        /// <summary>Logs in to the account's role (VIP level, gifts taken and crystals as given) and enters the main city.</summary>
        static string Enter(uint vip, uint gifts, uint crystals)
        {
            GameServer.World["CMD_LOGINSC"]["m_bLoginType"] = 0;
            uint[] atts = new uint[46];
            atts[(int)CONSTANT.LIFEATT_VIP] = vip;
            atts[(int)CONSTANT.LIFEATT_VIP_GIFT] = gifts;
            atts[(int)CONSTANT.LIFEATT_GOLD] = crystals;
            GameServer.World["CMD_ROLE_LISTSC"]["m_roles"][0]["m_atts"] = new JsonArray(atts.Select(a => (JsonNode)a).ToArray());
            Player.Start("BootScene");
            return Play("frames 10", "input LoginUI/AccountLogin/NameInput ann", "input LoginUI/AccountLogin/PasswordInput secret",
                "send LoginUI/MainLogin OnStartClick", "frames 10");
        }

        /// <summary>Runs player commands and C# steps that read what the user sees; nothing on stderr.</summary>
        static string Play(params object[] steps)
        {
            var (output, err) = Harness.Capture(() =>
            {
                foreach (object step in steps.SelectMany(x => x as object[] ?? new[] { x })) Harness.Step(step);
            });
            Assert.Equal("", err);
            return output;
        }

        const string Vip = "MainUI/VIPShow";

        static int Centred()
        {
            return VIPShowView.Instance.GetCurrentPanel().VipInfo.BasData.ID;
        }

        [Fact]
        public void VipViewShowsEachLevelAndPagesLeftAndRight()
        {
            int right = 0, left = 0;
            string output = Enter(1, 0, 0) + Play("send MainUI ToggleUIBlock VIPShow",
                "frames 2", "tree " + Vip, "click " + Vip + "/RightBtn", (Action)(() => right = Centred()), "click " + Vip + "/LeftBtn", "click " + Vip + "/LeftBtn", (Action)(() => left = Centred()));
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
            string output = Enter(1, 1, 0) + Play("send MainUI ToggleUIBlock VIPShow", "frames 2", "tree " + panel, "click " + panel + "/SalaryBtn", "click " + panel + "/GiftBtn", "frames 5");
            Assert.Contains("in  13012 CMD_BENEFIT_SALARY_INFOCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("GiftBtn [UIButtonMessage]", output);
            Assert.Contains("in  13011 CMD_BENEFIT_VIP_DAILYCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 salary taken", output);
            Assert.Contains("in  13010 CMD_BENEFIT_GIFTCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 gift taken", output);

            GameServer.World["CMD_BENEFIT_GIFTSC"] = new JsonObject { ["m_bResult"] = 1 };
            Assert.Contains("Notify: The bag is full", Play("click " + panel + "/GiftBtn", "frames 5"));
        }

        [Fact]
        public void RechargeOrdersForTheChannelNothingIsCreditedUnpaidAndAConfirmedChargeRaisesVip()
        {
            int raisedTo = 0;
            string item = "MainUI/Recharge/List/Grid/Item0";
            string output = Enter(0, 0, 30) + Play("send MainUI ToggleUIBlock Recharge", "frames 1",
                "tree MainUI/Recharge/List/Grid", "click " + item, "send UIMsgCenter/MessageBox OnYes", "frames 5", "tree MainUI/Recharge/goldLabel");
            Assert.Contains("Item0 [RechargeShopItem,UIButtonMessage]", output);
            Assert.Contains("\"60 crystals\"", output);
            Assert.Contains("\"330 crystals\"", output);
            Assert.Contains("MsgBox: Buy 60 crystals for $6?", output);
            Assert.Contains("in  13006 CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":0,\"m_szProductId_arraylen\":9,\"m_szProductId\":\"crystal60\"", output);
            Assert.Contains("goldLabel [UILabel] \"30\"", output);
            Assert.Equal(0, Module<VIPManager>.Instance.CurrentVipLevel);

            // the channel confirms the payment: the server raises the role's VIP level, charge and crystals and reports the charge
            Module<VIPManager>.Instance.refreshVipLevelHandler += level => raisedTo = level;
            GameServer.World["CMD_ROLE_ATT_CHANGESC"] = JsonNode.Parse("{\"m_atts\":[{\"m_bIndex\":43,\"m_dwValue\":1},{\"m_bIndex\":42,\"m_dwValue\":60},{\"m_bIndex\":31,\"m_dwValue\":90}]}");
            GameServer.World["then"]["CMD_TRADE_COMMON_ORDERCS"] = new JsonArray("CMD_ROLE_ATT_CHANGESC", "CMD_CONSUMESTAT_CHARGEOKSC");
            output = Play("click " + item, "send UIMsgCenter/MessageBox OnYes", "frames 5", "tree MainUI/Recharge/goldLabel");
            Assert.Contains("TalkingData OnChargeSuccess order-1", output);
            Assert.Contains("goldLabel [UILabel] \"90\"", output);
            Assert.Equal(1, raisedTo);
        }

        [Fact]
        public void CrystalShopListsGoodsAndTooFewCrystalsAskToRecharge()
        {
            string output = Enter(0, 0, 30) + Play("send MainUI ToggleUIBlock CrystalShop",
                "frames 3", "tree MainUI/CrystalShop/List", "click MainUI/CrystalShop/List/Grid/Item1", "tree MainUI/CrystalShop/Info",
                "click MainUI/CrystalShop/Info/BuyBtn", "send UIMsgCenter/MessageBox OnNo", "click MainUI/CrystalShop/List/Grid/Item0", "click MainUI/CrystalShop/Info/BuyBtn",
                "send UIMsgCenter/MessageBox OnYes", "frames 5");
            Assert.Contains("in  13016 CMD_TRADE_SHOP_LISTCS {\"m_bShopType\":0,", output);
            Assert.Contains("\"Star Stone 20\"", output);
            Assert.Contains("\"Phoenix Feather 40\"", output);
            Assert.Contains("NameLabel [UILabel] \"Phoenix Feather\"", output);
            Assert.Contains("MsgBox: Not enough crystals. Recharge now?", output);
            Assert.Contains("MsgBox: Buy it for 20 crystals?", output);
            Assert.Contains("in  13017 CMD_TRADE_BUYCS {\"m_bShopType\":0,\"m_wItemID\":301,\"m_wCount\":1,", output);
            Assert.Contains("Notify: Bought", output);
        }
    }
}
