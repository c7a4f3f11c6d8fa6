/*
 * Draws a 64-pixel block whose texture may be wider than its collision square, keeping the texture
 * centred on that square and shifted by the world offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class Block64 : Block
    {


        public Block64(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Half of the extra texture width, e.g. an 80-pixel-wide texture gives 8.
            bufferPixels = (ushort)((game.block64.Width - 64)/2);
            collision = position;
            Width = 64;
        }
        
        public override void Draw()
        {
            game.SpriteBatch.Draw(game.block64, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }
    }
}
