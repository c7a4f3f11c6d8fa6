/*
 * Draws a 128-pixel-wide south-east slope block, centring a possibly larger texture on the block's
 * collision position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SplodeFramework
{
    class BlockSE128: Block
    {
        public BlockSE128(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Margin on each side of the 128-pixel block; e.g. a 192-wide texture leaves (192 -
            // 128) / 2 = 32.
            this.bufferPixels = (UInt16)((game.SEslope128.Width - 128) / 2);
            this.collision = position;
            this.Width = 128;
        }
        public override void Draw()
        {
            // worldRef is added so the block moves with the scrolled world.
            game.SpriteBatch.Draw(game.SEslope128, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }
    }
}
