/*
 * Drives the game to its main menu and checks that it is in trial mode, that the menu buttons read
 * in this order, and that the main campaign holds the same values as the trial XML.
 */
using System.Linq;
using Xunit;

namespace SplodeFramework.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void StartsThroughTheIntroToTheMainMenuOfTheTrial()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                driver.Frames(3);

                Assert.Equal(GameState.MainMenu, driver.Game.gameState);
                Assert.True(driver.Game.trialMode);
                Assert.Equal(new[] { "NEW GAME", "BUY NOW!", "EDITOR", "QUIT" }, MenuTexts(driver.Game, "mainMenu"));
                XMLTypes.Campaign trial = GameDriver.ReadXml<XMLTypes.Campaign>("Content/TrialCampaign.xml");
                Assert.Equal(trial.Items.SelectMany(i => i.value), driver.Game.mainCampaign.Items.SelectMany(i => i.value));
            }
        }

        internal static string[] MenuTexts(DinoSplode game, string menuField)
        {
            // Reads a private instance field by reflection, so the name must match exactly; a
            // missing field or a non-Menu value makes this throw.
            Menu menu = (Menu)typeof(DinoSplode).GetField(menuField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game);
            return menu.ButtonList.Select(b => b.Text).ToArray();
        }
    }
}
