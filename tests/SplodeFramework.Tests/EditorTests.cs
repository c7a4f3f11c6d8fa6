/*
 * Drives the real game through its menus, with a GameDriver per test, to check the level editor
 * end to end: creating a user level, listing and loading user levels, placing and removing every
 * tool kind and saving, and playing a user level through to its results. The helpers build on one
 * another in a fixed order. ToEditSelect needs the main menu. CreateLevel and ChooseFromTheList
 * need the editor selection. Place turns a cell number into a click on the editor's grid. Every
 * wait goes through RunUntil, so a screen that is never reached fails the test instead of hanging
 * it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SplodeFramework.Tests
{
    public class EditorTests
    {
        /// <summary>Main menu (full version) to the editor selection: EDITOR is the third button.</summary>
        static void ToEditSelect(GameDriver driver)
        {
            driver.Choose(2);
            // RunUntil fails the test if the state is not reached within its default 600 frames.
            driver.RunUntil(() => driver.Game.gameState == GameState.EditSelect);
            driver.Frames(2);
        }

        /// <summary>CREATE NEW...: the name typed into the window, then the environment's number.</summary>
        static void CreateLevel(GameDriver driver, string name, string environment)
        {
            // Two Down presses and Enter choose the third entry of the editor selection.
            driver.Choose(2);
            // The Guide window must be open before typing, because Type feeds characters straight
            // to the Guide's text input.
            driver.RunUntil(() => driver.Game.gameState == GameState.CreateNew && Guide.IsVisible);
            // Type turns "\r" into an Enter key, which ends the name entry.
            driver.Type(name + "\r");
            driver.Frames(2);
            // A second Guide window opens for the environment number.
            driver.RunUntil(() => Guide.IsVisible);
            // No Enter is typed after the number; the next wait is for the game to come back to
            // the editor selection.
            driver.Type(environment);
            driver.RunUntil(() => driver.Game.gameState == GameState.EditSelect);
            driver.Frames(2);
        }

        /// <summary>From the editor selection, PLAY (0) or LOAD (1), then Enter on list entry index.</summary>
        static string[] ChooseFromTheList(GameDriver driver, int which, int index)
        {
            driver.Choose(which);
            // The menu is read through a non-public field, so the wait covers both the state
            // change and the menu having been built.
            driver.RunUntil(() => driver.Game.gameState == GameState.LevelLoad && driver.Field<Menu>("levelloadMenu") != null);
            driver.Frames(2);
            // The texts are captured in menu order before choosing, so the caller can tell which
            // entry `index` Down presses reached.
            string[] list = driver.Field<Menu>("levelloadMenu").ButtonList.Select(b => b.Text).ToArray();
            driver.Choose(index);
            return list;
        }

        [Fact]
        public void CreateNewWritesTheUserLevelWithTheChosenEnvironment()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                ToEditSelect(driver);
                // Environment "2" is expected to give the "mountain" art set asserted below.
                CreateLevel(driver, "Cliffs", "2");

                // The level file is named after the typed name, inside the UserLevels folder of
                // the test's own storage container.
                XMLTypes.Level level = GameDriver.ReadXml<XMLTypes.Level>(Path.Combine(driver.Container, "UserLevels", "Cliffs.xml"));
                Assert.Equal("Cliffs", level.Name);
                Assert.Equal("mountain", level.ArtSet);
            }
        }

        [Fact]
        public void LoadListsEveryUserLevelAndOpensTheChosenOneInTheEditor()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                ToEditSelect(driver);
                CreateLevel(driver, "Alpha", "1");
                CreateLevel(driver, "Beta", "3");

                // This is LOAD, one Down press, followed by the second entry in menu order.
                string[] list = ChooseFromTheList(driver, 1, 1);
                driver.RunUntil(() => driver.Game.gameState == GameState.Editor && driver.Game.toolBox != null);
                driver.Frames(2);

                // The list is sorted before comparing because only its contents are checked, not
                // the menu's order, which also holds a Back entry.
                Assert.Equal(new[] { "Alpha", "Back", "Beta" }, list.OrderBy(t => t));
                // Comparing against list[1] keeps the check valid whatever order the menu lists
                // the levels in.
                Assert.Equal(list[1], driver.Game.currentEdit);
                Assert.Equal(list[1], driver.Game.currentLevel.Name);
            }
        }
    

        [Fact]
        public void EveryKindPlacedIsSavedAndComesBackOnReload()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                ToEditSelect(driver);
                CreateLevel(driver, "Zoo", "1");
                // Zoo is the only user level, so entry 0 is expected to be Zoo rather than Back.
                ChooseFromTheList(driver, 1, 0);
                // The wait also needs editChanged to be false, so placing does not start while the
                // load is still pending.
                driver.RunUntil(() => driver.Game.gameState == GameState.Editor && driver.Game.toolBox != null && !driver.Game.editChanged);
                driver.Frames(2);

                ToolBox tools = driver.Game.toolBox;
                Dictionary<string, int> cells = new Dictionary<string, int>();
                int cell = 0;
                // Each tool gets its own cell, and cells advance by 2, so placed objects sit in
                // every other column with a free column between. Primary and Secondary are skipped
                // here and painted later. The tool is picked by setting the panel and selection
                // directly rather than by clicking the toolbox.
                for (int panel = 0; panel < tools.Panels.Count; panel++)
                {
                    for (int tool = 0; tool < tools.Panels[panel].tools.Count; tool++)
                    {
                        string name = tools.Panels[panel].tools[tool].Name;
                        if (name == "Primary" || name == "Secondary")
                            continue;
                        tools.Panel = panel;
                        tools.Panels[panel].Selection = tool;
                        // The map remembers each tool's cell so later right-clicks can find what
                        // it placed.
                        cells[name] = cell;
                        Place(driver, cell);
                        // Bridge is clicked twice, in its cell and the free column next to it.
                        if (name == "Bridge")
                            Place(driver, cell + 1);
                        cell += 2;
                    }
                }
                // The right button removes what the tool places at the pointer's cell.
                tools.Panel = 4;
                // The Breakable tool is looked up by name on panel 4, so the test relies on that
                // panel holding it.
                tools.Panels[4].Selection = tools.Panels[4].tools.FindIndex(t => t.Name == "Breakable");
                // Maps a screen point to the world position of the 64-pixel cell under it. For
                // example, with worldRef.X = -100 and p.X = 300: (300 + 100) / 64 = 6.25, floored
                // to 6, giving 384.
                System.Func<Point, Vector2> under = p => new Vector2((float)System.Math.Floor((p.X - driver.Game.worldRef.X) / 64), (float)System.Math.Floor((p.Y - driver.Game.worldRef.Y) / 64)) * 64;
                // The loop left `cell` at the first unused cell, so this breakable does not land
                // on anything placed earlier.
                Point pointer = Place(driver, cell);
                // One breakable comes from the loop and one from this click, and the new one is
                // last.
                Assert.Equal(2, driver.Game.breakableList.Count);
                Assert.Equal(under(pointer), driver.Game.breakableList[1].Position);
                // Button 3 is the right button, at the same cell.
                Place(driver, cell, 3);
                Assert.Single(driver.Game.breakableList);
                // With the button of key 0 removed, the other key is still found, and the next gate
                // pair takes the free key 0.
                tools.Panel = tools.Panels.FindIndex(p => p.tools.Exists(t => t.Name == "Vertical"));
                tools.Panels[tools.Panel].Selection = tools.Panels[tools.Panel].tools.FindIndex(t => t.Name == "Vertical");
                // With the Vertical tool selected, the first right click is at the cell where the
                // loop placed the Button and the second is at the Vertical gate's cell; the left
                // click then places a new Vertical there.
                Place(driver, cells["Button"], 3);
                Place(driver, cells["Vertical"], 3);
                Place(driver, cells["Vertical"]);
                // The keys are sorted because dictionary order is not part of the check.
                Assert.Equal(new[] { 0, 1 }, driver.Game.buttonList.Keys.OrderBy(k => k));
                // Ground painted with the left button is rebuilt around its cell before any save.
                tools.Panel = tools.Panels.FindIndex(p => p.tools.Exists(t => t.Name == "Primary"));
                tools.Panels[tools.Panel].Selection = tools.Panels[tools.Panel].tools.FindIndex(t => t.Name == "Primary");
                // Cell + 2 is the next unused cell after the breakable's.
                pointer = Place(driver, cell + 2);
                // One painted cell spans exactly 64 by 64, from the cell's corner to the opposite
                // corner.
                Assert.Equal(new[] { under(pointer), under(pointer) + new Vector2(64, 64) }, new[] { driver.Game.groundOrigin1, driver.Game.groundEnd1 });
                // The excavated rectangle is 1 by 1 at the cell's world position, not 64 by 64.
                Rectangle dug = new Rectangle((int)under(pointer).X, (int)under(pointer).Y, 1, 1);
                Assert.Equal(new[] { dug }, driver.Game.excavatorList1);

                // L opens the pause menu; its second entry leads to SaveLevel, and the game then
                // comes back to the editor.
                driver.Press(Keys.L);
                driver.RunUntil(() => driver.Game.gameState == GameState.Pause);
                driver.Frames(2);
                driver.Choose(1);
                driver.RunUntil(() => driver.Game.gameState == GameState.SaveLevel);
                driver.RunUntil(() => driver.Game.gameState == GameState.Editor);
                // The saved file must hold the same excavation that was built in memory before the
                // save.
                Assert.Equal(new[] { dug }, GameDriver.ReadXml<XMLTypes.Level>(Path.Combine(driver.Container, "UserLevels", "Zoo.xml")).excavatorList1);

                // The lists below are read after editChanged is set by hand and two frames have
                // run. This is the same flag the load was waited on to clear.
                driver.Game.editChanged = true;
                driver.Frames(2);
                DinoSplode game = driver.Game;
                // Both sides are in ordinal order, because the actual names are sorted with
                // StringComparer.Ordinal; that is why "Block64" comes after "Block256".
                Assert.Equal(new[] { "Block128", "Block192", "Block256", "Block64", "BlockNE128", "BlockNE128tall", "BlockNE64", "BlockNW128", "BlockNW128tall", "BlockNW64", "BlockSE128", "BlockSE64", "BlockSW128", "BlockSW64", "BottomBounds" },
                    game.blockList.Select(b => b.GetType().Name).OrderBy(n => n, System.StringComparer.Ordinal));
                Assert.Equal(new[] { "AttackSwarm", "Caveman", "FieryCaveman", "Mutant", "RangedCaveman", "SkullTeam", "SlowSwarm", "Yeti" },
                    game.enemyList.Select(e => e.GetType().Name).OrderBy(n => n, System.StringComparer.Ordinal));
                Assert.Equal(new[] { "LongStoneBox", "StoneBox", "TallStoneBox" }, game.rigidList.Select(r => r.GetType().Name).OrderBy(n => n, System.StringComparer.Ordinal));
                // Both sides are sorted, so the order the checkpoints are stored in does not
                // matter.
                Assert.Equal(new[] { CheckpointType.Start, CheckpointType.End, CheckpointType.Midpoint }.OrderBy(t => t), game.checkpointList.Select(c => c.Type).OrderBy(t => t));
                Assert.Equal(new[] { "RopeBridge", "Vine" }, game.ragdollList.Select(r => r.GetType().Name).OrderBy(n => n, System.StringComparer.Ordinal));
                // Two gates and two buttons remain after one gate and one button were removed and
                // a new gate was placed.
                Assert.Equal(2, game.gateList.Count);
                Assert.Equal(2, game.buttonList.Count);
                Assert.Single(game.sandBlockList);
                Assert.Single(game.waterBlockList);
                Assert.Single(game.deathBlockList);
                // Only the loop's breakable is left, since the extra one was removed with the
                // right button.
                Assert.Single(game.breakableList);
            }
        }

        /// <summary>Clicks the middle of a cell: 18 a row, on every other row of the view.</summary>
        static Point Place(GameDriver driver, int cell, int button = 1)
        {
            // Finds the screen position of the first grid line at or past the screen's top-left
            // corner. For example, with worldRef.X = -100: 100 / 64 = 1.5625, ceiled to 2, giving
            // world 128, which is screen 128 - 100 = 28.
            Vector2 origin = new Vector2((float)System.Math.Ceiling(-driver.Game.worldRef.X / 64) * 64, (float)System.Math.Ceiling(-driver.Game.worldRef.Y / 64) * 64) + driver.Game.worldRef;
            // The column is cell % 18 and the row is 1 + 2 * (cell / 18), so row 0 and every other
            // row are skipped; + 32 aims at the cell's middle. For example, cell 20 with origin
            // (28, 0) gives column 2 and row 3, so the click lands at (188, 224).
            Point pointer = new Point((int)origin.X + 64 * (cell % 18) + 32, (int)origin.Y + 64 * (1 + 2 * (cell / 18)) + 32);
            driver.Click(pointer.X, pointer.Y, button);
            return pointer;
        }

        [Fact]
        public void AUserLevelPlaysToTheResultsReturnsToTheEditorSelectionAndLeavesTheCampaignSave()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                // The level is built directly in code rather than in the editor, with start and
                // end checkpoints 2600 pixels apart.
                XMLTypes.Level run = new XMLTypes.Level { Name = "Run", worldID = 999, levelID = 999, ArtSet = "arctic", musicIntro = "ArcticIntro", musicLoop = "ArcticLoop", Dimensions = new Vector2(200, 200), PlayerStart = new Vector2(400, 280) };
                // Twenty Block256 blocks at y 320, from x 0 to 4864, lie under both checkpoints at
                // y 280.
                run.Blocks = Enumerable.Range(0, 20).Select(i => new XMLTypes.BlockInfo(i * 256, 320, "Block256")).ToList();
                run.Checkpoints = new List<XMLTypes.CheckpointInfo> { new XMLTypes.CheckpointInfo(400, 280, "Start"), new XMLTypes.CheckpointInfo(3000, 280, "End") };
                driver.Store("UserLevels", "Run.xml", run);
                // The campaign save is written before anything is played, so it can be checked
                // afterwards to be unchanged.
                driver.Store("Savegames", "savegame.xml", new XMLTypes.SaveGame { World = 2, Level = 0, maxHealth = 100 });

                ToEditSelect(driver);
                // This is PLAY, with no Down presses, on entry 0, which is expected to be Run.
                ChooseFromTheList(driver, 0, 0);
                // The walk-in is over once fakeDino.xSpeed is back to 0; up to 900 frames are
                // allowed.
                driver.RunUntil(() => driver.Game.gameState == GameState.Gameplay && driver.Game.fakeDino.xSpeed == 0, 900);
                Assert.Equal("Run", driver.Game.currentLevel.Name);

                // Moving the view puts the player on the End checkpoint at (3000, 280).
                driver.StandAt(new Vector2(3000, 280));
                driver.RunUntil(() => driver.Game.gameState == GameState.BetweenLevels, 900);
                driver.Frames(5);
                driver.Press(Keys.Enter);
                // From the results, Enter leads back to the editor selection instead of into the
                // campaign.
                driver.RunUntil(() => driver.Game.gameState == GameState.EditSelect);

                // The campaign save is left as it was, and LOAD GAME starts its level.
                XMLTypes.SaveGame save = GameDriver.ReadXml<XMLTypes.SaveGame>(Path.Combine(driver.Container, "Savegames", "savegame.xml"));
                Assert.Equal(new[] { 2, 0 }, new[] { save.World, save.Level });
                driver.Frames(2);
                // The fourth entry of the editor selection is expected to lead to the main menu.
                driver.Choose(3);
                driver.RunUntil(() => driver.Game.gameState == GameState.MainMenu);
                driver.Frames(2);
                // LOAD GAME, reached with one Down press, must start the level of World 2, Level 0
                // from the untouched save.
                driver.Choose(1);
                driver.RunUntil(() => driver.Game.gameState == GameState.Gameplay, 900);
                Assert.Equal("Nuk-Luk", driver.Game.currentLevel.Name);
            }
        }
    }
}
