/*
 * A block three BLOCK_SIZE units wide, drawn with the block192 texture and offset by the world
 * reference so it scrolls with the world.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class Block192 : Block
    {
        public Block192(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Half the texture's surplus over 3*BLOCK_SIZE; a texture 8 pixels wider gives 4,
            // which Draw subtracts from both X and Y.
            bufferPixels = (ushort)((game.block192.Width - BLOCK_SIZE*3) / 2);

            collision = position;

            Width = BLOCK_SIZE * 3;
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.block192, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }
    }
}
