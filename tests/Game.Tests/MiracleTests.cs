/*
 * Tests the miracle wing and pet screens. Each test logs in through LoginTests.City, opens the
 * miracle view from the main city's button bar, and then checks the labels printed by tree and the
 * protocol lines. The player stays running across several Play calls within one test, so later
 * steps see the state that earlier ones left; Dispose quits it and stops the server. Some tests
 * change GameServer.World before or between steps to reach refusal and retry paths. Every Play
 * asserts that nothing was written to stderr.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    /// <summary>Miracle pets and wings (MiracleView, the upgrade views, PetReNameBox), against the server stand-in.</summary>
    public class MiracleTests : IDisposable
    {
        /// <summary>
        /// B is a click prefix into the city's button bar, Tab switches the view to the pet page
        /// and Box is the shared message box.
        /// </summary>
        const string View = "MainUI/MiracleUI", Box = "UIMsgCenter/MessageBox", Tab = View + "/PageTabs/Miraclepet", B = "click MainUI/ButtonController/Buttons/";
        const string Wing = "MainUI/WingUpgradeUI", Pet = "MainUI/PetUpgradeUI", Name = View + "/petrenamebox";

        public MiracleTests()
        {
            Harness.FreshPrefs();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            // Quit comes first because Enter starts the player and no test quits it itself.
            Player.Quit();
            GameServer.Stop();
        }

        /// <summary>
        /// Logs in and opens the miracle view from the city's button: as arthur (level 45, 2,000,000 copper, 500 crystals, a Star Stone, two Phoenix
        /// Feathers, a Rename Card) or, for a new account, with a poor role created first; the server sends the wing (grade 1, 2 stars) and the pet
        /// (grade 1, 1 star, "Foxy").
        /// </summary>
        static string Enter(string account = "arthur")
        {
            // The player starts outside any capture, so boot output is not part of the returned
            // text; the city steps then run through Harness.Play.
            Player.Start("BootScene");
            // Append adds the miracle-view button click after the city steps, and ToArray turns
            // the sequence back into the params array.
            return Play(LoginTests.City(account).Append(B + "MiracleUI").ToArray());
        }

        /// <summary>Runs the commands; nothing on stderr.</summary>
        static string Play(params string[] commands)
        {
            var (output, err) = Harness.Play(commands);
            Assert.Equal("", err);
            return output;
        }

        [Fact]
        public void ViewPagesBetweenWingAndPetWithTheirDataAndStars()
        {
            // Enter's output is joined with the tree dump so the miracle-info line sent on opening
            // and the labels can be checked together.
            string output = Enter() + Play("tree " + View);
            // m_bType 1 here and in the pet requests below, against 0 in the wing's, shows the
            // type field tells the two apart.
            Assert.Contains("out 19050 CMD_MIRACLE_INFOSC {\"m_bType\":1", output);
            Assert.Contains("propCur [UILabel] \"[00ff00]+14\n+17\n+20\n+23\n+26\n+29[-]\"", output);
            Assert.Contains("propAfter [UILabel] \"[00ff00]+16\n+20\n+24\n+28\n+32\n+36[-]\"", output);
            Assert.Contains("NowName [UILabel] \"Angel Wing\"", output);
            Assert.Contains("coinNum [UILabel] \"500\"", output);
            Assert.Contains("itemDesc [UILabel] \"Star Stone\nx1\"", output);
            Assert.Contains("gradeDesc [UILabel] \"Grade 1/2\"", output);
            Assert.Contains("stars1\n  stars2 (inactive)", output);

            output = Play("click " + Tab, "tree " + View);
            Assert.Contains("propCur [UILabel] \"[00ff00]+120\n+6\n+5\n+4\n+3\n+7\n+8[-]\"", output);
            Assert.Contains("NowName [UILabel] \"Fox Cub\"", output);
            Assert.Contains("coinNum [UILabel] \"1000\"", output);
            Assert.Contains("itemDesc [UILabel] \"Star Stone\nx2\"", output);
            Assert.Contains("petname [UILabel] \"Foxy\"", output);
            Assert.Contains("stars0\n  stars1 (inactive)", output);

            string wing = View + "/PageTabs/Miraclewing";
            output = Play("click " + wing, "tree " + View);
            Assert.Contains("NowName [UILabel] \"Angel Wing\"", output);
            // Back on the wing page, the pet-only name label is hidden again.
            Assert.Contains("petname (inactive)", output);
        }

        [Fact]
        public void StrengthenNormalAdvancedAndByCrystalAfterTheQuestion()
        {
            // the wing by its Star Stone: its stars are full, so the strengthen buttons go and the upgrade button shows
            string output = Enter() + Play("click " + View + "/AdvStrengthen", "frames 5", "tree " + View);
            // The wing's request carries m_bType 0, its grade in m_bCurr and the star it reaches
            // in m_bStar.
            Assert.Contains("in  19051 CMD_MIRACLE_WING_STRENGTHENCS {\"m_bType\":0,\"m_bCurr\":2,\"m_bWingID\":1,\"m_bStar\":2", output);
            Assert.Contains("Notify: Wing strengthened", output);
            Assert.Contains("stars2\n", output);
            Assert.Contains("normalStrengthen (inactive)", output);
            Assert.Contains("upgradeButton [UIButtonMessage]", output);

            // the pet takes two Star Stones: arthur has one
            output = Play("click " + Tab, "click " + View + "/AdvStrengthen", "frames 2", "send " + Box + " OnYes", "frames 5");
            // Accepting with OnYes sends the strengthen request anyway and reports the 20 crystal
            // paid for the one missing stone.
            Assert.Contains("MsgBox: Not enough Star Stone. Pay 20 crystal instead?", output);
            Assert.Contains("in  19051 CMD_MIRACLE_WING_STRENGTHENCS {\"m_bType\":1,\"m_bCurr\":1,\"m_bWingID\":1,\"m_bStar\":1", output);
            Assert.Contains("Notify: Pet strengthened", output);
            Assert.Contains("Notify: Paid 20 crystal for the missing items", output);
        }

        [Fact]
        public void UpgradesByItemsOrByCrystalShowTheirResultAndKeepUpgradingUntilTheAnswerSaysSuccess()
        {
            // the wing's upgrade takes two Phoenix Feathers: by the items; the answer raises its lucky value
            string output = Enter() + Play("click " + View + "/normalStrengthen", "frames 5", "click " + View + "/upgradeButton", "tree " + Wing, "send " + Wing + " OnConUpgrade", "frames 5", "tree " + Wing);
            Assert.Contains("curWingName [UILabel] \"Angel Wing\"", output);
            Assert.Contains("nextWingName [UILabel] \"Phoenix Wing\"", output);
            // Worked number: the 30.00% chance is sent as m_wMerit 30, and the +15 lucky value
            // raises the success box to 45.00%.
            Assert.Contains("rationText [UILabel] \"30.00%\"", output);
            Assert.Contains("in  19052 CMD_MIRACLE_WING_UPGRADECS {\"m_bType\":0,\"m_bCurr\":2,\"m_bWingID\":1,\"m_wMerit\":30", output);
            Assert.Contains("Notify: Lucky value +15", output);
            Assert.Contains("succBox\n  rationText [UILabel] \"45.00%\"", output);

            // the pet's takes three: arthur has two; asked once, it goes on by crystal
            output = Play(B + "WingUpgradeUI", "click " + Tab, "click " + View + "/normalStrengthen", "frames 5", "click " + View + "/upgradeButton", "tree " + Pet, "send " + Pet + " OnConUpgrade", "frames 1",
                "click " + Box + "/CheckBox", "send " + Box + " OnYes", "frames 5", "tree " + Pet);
            // Ticking the box's CheckBox before OnYes is what stops the later retries from asking
            // again.
            Assert.Contains("nowdesc0 [UILabel] \"Life+[00ff00]160[-]\"", output);
            Assert.Contains("nextdesc0 [UILabel] \"Life+[00ff00]300[-]\"", output);
            Assert.Contains("rationText [UILabel] \"20.00%\"", output);
            Assert.Contains("MsgBox: Not enough Phoenix Feather. Pay 50 crystal instead?", output);
            Assert.Contains("in  19052 CMD_MIRACLE_WING_UPGRADECS {\"m_bType\":1,\"m_bCurr\":1,\"m_bWingID\":1,\"m_wMerit\":20", output);
            // Same rule as the wing: 20.00% plus a lucky value of 25 gives 45.00%.
            Assert.Contains("Notify: Lucky value +25", output);
            Assert.Contains("succBox\n  rationText [UILabel] \"45.00%\"", output);

            // an answer that is no success yet: it keeps upgrading, not asking again, until one is
            GameServer.World["CMD_MIRACLE_WING_UPGRADESC"]["m_bResult"] = 0;
            // With m_bResult 0 each answer sets off another upgrade request without user input.
            output = Play("send " + Pet + " OnConUpgrade", "frames 20");
            Assert.DoesNotContain("MsgBox", output);
            // Splitting gives one piece more than the number of matches, so more than 3 pieces
            // means at least three automatic requests within 20 frames.
            Assert.True(output.Split("in  19052 CMD_MIRACLE_WING_UPGRADECS {\"m_bType\":1").Length > 3);
            // Another result value, 7, ends the loop: the button then reads Keep upgrading and ten
            // more frames send no request.
            GameServer.World["CMD_MIRACLE_WING_UPGRADESC"]["m_bResult"] = 7;
            Assert.Contains("buttonDesc [UILabel] \"Keep upgrading\"", Play("frames 10", "tree " + Pet));
            Assert.DoesNotContain("19052 CMD_MIRACLE_WING_UPGRADECS", Play("frames 10"));
        }

        [Fact]
        public void RenameSendsTheNameAndRefusesAnEmptyOne()
        {
            // Rename asks for confirmation through the message box, and only OnYes sends the
            // request with the new name.
            string output = Enter() + Play("click " + Tab, "click " + View + "/petrenamebtn", "tree " + Name, "input " + Name + "/input Rex",
                "send " + Name + " OnBtnOKClick", "send " + Box + " OnYes", "frames 5");
            Assert.Contains("Title [UILabel] \"Name your pet\"", output);
            Assert.Contains("MsgBox: Name your pet Rex?", output);
            Assert.Contains("in  19053 CMD_MIRACLE_PET_RENAMECS {\"m_bType\":1,\"m_bCurr\":2,\"m_bPetID\":1,\"m_szName\":\"Rex\"", output);

            // An input command with no text leaves the field empty, and OK is refused on the
            // client before any request.
            output = Play("click " + View + "/petrenamebtn", "input " + Name + "/input", "send " + Name + " OnBtnOKClick", "frames 5");
            Assert.Contains("Notify: Please enter something first", output);
            Assert.DoesNotContain("19053", output);
        }

        [Fact]
        public void APoorRoleIsToldItLacksCopperAndAsksToPayTheMissingStarStoneWithCrystalItLacks()
        {
            // bob is new, so Enter creates a poor role: normal strengthen fails on copper, and
            // after agreeing to pay crystal that payment fails too, so no strengthen request is
            // sent.
            string output = Enter("bob") + Play("click " + View + "/normalStrengthen", "frames 3", "click " + View + "/AdvStrengthen", "frames 2", "send " + Box + " OnYes", "frames 3");
            Assert.Contains("Notify: Not enough copper", output);
            Assert.Contains("MsgBox: Not enough Star Stone. Pay 10 crystal instead?", output);
            Assert.Contains("Notify: Not enough crystal\n", output);
            Assert.DoesNotContain("19051", output);
        }

        [Fact]
        public void TheServersRefusalsAreShown()
        {
            // World entries can be replaced whole or edited field by field; both refusals are set
            // before Enter so they apply to the first requests.
            GameServer.World["CMD_MIRACLE_PET_RENAMESC"] = new JsonObject { ["m_bResult"] = 8 };
            GameServer.World["CMD_MIRACLE_WING_STRENGTHENSC"]["m_bResult"] = 4;
            string output = Enter() + Play("click " + Tab, "click " + View + "/petrenamebtn", "input " + Name + "/input Rex", "send " + Name + " OnBtnOKClick",
                "send " + Box + " OnYes", "frames 5", "tree " + View);
            // The refused rename opens the view's buy prompt for a Rename Card instead of a
            // notice.
            Assert.Contains("petrenamebuy\n", output);
            Assert.Contains("petrenamebuylabel [UILabel] \"Renaming needs [ff00ff]Rename Card[-]. Buy one in the mall?\"", output);
            // The strengthen refusal set above shows as a notice once normal strengthen is
            // clicked.
            Assert.Contains("Notify: Not enough items", Play("click " + View + "/normalStrengthen", "frames 5"));
        }
    }
}
