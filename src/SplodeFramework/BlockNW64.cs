/*
 * A slope block whose collision is 64 wide at its position. It is drawn with the NWslope64
 * texture, shifted back by its padding and by the world scroll.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class BlockNW64 : Block
    {
        public BlockNW64(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game, position, shadow, collide)
        {
            // Half of the texture's extra width; an 80-wide texture gives 8. The texture must be
            // at least 64 wide for this to stay non-negative.
            this.bufferPixels = (ushort)((game.NWslope64.Width - 64) / 2);
            this.collision = position;
            this.Width = 64;
        }

        public override void Draw()
        {
            // The padding is subtracted on both axes.
            game.SpriteBatch.Draw(game.NWslope64, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, Color.White);
        }

        public override void Update()
        {
        }
    }
}
