/*
 * A game object whose constructor body, Draw and Update are empty, so it neither draws nor changes
 * state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
  class Boss : GameObject
  {
    public Boss(DinoSplode game)
      : base(game)
    {

    }

    public override void Draw()
    {
    }

    public override void Update()
    {
    }
  }
}
