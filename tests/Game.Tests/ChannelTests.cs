/*
 * Runs the booted game once per channel SDK and checks sign-in, logout, account switching and
 * recharge orders. Each test writes the SDK setting file and clears PlatformAbstractLayer's cached
 * instance, so the next boot loads that SDK. It then plays command steps that answer the phone's
 * native queries and send each SDK receiver its messages. The constructor starts a local game
 * server and web services on free ports and passes them on through environment variables; Dispose
 * writes the setting back and stops both. Every assertion reads the player's captured output,
 * which logs game commands, native activity calls, web requests and UI messages, with stderr after
 * "ERR".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Assets.Core;
using Assets.Core.PAL;
using Xunit;

namespace Game.Tests
{
    /// <summary>The channel SDKs, each chosen by Resources/Settings/SDK: sign-in through its message receiver, payment, logout.</summary>
    public class ChannelTests : IDisposable
    {
        /// <summary>
        /// Every test in this class reads and rewrites this one setting file. xUnit runs the tests
        /// of one class one after another, so two tests never write it at the same time.
        /// </summary>
        static readonly string Setting = Path.Combine(UnityEngine.Resources.Root, "Settings", "SDK.txt");
        /// <summary>
        /// Read when the instance is built, and xUnit builds one instance per test. UseSdk(null) in
        /// Dispose writes this text back, so each test leaves the file as it found it.
        /// </summary>
        readonly string _saved = File.ReadAllText(Setting);

        public ChannelTests()
        {
            Harness.FreshPrefs();
            // Raises the pool's minimum so the two local servers and the game's network callbacks
            // get threads at once. Otherwise they can wait on the pool's gradual growth while the
            // frame-counted steps run on.
            ThreadPool.SetMinThreads(16, 16);
            // A static flag keeps its value from one test to the next, so isCurrentFB is reset to
            // false before each one.
            LoginSub_AccountLogin.isCurrentFB = false;
            // Start(0) lets the server pick a free port. The game reads the returned value from
            // GAME_SERVER_PORT, so parallel runs never fight over a fixed port.
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
            // The web services also choose their own port; the "web /..." requests asserted below
            // go to this host and port.
            Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + WebServices.Start(0));
        }

        public void Dispose()
        {
            // The setting is restored and the cached layer dropped before the servers stop, so the
            // next test boots from the original file.
            UseSdk(null);
            GameServer.Stop();
            WebServices.Stop();
            Environment.SetEnvironmentVariable("WWW_HOST", null);
        }

        /// <summary>Writes the setting (null: back as it was) and lets PlatformAbstractLayer read it again.</summary>
        void UseSdk(string name)
        {
            // null writes back the text saved at construction; any other name replaces the whole
            // file with the single line "sdk = " plus the name.
            File.WriteAllText(Setting, name == null ? _saved : "sdk = " + name);
            // Sets the private static _instance to null by reflection, so the next
            // PlatformAbstractLayer.Instance builds a new layer from the file just written.
            // Without this step, the SDK loaded at the first boot in the process would serve every
            // later test.
            typeof(PlatformAbstractLayer).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>The player on the scene, running commands and C# steps that read state; returns what it printed, stderr after "ERR".</summary>
        static string Play(string scene, params object[] steps)
        {
            // Capture runs the whole session and returns stdout and stderr apart. Starting,
            // stepping and quitting all happen inside it, so every print of the session is caught.
            var (output, err) = Harness.Capture(() =>
            {
                Player.Start(scene);
                // A step is either a player command string or a delegate run between commands,
                // such as the wait in the account-service test.
                foreach (object step in steps) Harness.Step(step);
                // Quitting inside the capture makes each Play a full boot-to-quit session, so a
                // second Play in the same test starts a fresh game.
                Player.Quit();
            });
            // Callers check a clean run with EndsWith("\nERR "), which holds only when stderr was
            // empty.
            return output + "\nERR " + err;
        }

        /// <summary>Signs in through the channel as the sign-in tests do (91 tells first that its init is done, Taiwan's account screen is closed after
        /// its answer; with no receiver, the account typed in), creates the new account's poor role (no crystals), enters the main city with it and
        /// opens the recharge screen from the city's button; then the commands.</summary>
        static string PlayInGame(string sdk, string receiver, string answer, params string[] commands)
        {
            // With no receiver (the last recharge row), the stock account is signed in through the
            // harness. Otherwise the phone answers the UIN query, Start is clicked and the
            // receiver gets the login answer. The two SDKs with an extra step get it in place: an
            // init notice before the boot goes on, or the account screen closed after the answer.
            string[] signIn = receiver == null
                ? new[] { "frames 5" }.Concat(Harness.SignIn("ann")).ToArray()
                : new[] { "open UnityEngine.AndroidPhone Phone", "send Phone Answer GetUIN=tb42", sdk == "Nd91SDK" ? "send NdMessageReceiver kNdCPInitDidFinishNotification ok" : "",
                    "frames 5", "send LoginUI/MainLogin OnStartClick", "frames 2", "send " + receiver + " " + answer, "frames 2", sdk == "TaiwanSDK" ? "send LoginUI/AccountLogin OnClose" : "" };
            // Order: boot, sign-in, ten frames for the login reply, LoginTests' role creation,
            // then the recharge screen opened from the main city's button. The caller's commands
            // then act on that screen.
            return Play("BootScene", new[] { "frames 5" }.Concat(signIn).Concat(new[] { "frames 10" }).Concat(LoginTests.NewRole).Concat(new[] { "click MainUI/ButtonController/Buttons/Recharge", "frames 1" }).Concat(commands).ToArray());
        }

        /// <summary>
        /// Each row gives the SDK, its receiver, the native login call expected (null when none is
        /// checked), the login answer with token tk9, and the game account expected. A newline in
        /// the answer splits it into several messages, sent in order. The last column is the logout
        /// message, null when the logout flow is not tested.
        /// </summary>
        [Theory]
        [InlineData("XiaoMiSDK", "XiaoMiMessageReceiver", "xiaomiLogin()", "LOGINSUCCESS uid=mi42&token=tk9", "mi42", "LOGOUTSUCCESS 0")]
        [InlineData("WandoujiaSDK", "WandoujiaMessageReceiver", "wandoujiaLogin()", "LOGINSUCCESS uid=mi42&token=tk9", "mi42", "LOGOUTSUCCESS 0")]
        [InlineData("NineoneSDK", "NineoneMessageReceiver", "nineoneLogin()", "LOGINSUCCESS uid=mi42&token=tk9", "mi42", "LOGOUTSUCCESS 0")]
        [InlineData("TBSDK", "TBMessageReceiver", "tbLogin()", "loginResult redefineRes=tk9", "mi42", "logoutResult 1")]
        [InlineData("PPSDK", "PPMessageReceiver", "ppLogin()", "PPClientLoginNotificationStr tk9", "mi42", "PPClientLogOffNotification 0")]
        [InlineData("OPPOSDK", "OPPOSDKMessageReceiver", "oppoLogin()", "onNearMeGetUserInfoOKCallback uid=mi42&token=tk9", "mi42", null)]
        [InlineData("NGameSDK", "NGameMessageReceiver", null, "LOGINTOKEN tk9\nLOGINUSERINFO {\"id\":\"n7\",\"name\":\"mi42\",\"email\":\"m@x\"}", "mi42", null)]
        [InlineData("NGameSDK", "NGameMessageReceiver", null, "LOGINTOKEN tk9\nLOGINUSERINFO {\"id\":\"n7\",\"name\":\"mi42\"}", "mi42", null)]
        [InlineData("FacebookSDK", "UnityFacebookSDKPlugin", null, "OnLoginComplete {\"user_id\":\"mi42\",\"access_token\":\"tk9\"}", "mi42", null)]
        [InlineData("RuigaoSDK", "RuigaoMessageReceiver", null, "LOGINSUCCESS uid=mi42&sid=tk9", "mi42", null)]
        [InlineData("QH360SDK", "QH360SDKMessageReceiver", "QH360Login(", "QH360SDKsetUserInfo {\"id\":\"mi42\",\"name\":\"Mi\",\"ticket\":\"tk9\"}", "mi42", null)]
        [InlineData("SINASDK", "SINASDKMessageReceiver", "SINALogin()", "onSinaLoginCallback Mi;mi42;tk9", "mi42", null)]
        public void SignInThroughTheReceiverLogsTheGameAccountInAndAfterTheChannelsLogoutStartSignsInAgain(string sdk, string receiver, string phoneLogin, string answer, string account, string logout)
        {
            UseSdk(sdk);
            // The phone answers the UIN query with mi42 before Start is clicked, so channels that
            // ask the phone for the account also get mi42.
            string[] signIn = { "frames 5", "open UnityEngine.AndroidPhone Phone", "send Phone Answer GetUIN=mi42",
                "frames 5", "send LoginUI/MainLogin OnStartClick", "frames 2" };
            // the same user signs in again with a new session (code, token): the same game account
            string[] signOutAndIn = logout == null ? new string[0] : new[] { "send " + receiver + " " + logout, "frames 10",
                "send LoginUI/MainLogin OnStartClick", "frames 2", "send " + receiver + " " + answer.Replace("tk9", "tk8"), "frames 10" };
            // Each line of the answer becomes its own send to the receiver. The optional logout
            // and second sign-in follow, and in that second answer tk9 becomes tk8.
            string output = Play("BootScene", signIn.Concat(answer.Split('\n').Select(a => "send " + receiver + " " + a)).Concat(new[] { "frames 10" }).Concat(signOutAndIn).ToArray());
            // The boot log names the SDK read from the setting file, which proves UseSdk took
            // effect.
            Assert.Contains("SDK: " + sdk, output);
            if (phoneLogin != null) Assert.Contains("java com.unity3d.player.UnityPlayer.currentActivity." + phoneLogin, output);
            // The first login command carries the account from the row, ticket tk9 and server ID
            // 1.
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"" + account + "\",\"m_szTicket\":\"tk9\",\"m_dwServerID\":1", output);
            Assert.Contains("CreateRoleState entered.", output);
            if (logout != null)
            {
                Assert.Contains("Notify: You have signed out of the channel account.", output);
                // Splitting on a text and subtracting one counts its occurrences. Two entries into
                // the login state mean the channel's logout went back to the account login and the
                // second Start began it again.
                Assert.Equal(2, output.Split("Account login state entered.").Length - 1);
                // The native login call is made once per Start, so it appears twice.
                Assert.Equal(2, output.Split("currentActivity." + phoneLogin).Length - 1);
                // The second login command carries the new session's ticket tk8 for the same
                // account.
                Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"" + account + "\",\"m_szTicket\":\"tk8\"", output);
            }
        }

        /// <summary>
        /// Rows for SDKs whose logout is confirmed in a message box. The ticket column is what the
        /// server receives, and for the third row it differs from the token in the login answer.
        /// The init column, when set, is a native init notice sent before the sign-in.
        /// </summary>
        [Theory]
        [InlineData("UCSDK", "UnityMessageHandler", "OnSDKInit 0", "OnLoginRsp uc42;tk9", "uc42", "tk9", "OnLogout 0")]
        [InlineData("AnzhiSDK", "UnityMessageHandler", null, "OnLoginRsp uid^az42&username^Az&token^tk9", "az42", "tk9", "OnLogout 0")]
        [InlineData("KuaiYongSDK", "UnityMessageHandler", null, "OnLoginRsp ky42;Ky;tk9", "ky42", "23d9d98c638136389a8f0518eeaa2b91", "OnLogout 0")]
        [InlineData("Nd91SDK", "NdMessageReceiver", "kNdCPInitDidFinishNotification ok", "kNdCPLoginNotification redefineRes=userOK", "n42", "sess7", "kNdCPSessionInvalidNotification 0")]
        public void TheNativeInitSignInAndLogoutReachTheActiveSdk(string sdk, string receiver, string init, string answer, string account, string ticket, string logout)
        {
            UseSdk(sdk);
            // The phone answers both the UIN and the session queries. In the row whose answer
            // carries no account, n42 and sess7 reach the server only through these answers.
            string[] start = { "frames 1", "open UnityEngine.AndroidPhone Phone", "send Phone Answer GetUIN=n42", "send Phone Answer GetSession=sess7" };
            string[] signIn = { "frames 5", "frames 5", "send LoginUI/MainLogin OnStartClick", "frames 2", "send " + receiver + " " + answer, "frames 10" };
            // The init notice, when the row has one, comes before the sign-in. The logout is then
            // confirmed with OnYes, which brings the second login-state entry.
            string output = Play("BootScene", start.Concat(init == null ? new string[0] : new[] { "send " + receiver + " " + init }).Concat(signIn)
                .Concat(new[] { "send " + receiver + " " + logout, "frames 2", "send UIMsgCenter/MessageBox OnYes", "frames 5" }).ToArray());
            Assert.Equal(2, output.Split("Account login state entered.").Length - 1);
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"" + account + "\",\"m_szTicket\":\"" + ticket + "\"", output);
            // Only this SDK's login call goes through getSDK on the activity.
            if (sdk == "Nd91SDK") Assert.Contains("currentActivity.getSDK.NdLogin()", output);
            // Only the first row also checks a failed init; the others end here.
            if (sdk != "UCSDK") return;
            // UseSdk clears the cached layer again, so the second boot builds a fresh SDK instead
            // of reusing the one the first session signed in with.
            UseSdk(sdk);
            // Init code 1 instead of 0 shows the retry box, and the account login is never
            // reached.
            output = Play("BootScene", start.Concat(new[] { "send " + receiver + " OnSDKInit 1", "frames 5" }).ToArray());
            Assert.Contains("MsgBox: Cannot reach the game service. Tap to try again.", output);
            Assert.DoesNotContain("Account login state entered.", output);
        }

        [Fact]
        public void SwitchingAccountOnXiaoMiSignsOutOfTheChannelAndInAsAnotherUser()
        {
            UseSdk("XiaoMiSDK");
            const string R = "XiaoMiMessageReceiver";
            // The first answer (mi42) arrives after the account button, without Start. The account
            // button again brings a box whose Yes switches account. The channel then reports its
            // logout, and a second answer for mi43 with tk8 comes before Start.
            string output = Play("BootScene", "frames 10",
                "send LoginUI/MainLogin OnAccountClick", "send " + R + " LOGINSUCCESS uid=mi42&token=tk9", "frames 2",
                "send LoginUI/MainLogin OnAccountClick", "frames 2", "tree UIMsgCenter/MessageBox", "send UIMsgCenter/MessageBox OnYes", "frames 2",
                "send " + R + " LOGOUTSUCCESS 0", "frames 10",
                "send " + R + " LOGINSUCCESS uid=mi43&token=tk8", "send LoginUI/MainLogin OnStartClick", "frames 10");
            // The box's Yes label is dumped by the tree command and reads "Switch account".
            Assert.Contains("YesLabel [UILabel] \"Switch account\"", output);
            // Searching from the first "Switch account" checks order: the native logout comes
            // after the box. The next assert, searching from the logout, puts the new login call
            // after it.
            Assert.Contains("currentActivity.xiaomiLogout()", output.Substring(output.IndexOf("Switch account")));
            Assert.Contains("currentActivity.xiaomiLogin()", output.Substring(output.IndexOf("xiaomiLogout()")));
            Assert.Contains("Notify: You have signed out of the channel account.", output);
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"mi43\",\"m_szTicket\":\"tk8\"", output);
            // No login command names mi42, because the first answer was never followed by Start
            // before the switch.
            Assert.DoesNotContain("mi42\",", output);
            Assert.EndsWith("\nERR ", output);
        }

        [Theory]
        [InlineData("BaiduSDK")]
        [InlineData("CWSDK")]
        public void SwitchingAccountSignsOutOfTheChannelSoTheNextSignInIsAnotherUser(string sdk)
        {
            UseSdk(sdk);
            const string R = "UnityMessageHandler";
            // The login answer comes before any click, the switch is confirmed, and Start brings a
            // second answer for mi43 with tk8.
            string output = Play("BootScene", "frames 10", "send " + R + " OnLoginRsp uid=mi42&token=tk9&username=Mi", "frames 2",
                "send LoginUI/MainLogin OnAccountClick", "frames 2", "send UIMsgCenter/MessageBox OnYes", "frames 2",
                "send LoginUI/MainLogin OnStartClick", "frames 2", "send " + R + " OnLoginRsp uid=mi43&token=tk8&username=Mi", "frames 10");
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"mi43\",\"m_szTicket\":\"tk8\"", output);
            // The old user's account never reaches the server after the switch.
            Assert.DoesNotContain("mi42\",", output);
        }

        /// <summary>
        /// Channels whose token is checked by the web services before the game login. button is the
        /// click that starts the channel sign-in, then is the step run after the lookup, account is
        /// the game account expected, and request is the web query expected.
        /// </summary>
        [Theory]
        [InlineData("YingYongBaoSDK", "YingYongBaoMessageReceiver", "OnStartClick", "loginSuccess {\"openId\":\"o1\",\"userId\":\"yy42\",\"pf\":\"qq\",\"pfKey\":\"k\",\"accesstoken\":\"at\",\"paytoken\":\"pt\",\"nickName\":\"Yy\"}",
            "frames 1", "yy42", "web /new/app/access.php?method=YingYongBao&pf=qq&openid=o1&openkey=at&")]
        [InlineData("SDK.ThailandLineSDK", "ThailandLineMessageReceiver", "OnAccountClick", "loginSuccess {\"uid\":\"line42\",\"accessToken\":\"at\"}",
            "send LoginUI/MainLogin OnStartClick", "line42", "web /new/access.php?method=line&str=at&uid=line42")]
        [InlineData("TaiwanSDK", "UnityMessageHandler", "OnStartClick", "OnLoginRsp username^tw42&password^tk9&email^tw@x&baobaoid^bb",
            "send LoginUI/AccountLogin OnClose", "tw@x", "web /sid.ashx?u_id=tw42")]
        public void SignInThroughTheChannelsAccountServiceLogsTheGameAccountIn(string sdk, string receiver, string button, string answer, string then, string account, string request)
        {
            UseSdk(sdk);
            // Taiwan's id lookup answers on the phone's network thread, in real time: wait for it
            Action lookup = () => SpinWait.SpinUntil(() => !(PlatformAbstractLayer.Instance.SDK is TaiwanSDK t) || t.getBaobaoID() == "bb42", 5000);
            // 40 frames give the web check time, and the lookup delegate runs between commands, so
            // the step that follows sees the id.
            string output = Play("BootScene", "frames 10", "send LoginUI/MainLogin " + button, "frames 2",
                "send " + receiver + " " + answer, "frames 40", lookup, then, "frames 10");
            Assert.Contains(request, output);
            // In the third row the game account is the email from the answer, not its username.
            Assert.Contains("in  12103 CMD_LOGINCS {\"m_szAccount\":\"" + account + "\",\"m_szTicket\":\"tk9\"", output);
            Assert.Contains("CreateRoleState entered.", output);
        }

        [Fact]
        public void EveryOtherChannelSdkInitsAndShowsTheLoginScreen()
        {
            // Each SDK gets its own UseSdk and Play, so each boot loads only the SDK just written.
            // Each must reach the account login on Start with an empty stderr.
            foreach (string sdk in "AnzhiSDK BaiduSDK CWSDK DJ91SDK DJJSDK DianjinSDK ElmeroSDK KuaiYongSDK MelveRoSDK NGameSDK DownjoySDK DuoKuSDK FacebookSDK GfanSDK HuaweiSDK IPaySDK TaiwanSDK YingYongBaoSDK SDK.ThailandLineSDK".Split(' '))
            {
                UseSdk(sdk);
                string output = Play("BootScene", "frames 5", "frames 5", "send LoginUI/MainLogin OnStartClick", "frames 2");
                Assert.Contains("SDK: " + sdk, output);
                Assert.Contains("Account login state entered.", output);
                Assert.EndsWith("\nERR ", output);
            }
        }

        [Fact]
        public void AFailedOrCancelledSignInShowsTheMessageAndLogsNothingIn()
        {
            // Four failure cases, each with its own setting and boot.
            UseSdk("TBSDK");
            string output = Play("BootScene", "frames 10", "send LoginUI/MainLogin OnStartClick",
                "send TBMessageReceiver loginResult fail", "frames 5");
            // A login result of "fail" shows the retry warning.
            Assert.Contains("Warning: Cannot reach the game service. Tap to try again.", output);
            UseSdk("XiaoMiSDK");
            output = Play("BootScene", "frames 10", "send LoginUI/MainLogin OnStartClick",
                "send XiaoMiMessageReceiver LOGINCANCEL 3002", "frames 5");
            // The cancel code only shows up in the output, and no login command is sent.
            Assert.Contains("LOGINCANCEL 3002", output);
            Assert.DoesNotContain("CMD_LOGINCS", output);
            UseSdk("YingYongBaoSDK");
            // A web answer with ret 1 fails the token check. The channel asks for a new sign-in
            // and logs out natively, and the game login is never sent.
            GameServer.World["web"]["/new/app/access.php"]["ret"] = 1;
            output = Play("BootScene", "frames 10", "send LoginUI/MainLogin OnStartClick",
                "send YingYongBaoMessageReceiver loginSuccess {\"openId\":\"o1\",\"userId\":\"yy42\",\"pf\":\"qq\",\"pfKey\":\"k\",\"accesstoken\":\"at\",\"paytoken\":\"pt\",\"nickName\":\"Yy\"}", "frames 40");
            Assert.Contains("MsgBox: The channel sign-in has expired. Please sign in again.", output);
            Assert.Contains("currentActivity.yingyongbaoLogout()", output);
            Assert.DoesNotContain("CMD_LOGINCS", output);
            UseSdk("SDK.ThailandLineSDK");
            GameServer.World["web"]["/new/access.php"]["ret"] = 1;
            output = Play("BootScene", "frames 10", "send LoginUI/MainLogin OnAccountClick",
                "send ThailandLineMessageReceiver loginSuccess {\"uid\":\"line42\",\"accessToken\":\"a+b\"}", "frames 40", "send LoginUI/MainLogin OnStartClick");
            Assert.Contains("web /new/access.php?method=line&str=a%2Bb&uid=line42", output);
            Assert.DoesNotContain("not shown", output);
            Assert.DoesNotContain("CMD_LOGINCS", output);
        }

        [Fact]
        public void YingYongBaoPaysForEachTencentOrderThroughItsPayGateUnpaidCreditsNothing()
        {
            UseSdk("YingYongBaoSDK");
            // Two products are bought in turn from the recharge screen, each confirmed in a box.
            // The gold label is dumped between them.
            string output = PlayInGame("YingYongBaoSDK", "YingYongBaoMessageReceiver",
                "loginSuccess {\"openId\":\"o1\",\"userId\":\"yy42\",\"pf\":\"qq\",\"pfKey\":\"k\",\"accesstoken\":\"at\",\"paytoken\":\"pt\",\"nickName\":\"Yy\"}",
                "click MainUI/Recharge/List/Grid/Item0", "send UIMsgCenter/MessageBox OnYes", "frames 5", "tree MainUI/Recharge/goldLabel",
                "click MainUI/Recharge/List/Grid/Item1", "send UIMsgCenter/MessageBox OnYes", "frames 5");
            // The order names the channel by its numeric SDK code.
            Assert.Contains("CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":32,", output);
            // each order answered with its product, its crystals and its price
            Assert.Contains("HandleYingYongBao:productId=crystal60 orderid=order-7serverId=1 saveValue=60 ", output);
            Assert.Contains("\"m_szProductId\":\"crystal60\",\"m_szOrderId_arraylen\":7,\"m_szOrderId\":\"order-7\",\"m_dwZoneId\":1,\"m_dwCrystal\":60,\"m_dwAmount\":6,", output);
            Assert.Contains("HandleYingYongBao:productId=crystal300 orderid=order-7serverId=1 saveValue=330 ", output);
            Assert.Contains("\"m_szProductId\":\"crystal300\",\"m_szOrderId_arraylen\":7,\"m_szOrderId\":\"order-7\",\"m_dwZoneId\":1,\"m_dwCrystal\":330,\"m_dwAmount\":30,", output);
            // The pay-gate request packs order id, zone and role into extend, with "|" encoded as
            // %7C. It also carries openid, openkey and pay token, taken from the login answer's
            // openId, accesstoken and paytoken.
            Assert.Contains("web /YingYongBao/lp_YingYongBao.php?source=YingYongBao_Pay_Pre&extend=orderid:order-7%7Cattazoneid:1%7Croleid:10001&openid=o1&openkey=at&pay_token=pt", output);
            // The gold label still reads 0: ordering and calling the pay gate add no crystals.
            Assert.Contains("goldLabel [UILabel] \"0\"", output);
            Assert.EndsWith("\nERR ", output);
        }

        /// <summary>
        /// order is the order command or native text expected after the purchase; pay is the
        /// channel's pay call. In the last row both are the same native buy call, so no order
        /// command is checked.
        /// </summary>
        [Theory]
        [InlineData("XiaoMiSDK", "XiaoMiMessageReceiver", "LOGINSUCCESS uid=mi42&token=tk9", "CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":10,", "call xiaomi sdk")]
        [InlineData("WandoujiaSDK", "WandoujiaMessageReceiver", "LOGINSUCCESS uid=wd42&token=tk9", "CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":11,", "call wandoujia sdk")]
        [InlineData("NineoneSDK", "NineoneMessageReceiver", "LOGINSUCCESS uid=n42&token=tk9", "CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":21,", "call Nineone sdk")]
        [InlineData("TBSDK", "TBMessageReceiver", "loginResult redefineRes=code7", "CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":14,", "call tongbu sdk")]
        [InlineData("PPSDK", "PPMessageReceiver", "PPClientLoginNotificationStr pp-tok", "CMD_TRADE_PP_ORDERCS {", "call PP sdk")]
        [InlineData("OPPOSDK", "OPPOSDKMessageReceiver", "onNearMeGetUserInfoOKCallback uid=op42&token=tk9", "CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":22,",
            "currentActivity.OPPOPay(600, http://interface.game-portal.example/oppo/lp_oppo.php, , zoneid:1|roleid:10001, First charge doubles the crystals, 60 crystals, 1, 1)")]
        [InlineData("AnzhiSDK", "UnityMessageHandler", "OnLoginRsp uid^az42&username^Az&token^tk9", "CMD_TRADE_COMMON_ORDERCS {\"m_dwSDK\":12,", "call Anzhi sdk")]
        [InlineData("Nd91SDK", "NdMessageReceiver", "kNdCPLoginNotification redefineRes=userOK", "out 13002 CMD_TRADE_91_ORDERSC {\"m_szProductId_arraylen\":9,\"m_szProductId\":\"crystal60\",\"m_szOrderId_arraylen\":8,\"m_szOrderId\":\"order-91\"", "call 91 sdk")]
        [InlineData("MelveRoSDK", "UnityMessageHandler", "OnLoginRsp userName=mv42&token=tk9&memberId=7", "CMD_TRADE_MELVERO_ORDERCS {", "call melvero sdk")]
        [InlineData("IPaySDK", null, null, "CMD_TRADE_IPAY_ORDERCS {", "call IAppPay sdk")]
        [InlineData("TaiwanSDK", "UnityMessageHandler", "OnLoginRsp username^tw42&password^tk9&email^tw@x", "currentActivity.GooglePlayBuy(crystal60)", "currentActivity.GooglePlayBuy(crystal60)")]
        public void ChoosingARechargeProductOrdersForTheSignedInChannelAndCallsItsPayUnpaidCreditsNothing(string sdk, string receiver, string answer, string order, string pay)
        {
            UseSdk(sdk);
            // Item0 is the first product. Its box is confirmed, and the gold label is dumped to
            // show that no crystals were added.
            string output = PlayInGame(sdk, receiver, answer, "click MainUI/Recharge/List/Grid/Item0", "send UIMsgCenter/MessageBox OnYes", "frames 5", "tree MainUI/Recharge/goldLabel");
            // The role reached the main city before the recharge screen was opened.
            Assert.Contains("In main city state entered.", output);
            Assert.Contains(order, output);
            Assert.Contains(pay, output);
            Assert.Contains("goldLabel [UILabel] \"0\"", output);
            Assert.EndsWith("\nERR ", output);
        }
    }
}
