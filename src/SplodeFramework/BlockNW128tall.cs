/*
 * Draws the NWslope128tall texture around a block whose width is fixed at 64 and whose collision
 * origin is the construction position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
    class BlockNW128tall : Block
    {
        public BlockNW128tall(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Half of the sprite's extra width over 64, used to centre the drawing.
            bufferPixels = (ushort)((game.NWslope128tall.Width - 64) / 2);
            collision = position;
            Width = 64;
        }

        public override void Draw()
        {
            // A 128-wide texture gives bufferPixels 32, so the sprite is drawn 32 pixels left of
            // and 32 above collision, then shifted by worldRef.
            game.SpriteBatch.Draw(game.NWslope128tall, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }
    }
}
