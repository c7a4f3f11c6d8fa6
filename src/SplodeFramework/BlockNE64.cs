/*
 * A one-BLOCK_SIZE-wide block drawn with the NEslope64 texture, offset by the world reference so
 * it scrolls with the world.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class BlockNE64 : Block
    {
        public BlockNE64(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Draw subtracts this from both X and Y, so the texture is shifted up and left by the
            // same amount, half its extra width over BLOCK_SIZE.
            bufferPixels = (ushort)((game.NEslope64.Width - BLOCK_SIZE) / 2);

            collision = position;

            Width = BLOCK_SIZE;
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.NEslope64, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }
    }
}
