/*
 * Tests the hero screens of the main city: character pages, bag, formation, tactics, gem inlay,
 * tattoos and the teaching prompts. Each test signs the stock account into a local game server,
 * whose World data supplies the role's bags, buddies and formations. Enter boots and signs in;
 * each later Play continues the same session and fails on any stderr. Label and Icon read UI state
 * from the scene between commands. The session stays open across a test's Play calls and ends in
 * Dispose, so each step sees what earlier steps left.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issues 10 and 22: the hero screens through the player against the server stand-in. A role logs in to the main city, the
    /// server sends its bags, buddies and formations after the role list, and the main UI's screens (held as their scene holds them) show
    /// and change them.</summary>
    public class CharacterTests : IDisposable
    {
        /// <summary>
        /// Paths in the scene. Equip and Bag are prefixes that take a slot number, so Equip + "0"
        /// is the first worn slot and Bag + "4" is bag cell 4.
        /// </summary>
        const string CharUI = "MainUI/CharactorUI", Panel0 = CharUI + "/PanelGrid/Panel0", Equip = Panel0 + "/EquipTable/Equip", Bag = "MainUI/ItemBagUI/BagGrid/Item";

        public CharacterTests()
        {
            // Prefs start fresh because the teaching step reached is kept in them under
            // "TeachingStep" plus the role id.
            Harness.FreshPrefs();
            // The server picks a free port and the game reads it from GAME_SERVER_PORT.
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", GameServer.Start(0).ToString());
        }

        public void Dispose()
        {
            // Ends the session the last Play left open; capturing keeps its prints out of the test
            // output.
            Harness.Capture(Player.Quit);
            GameServer.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
        }

        /// <summary>The login of the stock account arthur: its role (level 45, 500 crystals, 500 feats) in the main city, or a new account's new role;
        /// what the server got and the player printed.</summary>
        static string Enter(string account = "arthur", params string[] create)
        {
            // The boot must print nothing to stderr before the sign-in starts.
            Assert.Equal("", Harness.Capture(() => Player.Start("BootScene")).Err);
            // After the sign-in, create holds the role-creation commands for a new account. For
            // arthur it is empty, and the existing role enters the city.
            return Play(new[] { "frames 10" }.Concat(Harness.SignIn(account)).Append("frames 10").Concat(create).ToArray());
        }

        static string Play(params string[] commands)
        {
            // Harness.Play goes on in the session already started instead of booting again.
            var (output, err) = Harness.Play(commands);
            Assert.Equal("", err);
            return output;
        }

        static string Label(string path)
        {
            // Reads the label's text after the commands have run, straight from the scene.
            return Player.Find(path).GetComponent<UILabel>().text;
        }

        static string Icon(string path)
        {
            // The cell's IconSprite child shows the item's icon, or a background sprite such as
            // equip_iconbg0 when the slot is empty.
            return Player.Find(path + "/IconSprite").GetComponent<UISprite>().spriteName;
        }

        [Fact]
        public void HeroesShownPageFromTheMasterToTheSecondWhoLeavesTheTeam()
        {
            Enter();
            // The tree dump of PanelGrid lists each panel's name and attribute labels.
            string output = Play("click MainUI/ButtonController/Buttons/CharactorUI", "frames 1", "tree " + CharUI + "/PanelGrid");
            // the master first, then Percival (placed in the active formation), then Lancelot
            Assert.Contains("NameLabel [UILabel] \"Arthur\"\n    AttribLabel [UILabel] \"Lv.45  HP 640/900  Str 40  Int 30  Skill 20\"", output.Replace("\r", ""));
            // In the regex, (.|\n)* spans lines because "." does not match a newline. Percival's
            // InBattleSign is active and Lancelot's is marked inactive.
            Assert.Matches("\"Percival\"(.|\n)*InBattleSign\n(.|\n)*\"Lancelot\"(.|\n)*InBattleSign \\(inactive\\)", output.Replace("\r", ""));
            // Worn slot 0 shows icon 1002 before any change.
            Assert.Equal("1002", Icon(Equip + "0"));
            // On the master's page this button reads Attributes.
            Assert.Equal("Attributes", Label(CharUI + "/BtnLeaveTeam"));

            // RightArrow turns to the second page (Percival), whose button now asks to leave; Yes
            // sends the leave for role 10003.
            output = Play("click " + CharUI + "/RightArrow", "frames 1", "click " + CharUI + "/BtnLeaveTeam", "send UIMsgCenter/MessageBox OnYes", "frames 3", "tree " + CharUI + "/PanelGrid");
            Assert.Contains("MsgBox: Let this hero leave the team?", output);
            Assert.Contains("in  14301 CMD_BUDDY_LEAVECS {\"m_dwRoleID\":10003", output);
            // Two panels remain: the master and Lancelot.
            Assert.Equal(2, output.Split("[CharactorPanel]").Length - 1);
            Assert.DoesNotContain("Percival", output);
            // the screen turns back to the master
            Assert.Equal("Attributes", Label(CharUI + "/BtnLeaveTeam"));
        }

        [Fact]
        public void BagHelmWornByDoubleClickSwordByDragARingOnTheHelmSlotRefused()
        {
            Enter();
            // the city's bag button, which the teaching points at, opens the bag with the character screen
            Play("click MainUI/btn_Bag", "frames 1");
            // The bag button also opened the character screen.
            Assert.True(Player.Find(CharUI).activeSelf);
            Assert.Equal("Iron Helm", Label(Bag + "4/NameLabel"));
            // A double-click on bag cell 4 wears the Iron Helm. A drag from cell 0 onto worn slot
            // 2 wears the sword. The ring in cell 5, dropped on helm slot 0, is refused by that
            // slot.
            string output = Play("send " + Bag + "4 OnDoubleClick", "frames 2", "send " + Bag + "0 OnDragStart", "send " + Equip + "2 OnDrop", "frames 2",
                "send " + Bag + "5 OnDragStart", "send " + Equip + "0 OnDrop", "frames 2");
            // Both wear requests send wear position -1, whichever slot was the target.
            Assert.Contains("in  14201 CMD_EQUIP_ONCS {\"m_dwRoleID\":10001,\"m_nBagPos\":4,\"m_nWearPos\":-1", output);
            Assert.Contains("in  14201 CMD_EQUIP_ONCS {\"m_dwRoleID\":10001,\"m_nBagPos\":0,\"m_nWearPos\":-1", output);
            Assert.Contains("Equip0 refuses Item5", output);
            Assert.Equal("1003", Icon(Equip + "0"));
            Assert.Equal("1001", Icon(Equip + "2"));
            // The Leather Helm taken off takes the Iron Helm's cell 4, cell 0 is empty after the
            // sword left it, and the refused ring stays in cell 5.
            Assert.Equal("Leather Helm", Label(Bag + "4/NameLabel"));
            Assert.Equal("", Label(Bag + "0/NameLabel"));
            Assert.Equal("Silver Ring", Label(Bag + "5/NameLabel"));

            // a second click closes both; with the character screen open, the bag shows beside it
            Play("click MainUI/btn_Bag", "frames 1");
            // A second bag click closes both screens.
            Assert.False(Player.Find(CharUI).activeSelf || Player.Find("MainUI/ItemBagUI").activeSelf);
            // With the character screen opened first, the bag click opens the bag beside it.
            Play("click MainUI/btn_Charactor", "click MainUI/btn_Bag", "frames 1");
            Assert.True(Player.Find(CharUI).activeSelf && Player.Find("MainUI/ItemBagUI").activeSelf);
        }

        [Fact]
        public void WornEquipmentTakenOffByItsTipOrImprovedByADrawing()
        {
            Enter();
            // Both screens are open. A click on worn slot 0 shows its tip, and the tip's button
            // takes the helm off.
            string output = Play("click MainUI/ButtonController/Buttons/CharactorUI", "click MainUI/ButtonController/Buttons/ItemBagUI", "frames 1",
                "click " + Equip + "0", "send UITextTip OnButton", "frames 2");
            Assert.Contains("Tip: Leather Helm", output);
            Assert.Contains("in  14202 CMD_EQUIP_OFFCS {\"m_dwRoleID\":10001,\"m_nBagPos\":-1,\"m_nWearPos\":0", output);
            // The emptied slot shows the background sprite.
            Assert.Equal("equip_iconbg0", Icon(Equip + "0"));
            // The helm lands in bag cell 2.
            Assert.Equal("Leather Helm", Label(Bag + "2/NameLabel"));

            // worn by the bag tip's button, the sword is improved by the sword drawing in the bag: its cell flashes, a double-click opens the assembly
            Play("click " + Bag + "0", "send UITextTip OnButton", "frames 2");
            Assert.Equal("1001", Icon(Equip + "2"));
            // The worn sword's cell flashes because the bag holds a drawing that improves it.
            Assert.True(Player.Find(Equip + "2").GetComponent<WearEquipCell>().Flash);
            Play("send " + Equip + "2 OnDoubleClick");
            // The double-click opens the EquipAssemble block.
            Assert.True(MainUI.Instance.GetUIBlock("EquipAssemble").Opened);
        }

        [Fact]
        public void FormationElevenShowsItsTwoHeroes()
        {
            const string Field = "MainUI/FormationUI/formationField/Field";
            Enter();
            // The buddy screen is opened before the formation screen.
            string output = Play("click MainUI/ButtonController/Buttons/BuddyTeamUI", "click MainUI/ButtonController/Buttons/FormationUI", "frames 1", "tree MainUI/FormationUI/formationField");
            Assert.True(Player.Find(Field + "0/Character/Appearance").activeInHierarchy);
            Assert.True(Player.Find(Field + "2/Character/Appearance").activeInHierarchy);
            // Two Appearance nodes only: places 0 and 2 hold formation eleven's two heroes.
            Assert.Equal(2, output.Split("Appearance").Length - 1);
            // The heroes' animation starts once they are shown.
            Assert.Contains("Animation play ready", output);
            // formation 12 chosen from the list: Lancelot alone, on place 1
            Play("click MainUI/FormationUI/formationList/Formation12", "frames 1");
            Assert.True(Player.Find(Field + "1/Character/Appearance").activeInHierarchy);
            // After the switch, place 0 has no Character child at all.
            Assert.Null(Player.Find(Field + "0/Character"));
        }

        [Fact]
        public void TacticsShownOneUpgradedTooFewFeatsRefusedCoolDownCleared()
        {
            const string UI = "MainUI/TacticsUI";
            Enter();
            // Opening the tactics screen asks for the master's tactics. OnUpgrade then upgrades
            // the tactic selected first, tactic 1.
            string output = Play("click MainUI/ButtonController/Buttons/TacticsUI", "frames 2", "tree " + UI + "/TacticsGrid", "send " + UI + " OnUpgrade", "frames 2");
            Assert.Contains("in  14000 CMD_TACTICS_INFOCS {\"m_dwObjectID\":10001", output);
            Assert.Contains("Tactics1 [UILabel,TacticsItem] \"Genius 1 Lv.1\"", output);
            Assert.Contains("Tactics11 [UILabel,TacticsItem] \"Formation 1 Lv.1\"", output);
            Assert.Contains("in  14001 CMD_TACTICS_UPGRADECS {\"m_dwTacticsID\":1", output);
            Assert.Contains("Notify: Genius tactic upgraded", output);
            // The info label and the grid item both show level 2 after the reply.
            Assert.Equal("Genius 1 Lv.2", Label(UI + "/InfoLabel"));
            Assert.Equal("Genius 1 Lv.2", Label(UI + "/TacticsGrid/Tactics1"));

            // tactic 11 asks 600 feats of the master's 500; then the cool-down of the upgrade (600 s) is cleared for 5 gold
            output = Play("click " + UI + "/TacticsGrid/Tactics11", "send " + UI + " OnUpgrade", "send " + UI + " OnCoolDown", "frames 2");
            Assert.Contains("Warning: Not enough feats to upgrade this tactic", output);
            Assert.DoesNotContain("CMD_TACTICS_UPGRADECS", output);
            Assert.Contains("in  14002 CMD_TACTICS_COOLDOWNCS {\"m_dwCostGold\":5", output);
            Assert.Contains("Notify: Tactics cool-down cleared", output);
        }

        [Fact]
        public void GemPlacedAndUpgradedPiecesCombinedEquipmentRefined()
        {
            const string UI = "MainUI/InlayUI";
            Enter();
            // In order: open, ask for gem slots, pick slot 2, place the gem from bag cell 1,
            // upgrade and fully exchange stone 4001, combine green pieces, then refine the
            // equipment at place 0.
            string output = Play("click MainUI/ButtonController/Buttons/InlayUI", "frames 2", "send " + UI + " OnAvail", "frames 2", "send " + UI + " OnSlot 2", "send " + UI + " OnPlace 1",
                "send " + UI + " OnUpgrade 4001", "send " + UI + " OnExchange 4001", "send " + UI + " OnCombine GreenDiamond", "send " + UI + " OnRefine", "frames 2");
            Assert.Contains("in  14107 CMD_ROB_GEM_CNTCS", output);
            // The piece label lists the piece counts by gem type, one per line.
            Assert.StartsWith("GreenDiamond 12\nBlueDiamond 3\n", Label(UI + "/PieceLabel"));
            // The equip label names the helm at place 0 and its number of gem slots.
            Assert.Equal("Leather Helm: 3 gem slots", Label(UI + "/EquipLabel"));
            // Worn place 0 is the helm. Mosaic position 2 and bag position 1 come from OnSlot 2
            // and OnPlace 1.
            Assert.Contains("in  14103 CMD_MOSAIC_PLACECS {\"m_dwObjectID\":10001,\"m_bWearConPos\":0,\"m_bMosaicPos\":2,\"m_bBagConPos\":1", output);
            Assert.Contains("in  14104 CMD_MOSAIC_UPGRADESTONECS {\"m_dwBaseID\":4001", output);
            Assert.Contains("Notify: Gem combined", output);
            Assert.Contains("in  14105 CMD_MOSAIC_EXCHANGESTONECS {\"m_dwBaseID\":4001,\"m_cFullExchange\":1", output);
            // GreenDiamond is sent as gem type 0.
            Assert.Contains("in  14108 CMD_ROB_GEM_COMBINECS {\"m_dwGemType\":0", output);
            Assert.Contains("Notify: Gem pieces combined", output);
            // Container type 2 with position 0 targets the worn helm, and no refine stone is used.
            Assert.Contains("in  14100 CMD_EQUIP_REFINECS {\"m_dwObjectID\":10001,\"m_bConType\":2,\"m_bConPos\":0,\"m_bUseRefineStone\":0", output);
            // the perfect-refine count that the server sends after a refine: 5 of 100 + 20 a cycle
            Assert.Equal(string.Format("{0:P0}", 5f / 120), Label(UI + "/ProcessLabel"));
        }

        [Fact]
        public void WithNoEquipmentAtThePlaceTheInlayAsksNothingAndTheHelmStillGetsItsRequests()
        {
            const string UI = "MainUI/InlayUI";
            Enter();
            // Place 2 holds no equipment, so neither the slot query nor the refine is sent.
            string output = Play("click MainUI/ButtonController/Buttons/InlayUI", "send " + UI + " OnEquip 2", "send " + UI + " OnAvail", "send " + UI + " OnRefine", "frames 2");
            Assert.DoesNotContain("CMD_MOSAIC_AVAILCS", output);
            Assert.DoesNotContain("CMD_EQUIP_REFINECS", output);
            // Place 0 holds the helm, so both requests go out for it.
            output = Play("send " + UI + " OnEquip 0", "send " + UI + " OnAvail", "send " + UI + " OnRefine", "frames 2");
            Assert.Contains("in  14102 CMD_MOSAIC_AVAILCS {\"m_dwObjectID\":10001,\"m_bConType\":2,\"m_bConPos\":0", output);
            Assert.Contains("in  14100 CMD_EQUIP_REFINECS {\"m_dwObjectID\":10001,\"m_bConType\":2,\"m_bConPos\":0", output);
        }

        [Fact]
        public void GemErrorCodesAreShownAsTheManagerShowsThem()
        {
            // Replies with non-zero results are set before the login, so each request below gets
            // an error answer.
            GameServer.World["CMD_MOSAIC_PLACESC"] = JsonNode.Parse("{\"m_cResult\":1}");
            GameServer.World["CMD_MOSAIC_UPGRADESTONESC"] = JsonNode.Parse("{\"m_cResult\":2}");
            GameServer.World["CMD_ROB_GEM_COMBINESC"] = JsonNode.Parse("{\"m_dwResult\":1}");
            GameServer.World["CMD_EQUIP_REFINESC"] = JsonNode.Parse("{\"m_bResult\":1}");
            GameServer.World["CMD_MOSAIC_AVAILSC"] = JsonNode.Parse("{\"m_cResult\":1,\"m_availCount\":6}");
            const string UI = "MainUI/InlayUI";
            Enter();
            string output = Play("click MainUI/ButtonController/Buttons/InlayUI", "send " + UI + " OnPlace 1", "send " + UI + " OnUpgrade 4001", "send " + UI + " OnCombine RedDiamond",
                "send " + UI + " OnRefine", "send " + UI + " OnAvail", "frames 3");
            Assert.Contains("Warning: The gem cannot be placed", output);
            Assert.Contains("Warning: No room in the bag for the gem", output);
            Assert.Contains("Warning: Not enough gem pieces", output);
            Assert.Contains("Notify: Not enough refine stones", output);
            Assert.Contains("Notify: The gem slot cannot be opened", output);
            // A slot reply with result 1 leaves the shown count at 0, even though it carries
            // m_availCount 6.
            Assert.Equal("Leather Helm: 0 gem slots", Label(UI + "/EquipLabel"));
        }

        [Fact]
        public void TattoosWornByDragAndDoubleClickAndTheTableShowsThem()
        {
            const string T = "MainUI/TattooBagUI";
            Enter();
            // Bag tattoo 0 is dragged onto worn slot 1.
            string output = Play("click MainUI/ButtonController/Buttons/TattooBagUI", "frames 2", "send " + T + "/BagGrid/Tattoo0 OnDragStart", "send " + T + "/WearTable/Slot1 OnDrop", "frames 2",
                "tree " + T + "/WearTable/Slot1");
            // The worn slot shows the tattoo's level and bonus.
            Assert.Contains("levelTattoo [UILabel] \"Lv.2\"", output);
            Assert.Contains("LevelLabel [UILabel] \"+20\"", output);
            // The tattoo left its bag cell.
            Assert.Equal("", Label(T + "/BagGrid/Tattoo0/NameLabel"));

            // a tattoo raising the same attribute as a worn one is refused; a worn tattoo dropped back on its own slot: CanDropIn refuses it
            output = Play("send " + T + "/BagGrid/Tattoo2 OnDragStart", "send " + T + "/WearTable/Slot2 OnDrop", "send " + T + "/WearTable/Slot1 OnDragStart",
                "send " + T + "/WearTable/Slot1 OnDrop", "click " + T + "/WearTable/Slot1", "send " + T + "/WearTable/Slot1 OnDoubleClick", "frames 2");
            Assert.Contains("Warning: Two tattoos cannot raise the same attribute", output);
            Assert.Contains("Slot1 refuses Slot1", output);
            Assert.Contains("Tip: Tattoo of Might Lv.2 +20", output);
            // The tattoo taken off goes back to bag cell 0.
            Assert.Equal("Tattoo of Might Lv.2 +20", Label(T + "/BagGrid/Tattoo0/NameLabel"));
        }

        [Fact]
        public void TeachingPromptsTheBagUntilTheCharacterScreenClosesThenTheNextStepsAndKeepsTheStepReached()
        {
            // The new account bob creates a warrior with a random name; 60 frames let the city
            // load and the first teaching prompt appear.
            string output = Enter("bob", "click CreateRoleUI/Warrior", "send CreateRoleUI RadomName", "frames 1", "send CreateRoleUI OnCreate", "frames 60");
            Assert.Contains("Teaching: Open your bag here", output);
            Assert.True(Player.Find("MainUI/Teaching/_uiObject").activeSelf);
            // the bag opened and closed over the character screen: no prompt while that stays open; closing it ends the step, the next steps follow
            output = Play("click MainUI/btn_Charactor", "click MainUI/btn_Bag", "frames 1", "click MainUI/btn_Bag", "frames 1");
            Assert.DoesNotContain("Open your bag here", output);
            Assert.False(Player.Find("MainUI/Teaching/_uiObject").activeSelf);
            // Closing the character screen ends the bag step. The screen is opened and closed once
            // more, then the world map button brings the next step's prompt.
            output = Play("click " + CharUI + "/btn_Close", "frames 2", "tree MainUI/Teaching",
                "click MainUI/ButtonController/Buttons/CharactorUI", "frames 1", "click " + CharUI + "/btn_Close", "frames 2", "click MainUI/ButtonController/Buttons/WorldMap", "frames 3");
            Assert.DoesNotContain("Open your bag here", output);
            Assert.Contains("_uiObject (inactive)", output);
            Assert.Contains("Teaching: Tap here to enter the elite dungeon.", output);

            // After quitting and signing in again as bob, the step kept in prefs stops the bag
            // prompt from coming back.
            Harness.Capture(Player.Quit);
            Assert.DoesNotContain("Open your bag here", Enter("bob"));
            // no prompt in the city: the teaching layer is hidden
            Assert.False(Player.Find("MainUI/Teaching/_uiObject").activeSelf);
        }

        [Fact]
        public void TheAssemblePromptPointsAtTheWornSwordHidesWithItsScreenAndEndsWithItsStep()
        {
            // Open and Close are the character screen's button clicks, reused below.
            const string Layer = "MainUI/Teaching/_uiObject", Open = "click MainUI/ButtonController/Buttons/CharactorUI", Close = "click " + CharUI + "/btn_Close";
            Enter();
            // the bag step passed with the Iron Sword worn, which the sword drawing in the bag improves
            Play("click MainUI/btn_Bag", "frames 1", "click " + Bag + "0", "send UITextTip OnButton", "frames 2", Close, "frames 3");
            // Reopening the screen shows the assemble prompt, pointing at the worn sword.
            Assert.Contains("Teaching: This equipment can be improved", Play(Open, "frames 2"));
            Assert.True(Player.Find(Layer).activeSelf);
            Play(Close, "frames 2");
            Assert.False(Player.Find(Layer).activeSelf);
            // the assembly opened from the sword's tip stops its flashing, so its tip then takes it off; the screen opened again ends the step
            Play(Open, "frames 2", "click " + Equip + "2", "send UITextTip OnButton", "frames 2", "click MainUI/ButtonController/Buttons/EquipAssemble",
                "click " + Equip + "2", "send UITextTip OnButton", "frames 3", Close, "frames 2", Open, "frames 2", Close, "frames 3");
            // Step 2 is stored under the key for role 10001.
            Assert.Equal(2, PlayerPrefs.GetInt("TeachingStep10001"));
            Assert.False(Player.Find(Layer).activeSelf);
            // The world map brings the next step's prompt, and the teaching layer shows again.
            Assert.Contains("Teaching: Tap here to enter the elite dungeon.", Play("click MainUI/ButtonController/Buttons/WorldMap", "frames 3"));
            Assert.True(Player.Find(Layer).activeSelf);
        }
    }
}
