/*
 * Plays the campaign through GameDriver's Press, Frames and RunUntil calls and checks the game's
 * state at each step. The tests cover a new game through the story into the first level, and an
 * end checkpoint into the results and the next level. They also cover the last level into the
 * credits or the main menu, and every boss level loading its boss.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SplodeFramework.Tests
{
    public class CampaignTests
    {
        [Fact]
        public void NewGamePlaysTheStoryThenTheFirstLevelAndWritesTheSaveUnderTheStorageRoot()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                driver.Press(Keys.Enter);
                driver.RunUntil(() => driver.Game.gameState == GameState.Slideshow);
                driver.Press(Keys.Space);
                driver.Press(Keys.Space);
                // Two Space presses pass the story slides. The wait also needs fakeDino's xSpeed
                // at zero, so the checks run only after that movement has stopped.
                driver.RunUntil(() => driver.Game.gameState == GameState.Gameplay && driver.Game.fakeDino.xSpeed == 0, 900);

                Assert.Equal("First Steps", driver.Game.currentLevel.Name);
                // Assert.Equal compares the enemy type names in list order, so the order of the
                // level's enemies matters.
                Assert.Equal(new[] { "Caveman", "RangedCaveman", "Yeti" }, driver.Game.enemyList.Select(e => e.GetType().Name));
                Assert.Equal(3, driver.Game.rigidList.Count);
                Assert.Single(driver.Game.gateList);
                // The save is expected under driver.Container, in Savegames/savegame.xml.
                Assert.True(File.Exists(Path.Combine(driver.Container, "Savegames", "savegame.xml")));
            }
        }

        [Fact]
        public void ReachingTheEndCheckpointShowsTheResultsAndEnterStartsTheNextItem()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                driver.PlayLevel("First Steps");
                // Single fails the test unless the level has exactly one End checkpoint.
                Checkpoint end = driver.Game.checkpointList.Single(c => c.Type == CheckpointType.End);
                driver.StandAt(end.Position);
                driver.RunUntil(() => driver.Game.gameState == GameState.BetweenLevels, 900);
                driver.Frames(5);
                driver.Press(Keys.Enter);
                // Enter on the results starts the next item, which after First Steps is Nuk-Luk.
                driver.RunUntil(() => driver.Game.gameState == GameState.Gameplay && driver.Game.currentLevel.Name == "Nuk-Luk", 900);
            }
        }

        [Fact]
        public void FinishingTheLastItemScrollsTheCreditsToTheStartScreenButTheTrialGoesToTheMainMenu()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                driver.PlayLevel("Babi", walkIn: false);
                // Setting newGameState to Next leaves Babi without playing it, and the test
                // expects Credits next.
                driver.Game.newGameState = GameState.Next;
                driver.RunUntil(() => driver.Game.gameState == GameState.Credits);
                float top = driver.Game.worldRef.Y;
                driver.Frames(10);
                // A falling worldRef.Y over ten frames is what shows the credits scrolling.
                Assert.True(driver.Game.worldRef.Y < top);
                // Jumping worldRef.Y to -1500 passes the rest of the scroll, after which the
                // StartScreen is expected.
                driver.Game.worldRef.Y = -1500;
                driver.RunUntil(() => driver.Game.gameState == GameState.StartScreen);
            }
            // This driver is made without bought: true. From Nuk-Luk its next step is expected to
            // reach the MainMenu by way of Credits, as prevGameState shows.
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                driver.PlayLevel("Nuk-Luk", walkIn: false);
                driver.Game.newGameState = GameState.Next;
                driver.RunUntil(() => driver.Game.gameState == GameState.MainMenu);
                Assert.Equal(GameState.Credits, driver.Game.prevGameState);
            }
        }

        [Fact]
        public void EveryBossLevelLoadsAndPlays()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                // Each pair is a level name and an enemy type that level's list must hold. The
                // Magnus level's boss is a Sphinctor.
                foreach (var level in new[] { ("Nuk-Luk", typeof(NukLuk)), ("Leela", typeof(Leela)), ("Magnus", typeof(Sphinctor)),
                    ("Scourge Robotron", typeof(ScourgeRobotron)), ("Parallox", typeof(Parallox)), ("Babi", typeof(Babi)) })
                {
                    driver.PlayLevel(level.Item1, walkIn: false);
                    driver.Frames(30);
                    Assert.Equal(GameState.Gameplay, driver.Game.gameState);
                    Assert.Contains(driver.Game.enemyList, e => e.GetType() == level.Item2);
                    if (level.Item1 == "Leela")
                    {
                        // A minion beside the player stops and attacks.
                        LeelaMinion minion = new LeelaMinion(driver.Game.thePlayer.cameraLockedPosition - driver.Game.worldRef + new Vector2(40, 0), CurrentCycle.Attacking, new System.Random(1), driver.Game, Enemy.EnemyType.Caveman);
                        driver.Game.enemyList.Add(minion);
                        // The minion is built 40 to the right of the player's world position,
                        // which is cameraLockedPosition less worldRef. The run then waits until
                        // the minion's animation is Attack.
                        driver.RunUntil(() => minion.ectype.currentAnimation == (int)LeelaMinion.CurrentAnimation.Attack, 30);
                    }
                }
            }
        }
    }
}
