/*
 * Draws an animated water tile and marks the player as in water while they overlap it. It plays 15
 * frames at rate 5 (12 updates per frame), drawn at half opacity from game.water64.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    public class WaterBlock : AnimatedBlock
    {
        public WaterBlock(DinoSplode game, Vector2 position, bool isTop) 
            : base(game, position, 15, 5, isTop)
        {
            this.isAnimated = true;
            // Replaces the base box with corners built from collision alone, without the
            // game.worldRef offset that the base constructor adds.
            collisionBox[0] = collision;
            collisionBox[1] = collision + new Vector2(64, 0);
            collisionBox[2] = collision + new Vector2(64, 64);
            collisionBox[3] = collision + new Vector2(0, 64);
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.water64, ((new Vector2(this.collision.X, this.collision.Y) - new Vector2(this.bufferPixels)) + game.worldRef), new Rectangle(CurrentFrame * 64, 0, 64, 64), Color.White * .5f);
        }
      
        public override void Update()
        {
            NextFrame();
            // This only sets inWater to true, never back to false, so clearing it is left to other
            // code. A nonzero overlap from game.CheckCollision counts as contact.
            if (game.CheckCollision(collisionBox, game.thePlayer.Collision, 0f, true).Overlap != 0)
                game.thePlayer.inWater = true;
        }

        public bool IsOnScreen()
        {
            // Checks only the horizontal extent in screen space: the right edge must be past 0 and
            // the left edge before SCREEN_WIDTH.
            if (collisionBox[1].X + game.worldRef.X > 0 && collisionBox[0].X + game.worldRef.X < DinoSplode.SCREEN_WIDTH)
            {
                return true;
            }
            return false;
        }
    }
}
