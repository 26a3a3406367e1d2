/*
 * Drives the client through the army group screens with scripted UI commands, then checks the text
 * log those commands produce: messages sent and received, labels dumped by tree, and notices. Each
 * test calls Harness.FreshPrefs and starts its own GameServer, whose port goes into
 * GAME_SERVER_PORT before the client signs in. Dispose quits the player and stops that server.
 * Enter signs in and runs steps through Play, which fails the test on any stderr text. Lead puts
 * the founding steps in Found first, so the later steps run as the new group's leader. A test may
 * call Play again to carry on in the same session, since nothing quits the player between calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CProto;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issues 8 and 28: the army group (ArmyGroupManager and its views), against the server stand-in's shipped world.</summary>
    public class ArmyGroupTests : IDisposable
    {
        /// <summary>
        /// Tap ends in a slash, so Tap + "ArmyGroupUI" becomes the click command "click
        /// MainUI/ButtonController/Buttons/ArmyGroupUI". Box is the message box whose OnYes
        /// confirms prompts, and Tip is the member pop-up whose OnChoose takes a menu number.
        /// </summary>
        const string AG = "MainUI/ArmyGroupUI", Box = "UIMsgCenter/MessageBox", Tip = "MainUI/UIRelationshipTip", Tap = "click MainUI/ButtonController/Buttons/";
        /// <summary>
        /// Sign always picks sign 3, and Color needs a digit appended, so Color + "4" picks colour
        /// 4. M is the first member row, and later rows are reached as M + "(Clone)#0", M +
        /// "(Clone)#1" and so on.
        /// </summary>
        const string I = "MainUI/ArmyGroupInfo", Sign = I + "/SignSelect/Sign3", Color = I + "/ColorSelect/Color", M = AG + "/MemberList/AGManagerItem";
        /// <summary>
        /// Opens the info screen, types the name, picks sign 3 and colour 4, confirms with Verify
        /// and waits five frames for the answer. The founding test's CREATECS assertion checks that
        /// these picks reach the request as flag 3 and colour 4.
        /// </summary>
        static readonly string[] Found = { Tap + "ArmyGroupInfo", "input " + I + "/NameBox Camelot Guard", "click " + Sign, "click " + Color + "4", "send " + I + " Verify", "frames 5" };

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one and the port is
        /// in the environment before any sign-in.
        /// </summary>
        public ArmyGroupTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        /// <summary>
        /// xUnit calls this after every test, including a failed one, so a later test never meets
        /// this test's player or server.
        /// </summary>
        public void Dispose()
        {
            Player.Quit();
            GameServer.Stop();
        }

        /// <summary>Logs in as the account (null: a new one, whose poor role is created) and runs the steps.</summary>
        static string Enter(string account, params string[] steps)
        {
            // BootScene is loaded fresh on each Enter, which is how the founding test can quit and
            // enter again to check a second login.
            Player.Start("BootScene");
            // When an account is given, the steps run unchanged. With null, the role-creation
            // steps come first: pick Warrior, send RadomName, send OnCreate, then wait 60 frames.
            string[] create = account != null ? steps : new[] { "click CreateRoleUI/Warrior", "send CreateRoleUI RadomName", "frames 1", "send CreateRoleUI OnCreate", "frames 60" }.Concat(steps).ToArray();
            // Ten frames pass before the sign-in and ten after it, then the steps run. A null
            // account signs in as bob.
            return Play(new[] { "frames 10" }.Concat(Harness.SignIn(account ?? "bob")).Append("frames 10").Concat(create).ToArray());
        }

        /// <summary>arthur founds "Camelot Guard" (sign 3, colour 4), leads it and sees its screen; then the steps.</summary>
        static string Lead(params string[] steps)
        {
            // For example, Lead("frames 1") runs Found's six steps and then "frames 1", all as
            // arthur.
            return Enter("arthur", Found.Concat(steps).ToArray());
        }

        /// <summary>Runs the commands; nothing on stderr.</summary>
        static string Play(params string[] commands)
        {
            // Harness.Play returns stdout and stderr separately. Requiring empty stderr makes any
            // error text fail the test, even when every assertion on the output holds.
            var (output, err) = Harness.Play(commands);
            Assert.Equal("", err);
            return output;
        }

        [Fact]
        public void APoorRoleInNoGroupBrowsesTheListAndAsksToJoinItsSecond()
        {
            // OnJoin takes a zero-based index into the listed groups. Here 1 picks the second
            // line, Round Table, whose JOINCS carries gang id 7.
            string output = Enter(null, Tap + "ArmyGroupUI", "frames 5", "send " + AG + " OnJoin 1", "frames 5", "tree " + AG);
            // In the log, lines starting with "out " hold ...SC messages and lines starting with
            // "in " hold ...CS messages, each with number, name and JSON body.
            Assert.Contains("out 16001 CMD_SSID_GANG_LIST_ENDSC", output);
            Assert.Contains("ListLabel [UILabel] \"1 Saxons Cerdic 12\n2 Round Table Percival 3\n\"", output);
            Assert.Contains("in  16006 CMD_SSID_GANG_JOINCS {\"m_dwGangId\":7,", output);
            Assert.Contains("Notify: Asked to join Round Table", output);
            Assert.Contains("Notify: Applicant refused", output);
            // An empty NameLabel after the refusal shows the role still belongs to no group.
            Assert.Contains("NameLabel [UILabel] \"\"", output);
        }

        [Fact]
        public void CamelotGuardFoundedWithSign3AndColour4IsKeptAndItsNoticeEditedFreeAtTheNextLogin()
        {
            // SignDecLabel is dumped right after the sign click. The same label shows "Choose a
            // sign" in the full dump and "Choose a colour" in the later one.
            string output = Enter("arthur", Tap + "ArmyGroupInfo", "tree " + I, "input " + I + "/NameBox Camelot Guard", "click " + Sign, "tree " + I + "/SignDecLabel",
                "click " + Color + "4", "send " + I + " Verify", "frames 5", "tree " + AG + "/NameLabel");
            Assert.Contains("NameDecLabel [UILabel] \"Name\"", output);
            Assert.Contains("\"1. Founding an army group takes level 30 and 1,000,000 copper.\n2.", output);
            Assert.Contains("SignDecLabel [UILabel] \"Choose a sign\"", output);
            Assert.Contains("SignDecLabel [UILabel] \"Choose a colour\"", output);
            Assert.DoesNotContain("\"armygroup_", output);
            Assert.Contains("in  16002 CMD_SSID_GANG_CREATECS {\"m_dwFlagId\":3,\"m_dwFlagColor\":4,", output);
            Assert.Contains("\"m_szGangName\":\"Camelot Guard\"", output);
            Assert.Contains("Notify: Army group founded", output);
            // Founding also sends the role an attribute change, and its value 12 is the number the
            // next login's requests carry as m_dwGangId.
            Assert.Contains("out 13018 CMD_ROLE_ATT_CHANGESC {\"m_atts_arraylen\":1,\"m_atts\":[{\"m_bIndex\":50,\"m_dwValue\":12,", output);
            Assert.Contains("NameLabel [UILabel] \"Camelot Guard\"", output);

            // The server keeps running between the two logins, so the group founded above still
            // exists for the second one.
            Player.Quit();
            output = Enter("arthur", Tap + "ArmyGroupInfo", "tree " + I + "/NameLabel", "input " + I + "/NoticeBox Ride at noon", "send " + I + " Verify", "frames 5");
            Assert.Contains("in  16009 CMD_SSID_GANG_INFOCS {\"m_dwGangId\":12,", output);
            Assert.Contains("NameLabel [UILabel] \"Camelot Guard\"", output);
            // Sign 3 and colour 4 are unchanged, so m_dwChangeFlag is 0 and no gold prompt
            // appears. Picking colour 6 in the flag-change test sends 1 instead.
            Assert.Contains("in  16010 CMD_SSID_GANG_MODIFYCS {\"m_dwGangId\":12,\"m_dwFlagId\":3,\"m_dwFlagColor\":4,\"m_dwChangeFlag\":0,", output);
            Assert.Contains("\"m_szAnnouncement\":\"Ride at noon\"", output);
            Assert.Contains("Notify: Army group changed", output);
        }

        [Fact]
        public void FoundingRefusesAnEmptyOrFilteredName()
        {
            // World holds the replies the server gives. Setting CREATESC's m_dwResult to 1 turns
            // the founding reply into the refusal shown as the filtered-name notice.
            GameServer.World["CMD_SSID_GANG_CREATESC"]["m_dwResult"] = 1;
            // The first Verify has no name, so it only raises the warning. The second has a name
            // but no sign or colour was clicked, so its request carries the defaults 1 and 1.
            string output = Enter("arthur", Tap + "ArmyGroupInfo", "send " + I + " Verify", "input " + I + "/NameBox Camelot", "send " + I + " Verify", "frames 5");
            Assert.Contains("Warning: You need level 30, 1,000,000 copper and a name to found an army group", output);
            Assert.Contains("\"m_dwFlagId\":1,\"m_dwFlagColor\":1,", output);
            Assert.Contains("Notify: That name is not allowed", output);
        }

        [Fact]
        public void TheLeaderIsAskedGoldForAColourAcceptsAListedApplicantPromotesAMemberAndMakesTheEliteAMember()
        {
            const string P = "MainUI/ApplyFor";
            // Colour 6 differs from the founded colour 4, so Verify first asks for 100 gold, and
            // OnYes then sends MODIFYCS with m_dwChangeFlag 1. OnAccept 0 accepts the first listed
            // applicant, role 10004. OnChoose uses the tip's one-based menu numbers: 2 on the
            // first member makes role 10002 elite (m_dwRoleType 1), and 3 on the second makes role
            // 10003 a member (m_dwRoleType 0).
            string output = Lead(Tap + "ArmyGroupInfo", "click " + Sign, "click " + Color + "6", "send " + I + " Verify", "send " + Box + " OnYes", "frames 5",
                Tap + "ApplyFor", "tree " + P, "send " + P + " OnAccept 0", "frames 5", "click " + M, "send " + Tip + " OnChoose 2", "send " + Box + " OnYes", "frames 5",
                "click " + M + "(Clone)#1", "send " + Tip + " OnChoose 3", "send " + Box + " OnYes", "frames 5");
            Assert.Contains("MsgBox: Changing the flag costs 100 gold. Change it?", output);
            Assert.Contains("in  16010 CMD_SSID_GANG_MODIFYCS {\"m_dwGangId\":12,\"m_dwFlagId\":3,\"m_dwFlagColor\":6,\"m_dwChangeFlag\":1,", output);
            Assert.Contains("ListLabel [UILabel] \"Tristan\nIsolde\n\"", output);
            Assert.Contains("in  16007 CMD_SSID_GANG_JOIN_ACCEPTCS {\"m_dwGangId\":12,\"m_dwRoleId\":10004,\"m_dwAccept\":1", output);
            Assert.Contains("Notify: Applicant accepted", output);
            Assert.Contains("in  16005 CMD_SSID_GANG_PROMOTECS {\"m_dwGangId\":12,\"m_dwRoleId\":10002,\"m_dwRoleType\":1", output);
            Assert.Contains("in  16005 CMD_SSID_GANG_PROMOTECS {\"m_dwGangId\":12,\"m_dwRoleId\":10003,\"m_dwRoleType\":0", output);
        }

        [Fact]
        public void AFlagChangeWithoutGoldOffersRecharge()
        {
            // percival's changed flag ends at the recharge prompt, and OnYes there sends no
            // MODIFYCS at all.
            string output = Enter("percival", Tap + "ArmyGroupInfo", "click " + Sign, "click " + Color + "6", "send " + I + " Verify", "send " + Box + " OnYes");
            Assert.Contains("MsgBox: Not enough gold. Recharge now?", output);
            Assert.DoesNotContain("CMD_SSID_GANG_MODIFYCS", output);
        }

        [Fact]
        public void AnInvitationIsAnsweredByJoining()
        {
            const string V = "MainUI/AGInviteUI";
            // OnInvite takes the target's role id, 10005 here. The invite window then opens in
            // this client, and EnJoin answers it, followed by a JOINCS for group 8.
            string output = Lead("send " + AG + " OnInvite 10005", "frames 5", "tree " + V, "send " + V + " EnJoin", "frames 5");
            Assert.Contains("in  16012 CMD_SSID_GANG_INVITECS {\"m_dwRoleId\":10001,\"m_dwTargetRoleId\":10005,", output);
            Assert.Contains("label [UILabel] \"Arthur invites you to join Camelot Guard\"", output);
            Assert.Contains("in  16013 CMD_SSID_GANG_INVITE_RSPCS {\"m_dwAgree\":0,\"m_dwInviteRoleId\":10001,", output);
            Assert.Contains("in  16006 CMD_SSID_GANG_JOINCS {\"m_dwGangId\":8,", output);
            Assert.Contains("Notify: Asked to join Saxons", output);
            Assert.Contains("Notify: Invitation accepted", output);
        }

        [Fact]
        public void TheLeaderTransfersExpelsDonatesHandsOutTheBagAndLeaves()
        {
            const string B = "MainUI/ArmyGroupBag";
            // Choice 1 hands the lead from 10001 to 10002. Choice 5 expels, and the expel goes out
            // as LEAVECS carrying the expelled member's id 10002, not the sender's.
            string output = Lead("tree " + Tip, "tree " + AG + "/MemberList", "click " + M, "tree " + Tip, "send " + Tip + " OnChoose 1", "send " + Box + " OnYes",
                "click " + M, "send " + Tip + " OnChoose 5", "send " + Box + " OnYes", "frames 5");
            Assert.Contains("NameLabel [UILabel] \"[7F7F7F]Lancelot\"", output);
            Assert.Contains("PositionLabel [UILabel] \"[FFFFFF]Elite\"", output);
            // The leader's tip lists six numbered choices, and OnChoose numbers in the leader
            // tests refer to this list.
            Assert.Contains("Label [UILabel] \"1 Make leader\n2 Make elite\n3 Make member\n4 View info\n5 Expel\n6 Add friend\n\"", output);
            Assert.Contains("in  16004 CMD_SSID_GANG_TRANSFERCS {\"m_dwGangId\":12,\"m_dwOldRoleId\":10001,\"m_dwNewRoleId\":10002", output);
            Assert.Contains("in  16003 CMD_SSID_GANG_LEAVECS {\"m_dwGangId\":12,\"m_dwRoleId\":10002", output);
            Assert.Contains("Notify: Lancelot has left the army group", output);
            Assert.Contains("UIRelationshipTip (inactive)", output);

            // the choices go with the screen; the donation's answer closes the box (a send then reaches nothing), each opening shows it again
            output = Play("click " + M + "(Clone)#1", Tap + "ArmyGroupUI", "frames 1", "tree " + Tip, Tap + "Contribution", "send MainUI/Contribution/Box OnDonate 50", "frames 5",
                "send MainUI/Contribution/Box OnDonate 50", Tap + "Contribution", Tap + "Contribution", "send MainUI/Contribution/Box OnDonate 100", "frames 5", Tap + "ArmyGroupUI", Tap + "ArmyGroupBag", "send " + B + "/NameList/AGNameItem DistributeGoods", "send " + B + " OnDistribute 2", "send " + AG + " OnLeave", "frames 5");
            Assert.Contains("UIRelationshipTip (inactive)", output);
            Assert.Contains("in  16008 CMD_SSID_GANG_DONATECS {\"m_dwGangId\":12,\"m_dwRoleId\":10001,\"m_dwJulonglin\":50", output);
            Assert.Contains("in  16008 CMD_SSID_GANG_DONATECS {\"m_dwGangId\":12,\"m_dwRoleId\":10001,\"m_dwJulonglin\":100", output);
            // Splitting on the name gives one more piece than there are matches. So 3 means
            // exactly two DONATECS: the 50 sent before the box closed and the 100, with no second
            // 50.
            Assert.Equal(3, output.Split("CMD_SSID_GANG_DONATECS").Length);
            Assert.Contains("Notify: Donation received", output);
            // OnDistribute 2 sends m_dwDadi 2 to role 10002, the member picked by DistributeGoods
            // on the first name row.
            Assert.Contains("in  16011 CMD_SSID_GANG_DISTRIBUTIONCS {\"m_dwGangId\":12,\"m_dwRoleId\":10001,\"m_dwDstRoleId\":10002,\"m_dwDadi\":2", output);
            Assert.Contains("Notify: Gave 2 lands to Lancelot", output);
            // When the leader's OnLeave fires, LEAVECS carries the leader's own role id, 10001.
            Assert.Contains("in  16003 CMD_SSID_GANG_LEAVECS {\"m_dwGangId\":12,\"m_dwRoleId\":10001", output);
            Assert.Contains("Notify: You have left the army group", output);
        }

        [Fact]
        public void APlainMemberIsOfferedOnlyToViewAndBefriend()
        {
            // gawain's menu has only two entries, so OnChoose 1 here is View info, not Make leader
            // as in the leader's menu.
            string output = Enter("gawain", Tap + "ArmyGroupUI", "frames 5", "click " + M, "tree " + Tip, "send " + Tip + " OnChoose 1", "frames 5");
            Assert.Contains("Label [UILabel] \"1 View info\n2 Add friend\n\"", output);
            Assert.Contains("in  18904 CMD_RELATIONSHIP_PLAYERINFOCS {\"m_szName\":\"Lancelot\"", output);
            // Only the text after the menu appears is searched, so gang messages logged while the
            // screen loaded cannot fail this check.
            Assert.DoesNotContain("CMD_SSID_GANG_", output.Substring(output.IndexOf("1 View info")));
            // Lancelot has no role: nothing opens; Percival, in the friends list, is shown without the buttons
            Assert.Contains("Notify: That player cannot be found", output);
            // When the player lookup finds no role, the character screen must stay inactive.
            Assert.False(Player.Find("MainUI/CharactorUI").activeSelf);
            // The second member row is Percival. His info shows the friends-list note and keeps
            // BtnLeaveTeam inactive.
            output = Play("click " + M + "(Clone)#1", "send " + Tip + " OnChoose 1", "frames 5", "tree MainUI/CharactorUI");
            Assert.Contains("ExistsInList [UILabel] \"Already in your friends list\"", output);
            Assert.Contains("BtnLeaveTeam (inactive)", output);
        }

        [Fact]
        public void TheLeaderViewsAMembersInfoAddsAndChatsWithHimAndGoesBackToTheGroup()
        {
            const string C = "MainUI/CharactorUI";
            // Row (Clone)#0 is Gawain. Choice 3 on a plain member only gives the warning, and
            // choice 4 opens his info in the character screen.
            string output = Enter("percival", Tap + "ArmyGroupUI", "frames 5", "click " + M + "(Clone)#0", "send " + Tip + " OnChoose 3", "frames 2",
                "click " + M + "(Clone)#0", "send " + Tip + " OnChoose 4", "frames 5", "tree " + C);
            Assert.Contains("Teaching: Open your bag here", output);
            Assert.Contains("Warning: Already a plain member", output);
            Assert.Contains("NameLabel [UILabel] \"Gawain\"\n      AttribLabel [UILabel] \"Lv.40", output);
            // For another player, the character screen's BtnLeaveTeam reads Add friend, and the
            // next Play clicks it to send the friend request.
            Assert.Contains("BtnLeaveTeam [UIDisableButton,UIButtonMessage,UILabel,UIImageButton] \"Add friend\"", output);
            Assert.Contains("\"Private chat\"", output);
            // the private chat: an empty text refused, a typed one sent to Gawain, then closed
            const string Chat = "MainUI/ChatView";
            output = Play("click " + C + "/BtnLeaveTeam", "frames 3", "click " + C + "/TrainBtn", "tree " + Chat + "/TargetLabel", "click " + Chat + "/SendBtn",
                "input " + Chat + "/input Well met", "click " + Chat + "/SendBtn", "frames 3", "click " + Chat + "/CloseBtn", "click " + C + "/btn_Close", "frames 2");
            Assert.Contains("in  18900 CMD_RELATIONSHIP_OPCS {\"m_bOp\":0,\"m_szName\":\"Gawain\",\"m_bType\":0", output);
            Assert.Contains("TargetLabel [UILabel] \"Gawain\"", output);
            Assert.Contains("Notify: Please enter something first", output);
            // Exactly one CHAT_SENDCS shows the empty first send was stopped before any request
            // left the client.
            Assert.Single(Regex.Matches(output, "CMD_CHAT_SENDCS"));
            Assert.Contains("in  18905 CMD_CHAT_SENDCS {\"m_bChannel\":2,\"m_bType\":1,\"m_szSender\":\"Percival\",\"m_szText\":\"Well met\",\"m_llTargetID\":10001", output);
            // Closing the chat and then the character screen leaves the army group screen as the
            // one still active.
            Assert.False(Player.Find(Chat).activeSelf);
            Assert.False(Player.Find(C).activeSelf);
            Assert.True(Player.Find(AG).activeSelf);
            // View info left the bag step pending: its prompt comes back once the army group closes
            Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("TeachingStep10003"));
            Assert.Contains("Teaching: Open your bag here", Play(Tap + "ArmyGroupUI", "frames 2"));
            // The character button now shows the role's own name, Percival, so the screen no
            // longer holds Gawain's data.
            output = Play("click MainUI/btn_Charactor", "frames 2", "tree " + C + "/PanelGrid/Panel0/NameLabel");
            Assert.Contains("NameLabel [UILabel] \"Percival\"", output);
        }

        [Fact]
        public void TheManorScreenListsTheGroupsManorsByMember()
        {
            string output = Lead(Tap + "ArmyGroupManor", "tree MainUI/ArmyGroupManor");
            // Splitting on the component tag gives one piece more than there are rows, hence the
            // minus one. The three rows match the three member names checked below.
            Assert.Equal(3, output.Split("[AGManorItem]").Length - 1);
            Assert.Contains("NameLabel [UILabel] \"Lancelot\"", output);
            Assert.Contains("NameLabel [UILabel] \"Arthur\"", output);
            Assert.Contains("NameLabel [UILabel] \"Percival\"", output);
        }
    }
}
