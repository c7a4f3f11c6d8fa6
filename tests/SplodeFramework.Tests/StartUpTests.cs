using System.Linq;
using Microsoft.Xna.Framework.Input;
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
            }
        }

        internal static string[] MenuTexts(DinoSplode game, string menuField)
        {
            Menu menu = (Menu)typeof(DinoSplode).GetField(menuField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game);
            return menu.ButtonList.Select(b => b.Text).ToArray();
        }
    }
}
