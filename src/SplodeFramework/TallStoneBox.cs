/*
 * Models a falling stone box twice as tall as it is wide, 64 by 128 pixels, centred on position.
 * Update adds gravity into Velocity, moves position by Verlet integration from the previous
 * position, clears Velocity, and rebuilds the collision quad. After player collision resolution
 * the quad is rebuilt again, so after either call it matches position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace SplodeFramework
{
    public class TallStoneBox : RigidBody
    {
        int halfscale = 32;
        public TallStoneBox(Vector2 position, DinoSplode game)
            : base(4, position, game.tallstoneBox, game)
        {
            Collision[0] = position + new Vector2(-halfscale, -halfscale * 2);
            Collision[1] = position + new Vector2(halfscale, -halfscale * 2);
            Collision[2] = position + new Vector2(halfscale, halfscale * 2);
            Collision[3] = position + new Vector2(-halfscale, halfscale * 2);

            width = halfscale * 2;
            height = halfscale * 4;
        }
        public override void Draw()
        {
            if (IsOnScreen())
            {
                game.SpriteBatch.Begin();
                // Origin (32, 64) puts texture pixel (32, 64) on position, which is the centre of
                // the collision quad.
                game.SpriteBatch.Draw(texture, position + game.worldRef, null, Color.White, 0f,
                    new Vector2(halfscale, halfscale * 2), 1f, SpriteEffects.None, 0f);
                game.SpriteBatch.End();
            }
        }
        public override void Update()
        {
            if (!game.lowGrav)
                Velocity.Y += DinoSplode.GRAVITY;
            else
                Velocity.Y += DinoSplode.LOWGRAVITY;

            // Verlet step: new = k * pos - (k - 1) * prev + velocity. With k = 2 on Y the whole
            // last displacement carries over; with 1.85 on X only 85% does, so horizontal drift
            // fades. For example, pos 50 and prev 40 give 92.5 - 34 = 58.5, a move of 8.5 instead
            // of 10.
            float accuracy = 1.85f;
            float speed = 2f;
            Vector2 tempPos = new Vector2(0, 0);
            tempPos.Y = speed * position.Y - (speed - 1.0f) * prevPosition.Y + Velocity.Y;
            tempPos.X = accuracy * position.X - (accuracy - 1.0f) * prevPosition.X + Velocity.X;

            prevPosition = position;
            position = tempPos;

            // Velocity acts as a one-step push here, so it is cleared after use.
            Velocity.X = 0.0f;
            Velocity.Y = 0.0f;
            UpdateCollision();
        }
        public override void ApplyCollisionPlayer(CollisionInfo info)
        {
            base.ApplyCollisionPlayer(info);
            // Rebuilds the quad from wherever the base resolution left position.
            UpdateCollision();
        }
        public override void UpdateCollision()
        {
            // Corners run top-left, top-right, bottom-right, bottom-left, each 32 across and 64 up
            // or down from the centre.
            Collision[0] = position + new Vector2(-halfscale, -halfscale * 2);
            Collision[1] = position + new Vector2(halfscale, -halfscale * 2);
            Collision[2] = position + new Vector2(halfscale, halfscale * 2);
            Collision[3] = position + new Vector2(-halfscale, halfscale * 2);
        }
    }
}
