/*
 * A 128-wide sloped tile whose texture can be larger than 128 pixels. The extra margin is split
 * evenly so the art stays centred on the tile's collision position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
  internal class BlockNE128 : Block
  {
    public BlockNE128(DinoSplode game, Vector2 position, bool shadow, bool collide) : base(game, position, shadow, collide)
    {
      // Half of the texture's excess width. For example, a 160-pixel-wide texture gives (160 -
      // 128) / 2 = 16, and Draw shifts left and up by that amount.
      bufferPixels = (ushort)((game.NEslope128.Width - 128) / 2);

      collision = position;
      Width = 128;
    }

    public override void Draw()
    {
      //Position that draws it centered in region
      game.SpriteBatch.Draw(
          this.game.NEslope128,
          new Vector2(
              collision.X,
              collision.Y) - new Vector2(bufferPixels) + game.worldRef,
              Color.White);
    }

    public override void Update()
    {
    }
  }
}
