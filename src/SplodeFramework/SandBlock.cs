/*
 * Animated 64x64 sand tile whose updates advance its frame and set the player's sand flag when the
 * player's collision shape overlaps the tile square. Drawing takes the current frame from a
 * horizontal strip of 64-wide frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class SandBlock : AnimatedBlock
    {
        public SandBlock(DinoSplode game, Vector2 position, bool isTop)
            : base(game, position, 15, 25, isTop) {
                isAnimated = true;
                // Corners run clockwise from the top-left at collision and form the 64x64 square
                // used for both the player overlap test and the screen check.
                collisionBox[0] = collision;
                collisionBox[1] = collision + new Vector2(64, 0);
                collisionBox[2] = collision + new Vector2(64, 64);
                collisionBox[3] = collision + new Vector2(0, 64);
        }

        public override void Draw()
        {
            // Frame n is the 64-wide slice that starts at x = n*64; for example, frame 3 reads x
            // 192 to 256.
            game.SpriteBatch.Draw(game.sand64,
                new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef,
                new Rectangle(CurrentFrame * 64, 0, 64, 64), Color.White);
        }
        public override void Update()
        {
            NextFrame();
            // The flag is only ever set to true here and is never cleared in this class.
            if (game.CheckCollision(collisionBox, game.thePlayer.Collision, 0f, true).Overlap != 0)
            {
                game.thePlayer.inSand = true;
            }
        }


        public bool IsOnScreen()
        {
            // After shifting by worldRef, the tile counts as visible when its right edge is past x
            // 0 and its left edge is before SCREEN_WIDTH, so a partly visible tile counts.
            if (collisionBox[1].X + game.worldRef.X > 0 && collisionBox[0].X + game.worldRef.X < DinoSplode.SCREEN_WIDTH)
            {
                return true;
            }
            return false;
        }
    }
}
