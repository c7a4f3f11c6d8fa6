/*
 * Block that is 256 units wide and draws its texture shifted so that padding around the 256-unit
 * body sits outside the collision origin.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class Block256 : Block
    {
        public Block256(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Padding on each side of the texture beyond 256; for example, a 288-wide texture
            // gives 16, and drawing shifts up and left by 16.
            this.bufferPixels = (UInt16)((game.block256.Width - 256)/2);
            collision = position;
            this.Width = 256;
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.block256, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }
    }
}
