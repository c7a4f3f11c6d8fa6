/*
 * Draws a 64-pixel sloped tile from game.SWslope64, shifted up and left by bufferPixels so that a
 * wider texture still centres on the tile.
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
    class BlockSW64 : Block
    {
        public BlockSW64(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // A texture exactly 64 pixels wide gives 0, so the sprite sits on the tile corner.
            // Draw then adds game.worldRef to get the screen position.
            bufferPixels = (ushort)((game.SWslope64.Width - 64) / 2);
            collision = position;
            Width = 64;
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.SWslope64, (new Vector2(this.collision.X, this.collision.Y) - new Vector2(this.bufferPixels)) + game.worldRef, Color.White);
        }
    }
}
