/*
 * Draws a boss health meter: a frame texture plus a fill bar whose width and source crop both
 * shrink in proportion to the last value passed to Update(float). The owner calls Update(value)
 * with the boss's current health. Draw opens and closes its own SpriteBatch pass, so it cannot run
 * inside another Begin/End pair.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class BossBar : GameObject
    {
        #region Constructor
        Texture2D status;
        Texture2D frame;
        Vector2 Position;

        /// <summary>
        /// width and height are the on-screen size of a full bar in pixels, and totalOpacity scales
        /// the fill colour.
        /// </summary>
        private float width, height, backgroundFade,totalOpacity;
        private float maxValue;
        private float displayValue;
        private string bossName;

        public BossBar(string name, Vector2 position, float width, float height, float maxValue, DinoSplode game)
            : base(game)
        {
            bossName = name;
            status = game.Content.Load<Texture2D>("Interface//bossbar");
            frame = game.Content.Load<Texture2D>("Interface//bossFrame");
            Position = new Vector2(800, 0);
            this.width = 327;
            this.height = 5;

            this.maxValue = maxValue;
            // Starting at maxValue keeps the bar full until the first Update(value).
            displayValue = maxValue;

            backgroundFade = .25f;
            totalOpacity = 1f;

        }
        #endregion

        #region Functionality
        public override void Draw()
        {
            game.SpriteBatch.Begin();
            game.SpriteBatch.Draw(frame, Position, Color.White);
            // The destination width and the source crop both scale by displayValue / maxValue, so
            // the texture is cut rather than squashed. For example, maxValue 600 and displayValue
            // 300 give a bar (int)(300 * 327 / 600) = 163 pixels wide that shows the left half of
            // the texture.
            game.SpriteBatch.Draw(status, // texture
                                new Rectangle((int)(Position.X + 42), // x axis position
                                              (int)(Position.Y + 72), // y axis position
                                              (int)(displayValue * (width / maxValue)), // width
                                              (int)height), // height
                                new Rectangle(0, 0, // position inside source rec, draw all area source rec
                                              (int)(displayValue * ((status.Width / maxValue))),
                                              status.Height),
                                    Color.White * totalOpacity);


            // The origin is half the measured text size, so the name is centred on the point (301,
            // 58) from the frame's corner and drawn at half scale.
            game.SpriteBatch.DrawString(game.menuFont, bossName, Position + new Vector2(301, 58), Color.White, 0, game.menuFont.MeasureString(bossName) / 2, .5f, SpriteEffects.None, 0);
            game.SpriteBatch.End();
        }

        //This method does nothing for this particular child class;
        //other classes using this one pass in a value to update the meter.
        public override void Update() { }
        /// <summary>
        /// The value is stored as given, with no clamping to the range 0 to maxValue.
        /// </summary>
        public void Update(float value)
        {
            displayValue = value;
        }
        #endregion
    }
}
