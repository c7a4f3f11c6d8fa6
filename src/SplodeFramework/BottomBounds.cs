/*
 * A 64 by 64 non-colliding tile drawn with the DeathBlock texture; its corner array stays in world
 * coordinates and is shifted by worldRef only when drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class BottomBounds : Block
    {
        #region Variables


        /// <summary>
        /// Hides the base Collision property; corners run clockwise from the top left.
        /// </summary>
        public Vector2[] Collision;

        #endregion

        #region Constructors
        public BottomBounds(DinoSplode game, Vector2 position)
            : base(game, position, false, false)
        {
            Collision = new Vector2[4];

            Collision[0] = position;
            Collision[1] = position + new Vector2(64, 0);
            Collision[2] = position + new Vector2(64);
            Collision[3] = position + new Vector2(0, 64);

            // Copies the top-left corner into the base field so Block.IsVisible has a position to
            // test.
            collision = Collision[0];

        }


        public override void Draw()
        {
                game.SpriteBatch.Draw(
                    game.Content.Load<Texture2D>("Tools/DeathBlock"), new Vector2(Collision[0].X, Collision[0].Y) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }
        #endregion
    }
}
