/*
 * Draws a sloped block 128 pixels wide from the shared SWslope128 texture, with its collision
 * point at the given position. The sprite is shifted back by the buffer when drawn, and Update
 * does nothing.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SplodeFramework
{
    class BlockSW128: Block
    {
        public BlockSW128(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            //Buffer is the amount of pixels that exist at the ends that aren't supposed to be drawn normally
            bufferPixels = (ushort)((game.SWslope128.Width - 128) / 2);
            collision = position;
            Width = 128;
        }

        public override void Draw()
        {
            // Vector2(bufferPixels) shifts both X and Y by the buffer. For example, a
            // 160-pixel-wide texture gives a buffer of 16, so drawing starts 16 pixels up and left
            // of collision before worldRef is added.
            game.SpriteBatch.Draw(game.SWslope128, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef,
                Color.White);
        }

        public override void Update()
        {
        }
    }
}
