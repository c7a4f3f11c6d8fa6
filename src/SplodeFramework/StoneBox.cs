/*
 * Pushable 64x64 stone box moved by position-based integration, where each update adds gravity to
 * Velocity, computes the next position from the current and previous positions, clears Velocity,
 * and rebuilds the four collision corners around the centre. The corners have to be refreshed
 * after every position change, so both Update and the player collision handler call
 * UpdateCollision.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
    public class StoneBox : RigidBody
    {
        /// <summary>
        /// Half the 64 side; corners sit this far from the centred position, and the draw origin
        /// uses it so the sprite is centred there.
        /// </summary>
        private int halfscale = 32;

        public StoneBox(Vector2 position, DinoSplode game)
            : base(4, position, game.stoneBox, game)
        {
            Collision[0] = position + new Vector2(-halfscale);
            Collision[1] = position + new Vector2(halfscale, -halfscale);
            Collision[2] = position + new Vector2(halfscale);
            Collision[3] = position + new Vector2(-halfscale, halfscale);
            width = 64;
            height = 64;
        }

        public override void Draw()
        {
            if (IsOnScreen())
            {
                // This box begins and ends its own SpriteBatch pass for its single draw call.
                game.SpriteBatch.Begin();
                game.SpriteBatch.Draw(texture, position + game.worldRef, null, Color.White, 0, new Vector2(halfscale), 1, SpriteEffects.None, 0f);

                game.SpriteBatch.End();
            }
        }

        public override void Update()
        {
            // Low-gravity mode swaps in LOWGRAVITY, and either constant enters as a one-step
            // displacement through Velocity.
            if (!game.lowGrav)
            {
                Velocity.Y += DinoSplode.GRAVITY;
            }
            else
            {
                Velocity.Y += DinoSplode.LOWGRAVITY;
            }

            // Y uses 2*pos - prev + vel, but X keeps only 85% of the previous step to damp drift;
            // for example, X going from 100 to 110 with no push gives 1.85*110 - 0.85*100 = 118.5.
            float horizontalFactor = 1.85f;
            float verticalFactor = 2f;
            Vector2 nextPosition = new Vector2(0, 0);
            nextPosition.Y = verticalFactor * position.Y - (verticalFactor - 1) * prevPosition.Y + Velocity.Y;
            nextPosition.X = horizontalFactor * position.X - (horizontalFactor - 1) * prevPosition.X + Velocity.X;
            prevPosition = position;
            position = nextPosition;
            // Velocity acts as a per-update impulse, so after clearing it the motion carries on
            // only through the difference between position and prevPosition.
            Velocity.X = 0;
            Velocity.Y = 0;
            UpdateCollision();
        }

        public override void ApplyCollisionPlayer(CollisionInfo info)
        {
            base.ApplyCollisionPlayer(info);
            // The corners are rebuilt after the base handles the player collision so they follow
            // any position change it made.
            UpdateCollision();
        }

        public override void UpdateCollision()
        {
            Collision[0] = position + new Vector2(-halfscale);
            Collision[1] = position + new Vector2(halfscale, -halfscale);
            Collision[2] = position + new Vector2(halfscale);
            Collision[3] = position + new Vector2(-halfscale, halfscale);
        }
    }
}
