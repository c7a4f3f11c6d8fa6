/*
 * The 64-wide slope block works like Block128. Update is empty, and Draw places SEslope64 at the
 * collision position minus bufferPixels on both axes, plus worldRef.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XMLTypes;

namespace SplodeFramework
{
    class BlockSE64 : Block
    {
        public BlockSE64(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Half of the texture's width beyond 64. For example, an 80-pixel texture gives 8,
            // which Draw subtracts from both X and Y.
            bufferPixels = (ushort)((game.SEslope64.Width - 64) / 2);
            collision = position;
            Width = 64;
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.SEslope64, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }
    }
}
