/*
 * Draws a 128-pixel-wide north-west slope block whose texture may be larger than the block,
 * centring that texture on the block's collision position.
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
    class BlockNW128: Block
    {
        public BlockNW128(DinoSplode game, Vector2 position, bool shadow, bool collide):base(game, position,shadow,collide) 
        {
            // Half the texture's extra width over 128: a 160-wide texture gives 16.
            this.bufferPixels = (UInt16)((game.NWslope128.Width - 128) / 2);
            this.collision = position;
            this.Width = 128;
        }
        public override void Draw()
        {
            // Shifts the sprite up and left by that margin, then by worldRef so it scrolls with
            // the world.
            game.SpriteBatch.Draw(game.NWslope128, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }
    }
}
