/*
 * A point mass with position, previous position, velocity, anchor and grab flags, and a friction
 * factor. It draws as a small red square, and its own Update does nothing.
 */
using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    public class Mass : GameObject
    {
        public Vector2 Position;
        public Vector2 prevPosition;
        public Vector2 Velocity;
        public bool Anchor;
        public bool grabbed;
        public float Friction;


        public Mass(Vector2 pos, DinoSplode game)
            : base(game)
        {
            this.Position = pos;
            // Both positions start at pos, so they begin equal.
            this.prevPosition = pos;
            this.Velocity = Vector2.Zero;
            this.Anchor = false;
            this.grabbed = false;
            this.Friction = 1f;
        }

        public override void Draw()
        {
            // Draws a 4×4 square centered on Position, shifted by worldRef into screen space.
            game.SpriteBatch.Draw(game.pixel, Position - new Vector2(2, 2) + game.worldRef, new Rectangle(0, 0, 4, 4), Color.Red);
        }

        public override void Update()
        {
        }
    }
}
