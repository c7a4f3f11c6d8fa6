/*
 * Checks the main menu's LOAD GAME, the pause menu, the options and the quit and marketplace paths
 * by driving the real game with keys. Tests that pass bought: true see the full version's menu;
 * the others run as the trial, whose main menu has BUY NOW! in place of LOAD GAME. Save files are
 * stored before the menu is reached, so the game finds them when LOAD GAME is chosen.
 */
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SplodeFramework.Tests
{
    public class MenuTests
    {
        [Fact]
        public void LoadGameStartsTheSavedLevelWithTheSavedStatsAndSavesThemAgain()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                // Every stat is set to a distinct value so each one can be traced through to the
                // player.
                XMLTypes.SaveGame save = new XMLTypes.SaveGame { World = 2, Level = 0, currentXP = 7, xpBeforeLeveling = 40, maxHealth = 120, fireDamage = 3, iceDamage = 2, acidDamage = 1, lightningDamage = 8, heatResistance = 0.5f, playerLevel = 3 };
                driver.Store("Savegames", "savegame.xml", save);

                driver.ToMainMenu();
                // In the full version, one Down press reaches LOAD GAME.
                driver.Choose(1);
                driver.RunUntil(() => driver.Game.gameState == GameState.Gameplay, 900);

                Player player = driver.Game.thePlayer;
                Assert.Equal("Nuk-Luk", driver.Game.currentLevel.Name);
                // The expected values are boxed with the player's own types, short counters and
                // float health and resistance, because object equality fails when types differ,
                // for example 3 against (short)3.
                Assert.Equal(new object[] { 7, 40, 120f, (short)3, (short)2, (short)1, (short)8, 0.5f, 3 },
                    new object[] { player.CurrentExperience, player.ExperienceBeforeLevelling, player.MaxHealth, player.FireDamageCounter, player.IceDamageCounter, player.AcidDamageCounter, player.LightningDamageCounter, player.HeatResistanceCounter, player.CurrentLevel });
                // Every four lightning upgrades add one orb to the six.
                Assert.Equal(8, player.LightningOrbs);
                // The file is read back after the level has started, so it shows the stats were
                // written again, not merely left in place.
                XMLTypes.SaveGame again = GameDriver.ReadXml<XMLTypes.SaveGame>(Path.Combine(driver.Container, "Savegames", "savegame.xml"));
                Assert.Equal(new object[] { 7, 40, 120f, (short)3, 0.5f, 3 }, new object[] { again.currentXP, again.xpBeforeLeveling, again.maxHealth, again.fireDamage, again.heatResistance, again.playerLevel });
            }
        }

        [Fact]
        public void PauseResumesReloadsAndLeavesForTheMainMenuOrTheQuitQuestion()
        {
            // Without bought the game runs as the trial.
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                driver.PlayLevel("First Steps");
                // The pause key is only pressed once the level intro has finished.
                driver.RunUntil(() => driver.Game.levelIntroTimer == 0);
                driver.Press(Keys.L);
                driver.RunUntil(() => driver.Game.gameState == GameState.Pause);
                driver.Frames(2);
                // The buffer holds one colour per screen pixel, so GetData fills it with the whole
                // screenshot.
                Microsoft.Xna.Framework.Color[] snapshot = new Microsoft.Xna.Framework.Color[DinoSplode.SCREEN_WIDTH * DinoSplode.SCREEN_HEIGHT];
                driver.Game.screenShot.GetData(snapshot);
                Assert.Contains(snapshot, c => c.B > 150 && c.R < 150);   // the level's sky, blurred behind the box
                // Entry 0 of the pause menu resumes play.
                driver.Choose(0);
                driver.RunUntil(() => driver.Game.gameState == GameState.Gameplay);

                driver.Hold(Keys.D);
                driver.Frames(10);
                driver.Release(Keys.D);
                // The scrolled view is kept so the reload can be shown to move away from it.
                Microsoft.Xna.Framework.Vector2 walked = driver.Game.worldRef;
                driver.Press(Keys.L);
                driver.RunUntil(() => driver.Game.gameState == GameState.Pause);
                driver.Frames(2);
                // Entry 1 reloads the level. A non-zero xSpeed afterwards shows the walk-in is
                // playing again, and the view has left the walked position.
                driver.Choose(1);
                driver.RunUntil(() => driver.Game.gameState == GameState.Gameplay);
                Assert.NotEqual(0, driver.Game.fakeDino.xSpeed);
                Assert.NotEqual(walked, driver.Game.worldRef);

                driver.Press(Keys.L);
                driver.RunUntil(() => driver.Game.gameState == GameState.Pause);
                driver.Frames(2);
                // Entry 3 opens the quit question, whose entry 0 returns to the pause menu; entry
                // 2 of the pause menu then leaves for the main menu.
                driver.Choose(3);
                driver.RunUntil(() => driver.Game.gameState == GameState.Exit);
                driver.Frames(2);
                driver.Choose(0);
                driver.RunUntil(() => driver.Game.gameState == GameState.Pause);
                driver.Frames(2);
                driver.Choose(2);
                driver.RunUntil(() => driver.Game.gameState == GameState.MainMenu);
            }
        }

        [Fact]
        public void OptionsToggleVibrationStepTheSoundVolumeAndGoBack()
        {
            using (GameDriver driver = new GameDriver(bought: true))
            {
                driver.ToMainMenu();
                driver.Choose(3);
                driver.RunUntil(() => driver.Game.gameState == GameState.Options);
                driver.Frames(2);
                // The options menu keeps its selection between choices, because Choose counts Down
                // presses from the current entry. The two Choose(0) calls press Enter twice on the
                // first entry, turning vibration off and then on again.
                driver.Choose(0);
                Assert.False(driver.Game.useVibration);
                driver.Choose(0);
                Assert.True(driver.Game.useVibration);

                // One Down press moves to the sound entry, and the later Choose(0) steps it again.
                // The volume is read one frame after each step and must equal NORMAL_VOLUME times
                // the level, to 3 decimal places.
                driver.Choose(1);
                driver.Frames(1);
                Assert.Equal(1, driver.Game.soundLevel);
                Assert.Equal(DinoSplode.NORMAL_VOLUME * 1, CategoryVolume(driver), 3);
                driver.Choose(0);
                driver.Frames(1);
                Assert.Equal(2, driver.Game.soundLevel);
                Assert.Equal(DinoSplode.NORMAL_VOLUME * 2, CategoryVolume(driver), 3);

                // One Down press from the sound entry reaches the entry that goes back to the main
                // menu.
                driver.Choose(1);
                driver.RunUntil(() => driver.Game.gameState == GameState.MainMenu);
            }
        }

        static float CategoryVolume(GameDriver driver)
        {
            AudioCategory category = driver.Game.audioEngine.GetCategory("Default");
            // Reads the first element of AudioCategory's private _volume array for the "Default"
            // category.
            return ((float[])typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(category))[0];
        }

        [Fact]
        public void QuitAsksFirstAndInTheTrialGoesThroughTheMarketplaceBeforeTheProgramEnds()
        {
            using (GameDriver driver = new GameDriver())
            {
                bool exited = false;
                // The Exiting event is the only sign the test uses that the program ended.
                driver.Game.Exiting += (sender, e) => exited = true;
                driver.ToMainMenu();
                driver.Choose(3);
                driver.RunUntil(() => driver.Game.gameState == GameState.Exit);
                driver.Frames(2);
                // Enter on the question's starting answer goes back to the main menu without
                // exiting.
                driver.Press(Keys.Enter);
                driver.RunUntil(() => driver.Game.gameState == GameState.MainMenu);
                Assert.False(exited);

                driver.Frames(2);
                driver.Choose(3);
                driver.RunUntil(() => driver.Game.gameState == GameState.Exit);
                driver.Frames(2);
                // Up moves to the other answer. Exiting must follow within 10 frames, after a pass
                // through the Marketplace state, and the game must still be in trial mode.
                driver.Press(Keys.Up);
                driver.Press(Keys.Enter);
                driver.RunUntil(() => exited, 10);
                Assert.Equal(GameState.Marketplace, driver.Game.prevGameState);
                Assert.True(Guide.IsTrialMode);
            }
        }

        [Fact]
        public void BuyNowVisitsTheMarketplaceWhichLeavesTheTitleUnpaid()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                // In the trial menu, one Down press reaches BUY NOW!; the test waits for the
                // Marketplace state and then for the return.
                driver.Choose(1);
                driver.RunUntil(() => driver.Game.gameState == GameState.Marketplace);
                driver.RunUntil(() => driver.Game.gameState == GameState.MainMenu);
                driver.Frames(2);
                Assert.True(driver.Game.trialMode);
                // The main menu keeps its trial entries, since the title is still unpaid.
                Assert.Equal(new[] { "NEW GAME", "BUY NOW!", "EDITOR", "QUIT" }, StartUpTests.MenuTexts(driver.Game, "mainMenu"));
            }
        }
    }
}
