/*
 * A 64x64 hazard tile. The constructor stores its four corners in world space, and Draw renders
 * its texture shifted by the world scroll offset. IsOnScreen tests only the horizontal span
 * against the screen.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace SplodeFramework
{
    public class DeathBlock : Block
    {
        public Vector2[] Collision;
        public DeathBlock(DinoSplode game, Vector2 position)
            : base(game, position, false, false)
        {
            // Corners run clockwise from the top-left. The inherited collision field keeps only
            // the top-left corner, which IsOnScreen reads.
            Collision = new Vector2[4];
            Collision[0] = position;
            Collision[1] = position + new Vector2(64, 0);
            Collision[2] = position + new Vector2(64, 64);
            Collision[3] = position + new Vector2(0, 64);
            this.collision = Collision[0];
        }
        public override void Draw()
        {
            game.SpriteBatch.Draw(game.Content.Load<Texture2D>("Tools/DeathBlock"), new Vector2(Collision[0].X, Collision[0].Y) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }

        public bool IsOnScreen()
        {
            // The -64 bound keeps a tile counted as visible while its left edge is up to 63 px
            // past the left side of the screen.
            if (collision.X + game.worldRef.X > -64 && collision.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH)
                return true;
            return false;
        }
    }
}
