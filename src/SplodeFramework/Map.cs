/*
 * A game object whose Draw and Update are empty; constructing it only runs the base constructor.
 */
using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    class Map : GameObject
    {
        public Map(DinoSplode game)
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
