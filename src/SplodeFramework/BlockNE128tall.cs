/*
 * Draws a static sloped tile whose texture can be wider than its 64-pixel footprint, keeping the
 * sprite centred on the tile.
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
    class BlockNE128tall : Block
    {
        public BlockNE128tall(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Half the texture width beyond 64. For example, a 128-pixel texture gives (128 - 64)
            // / 2 = 32, so Draw places the sprite 32 pixels up and left of the tile corner before
            // adding game.worldRef.
            bufferPixels = (ushort)((game.NEslope128tall.Width - 64) / 2);
            collision = position;
            Width = 64;
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.NEslope128tall, (new Vector2(this.collision.X, this.collision.Y) - new Vector2(this.bufferPixels)) + game.worldRef, Color.White);
        }
    }
}
