using System;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Core;
using Assets.Core.PAL;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.ShopModule;
using Assets.GameLogic.GameModules.VIPModule;
using CProto;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>Issue 7: VIP, recharge and the crystal shop, with a role in the game against the server stand-in.</summary>
    public class VipTests : IDisposable
    {
        readonly ITestOutputHelper _log;

        public VipTests(ITestOutputHelper log)
        {
            _log = log;
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
            GameServer.World["then"]["CMD_BENEFIT_SALARY_INFOCS"] = new JsonArray("CMD_TRADE_IAP_INFOSC");
        }

        public void Dispose()
        {
            Module<ShopModule>.Destroy();
            Module<VIPManager>.Destroy();
            Module<PackObjManager>.Destroy();
            Module<GameSettingModule>.Destroy();
            Module<CharacterManager>.Destroy();
            Module<GameOnlineManager>.Destroy();
            GameServer.Stop();
        }

        /// <summary>What GameBaseState and the login do for this area: its modules made, the server list asked, the account's role entered.</summary>
        static Action Enter(uint vip, uint gifts, uint crystals)
        {
            return () =>
            {
                Module<GameOnlineManager>.Create();
                Module<CharacterManager>.Create();
                Module<GameSettingModule>.Create();
                Module<PackObjManager>.Create();
                Module<VIPManager>.Create();
                Module<ShopModule>.Create();
                GameOnlineManager.Instance.AccountManager.CurrentAccount = new GameAccount();
                GameOnlineManager.Instance.ServerManager.RequestServerList();
                uint[] atts = new uint[46];
                atts[(int)CONSTANT.LIFEATT_VIP] = vip;
                atts[(int)CONSTANT.LIFEATT_VIP_GIFT] = gifts;
                atts[(int)CONSTANT.LIFEATT_GOLD] = crystals;
                Module<CharacterManager>.Instance.SetMasterRole(new RoleInfo { m_base = new SimpleRoleBase { m_dwRoleID = 10001, m_szName = "Gawain" }, m_atts_arraylen = 46, m_atts = atts });
            };
        }

        /// <summary>Runs player commands and C# steps (what GameBaseState's Update and the prefabs would do) on an empty scene.</summary>
        (string Out, string Err) Play(params object[] steps)
        {
            var result = Harness.Capture(() =>
            {
                Player.Start("VipScene");
                foreach (object step in new object[] { "open MainUI", "open IAP" }.Concat(steps.SelectMany(x => x as object[] ?? new[] { x })))
                {
                    Harness.Step(step, true);
                }
                Player.Quit();
            });
            _log.WriteLine(result.Out + "\nERR " + result.Err);
            return result;
        }

        /// <summary>A screen of the main UI holding its view, as its prefab would.</summary>
        static object[] Screen(string view, string name)
        {
            return new object[] { "open " + view + " MainUI/" + name, "open UIBlock MainUI/" + name };
        }

        static Action Show(string name)
        {
            return () => MainUI.Instance.ShowUIBlock(name, true);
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
            var (output, err) = Play(Enter(1, 0, 0), "frames 5", Screen("VIPShowView", "VIPShow"),
                "set " + Vip + "/PageController ScrollPageController PageContainer " + Vip + "/PanelGrid", "frames 1", Show("VIPShow"), "frames 2",
                "tree " + Vip, "send " + Vip + " OnRight", (Action)(() => right = Centred()), "send " + Vip + " OnLeft", "send " + Vip + " OnLeft", (Action)(() => left = Centred()));
            Assert.Equal(11, output.Split("MainInfoPanel(Clone) [VipPanel]").Length - 1);
            Assert.Contains("\"VIP1 privileges: 1 welfare doubles, 6 arena fights a day\"", output);
            Assert.Contains("\"VIP11 privileges: 11 welfare doubles, 16 arena fights a day\"", output);
            Assert.Contains("CurrentLabel [UILabel] \"VIP1\"", output);
            Assert.Contains("\"Charge 20 more crystals to reach VIP2\"", output);
            Assert.Equal(3, right);
            Assert.Equal(1, left);
            Assert.Equal("", err);
        }

        [Fact]
        public void VipSalaryAndGiftAreTakenAndARefusedGiftShowsTheMessage()
        {
            string panel = Vip + "/PanelGrid/MainInfoPanel(Clone)";
            var (output, err) = Play(Enter(1, 1, 0), "frames 5", Screen("VIPShowView", "VIPShow"),
                "set " + Vip + "/PageController ScrollPageController PageContainer " + Vip + "/PanelGrid", "frames 1", Show("VIPShow"), "frames 2", "tree " + panel,
                "click " + panel + "/SalaryBtn", "click " + panel + "/GiftBtn", "frames 5",
                (Action)(() => GameServer.World["CMD_BENEFIT_GIFTSC"] = new JsonObject { ["m_bResult"] = 1 }), "click " + panel + "/GiftBtn", "frames 5");
            Assert.Contains("in  13012 CMD_BENEFIT_SALARY_INFOCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("GiftBtn [UIButtonMessage]", output);
            Assert.Contains("in  13011 CMD_BENEFIT_VIP_DAILYCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 salary taken", output);
            Assert.Contains("in  13010 CMD_BENEFIT_GIFTCS {\"m_dwVipLvl\":1,", output);
            Assert.Contains("Notify: VIP1 gift taken", output);
            Assert.Contains("Notify: The bag is full", output);
            Assert.Equal("", err);
        }

        [Fact]
        public void RechargeOrdersForTheChannelNothingIsCreditedUnpaidAndAConfirmedChargeRaisesVip()
        {
            int raisedTo = 0;
            string item = "MainUI/Recharge/List/Grid/Item0";
            var (output, err) = Play(Enter(0, 0, 30), "frames 5", Screen("RechargeView", "Recharge"), "frames 1", Show("Recharge"), "frames 1",
                "tree MainUI/Recharge/List/Grid", "click " + item, "send UIMsgCenter/MessageBox OnYes", "frames 5",
                (Action)(() => Assert.Equal(0, Module<VIPManager>.Instance.CurrentVipLevel)), "tree MainUI/Recharge/goldLabel",
                (Action)(() =>
                {
                    Module<VIPManager>.Instance.refreshVipLevelHandler += level => raisedTo = level;
                    GameServer.World["CMD_ROLE_ATT_CHANGESC"] = JsonNode.Parse("{\"m_atts\":[{\"m_bIndex\":43,\"m_dwValue\":1},{\"m_bIndex\":42,\"m_dwValue\":60},{\"m_bIndex\":31,\"m_dwValue\":90}]}");
                    GameServer.World["then"]["CMD_TRADE_COMMON_ORDERCS"] = new JsonArray("CMD_ROLE_ATT_CHANGESC", "CMD_CONSUMESTAT_CHARGEOKSC");
                }),
                "click " + item, "send UIMsgCenter/MessageBox OnYes", "frames 5", "tree MainUI/Recharge/goldLabel");
            Assert.Contains("Item0 [RechargeShopItem,UIButtonMessage]", output);
            Assert.Contains("\"60 crystals\"", output);
            Assert.Contains("\"330 crystals\"", output);
            Assert.Contains("MsgBox: Buy 60 crystals for $6?", output);
            Assert.Contains("in  13006 CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":0,\"m_szProductId_arraylen\":9,\"m_szProductId\":\"crystal60\"", output);
            Assert.Contains("goldLabel [UILabel] \"30\"", output);
            Assert.Contains("TalkingData OnChargeSuccess order-1", output);
            Assert.Contains("goldLabel [UILabel] \"90\"", output);
            Assert.Equal(1, raisedTo);
            Assert.Equal("", err);
        }

        [Fact]
        public void RechargeOnTheOppoChannelOrdersWithItsTypeAndPaysThroughItsSdk()
        {
            // what "sdk = OPPOSDK" in Resources/Settings/SDK selects; the channel's SDK fills the account as the login does
            System.Reflection.PropertyInfo sdk = typeof(PlatformAbstractLayer).GetProperty("SDK");
            sdk.SetValue(PlatformAbstractLayer.Instance, new OPPOSDK());
            try
            {
                var (output, err) = Play(Enter(0, 0, 30), (Action)(() => { GameAccount a = GameOnlineManager.Instance.AccountManager.CurrentAccount; PlatformAbstractLayer.Instance.SDK.GetGameAccount(ref a); }),
                    "frames 5", Screen("RechargeView", "Recharge"), "frames 1", Show("Recharge"), "click MainUI/Recharge/List/Grid/Item0", "send UIMsgCenter/MessageBox OnYes", "frames 5");
                Assert.Contains("in  13006 CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":22,", output);
                Assert.Contains("currentActivity.OPPOPay(600, http://interface.game-portal.example/oppo/lp_oppo.php, , zoneid:1|roleid:10001, First charge doubles the crystals, 60 crystals, 1, 1)", output);
                Assert.Equal("", err);
            }
            finally
            {
                sdk.SetValue(PlatformAbstractLayer.Instance, new DefaultSDK());
            }
        }

        [Fact]
        public void CrystalShopListsGoodsAndTooFewCrystalsAskToRecharge()
        {
            var (output, err) = Play(Enter(0, 0, 30), "frames 2", "open MoneyInfo MainUI/MoneyInfo", Screen("CrystalShopView", "CrystalShop"),
                "frames 1", Show("CrystalShop"), "frames 3", "tree MainUI/CrystalShop/List", "click MainUI/CrystalShop/List/Grid/Item1", "tree MainUI/CrystalShop/Info",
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
            Assert.Equal("", err);
        }
    }
}
