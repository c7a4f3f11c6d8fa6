/*
 * A 128-wide block whose Update does nothing. Draw renders block128 at its collision position,
 * shifted up and left by bufferPixels, then moved into screen space by worldRef.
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
    class Block128 : Block
    {
        public Block128(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Half of the texture's width beyond 128. For example, a 160-pixel texture gives 16,
            // so the art overhangs the collision box by that margin.
            bufferPixels = (ushort)((game.block128.Width - 128) / 2);
            collision = position;
            Width = 128;
            
        }

        public override void Draw()
        {
            game.SpriteBatch.Draw(game.block128, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }

    }
}
