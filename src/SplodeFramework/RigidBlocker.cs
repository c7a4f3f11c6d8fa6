/*
 * Models a fixed 64-by-64 square obstacle that is drawn offset by the game's worldRef.
 * CheckCollision projects two points of a body and two opposite corners of the square onto a
 * vertical axis and then a horizontal axis. It returns a zero axis and overlap as soon as either
 * axis shows a gap. Otherwise it reports the axis of shallowest penetration, a non-positive
 * overlap and a fixed friction.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
    public class RigidBlocker
    {
        private DinoSplode game;
        public Vector2 Position;
        /// <summary>
        /// Reused on every call, so any member not assigned on a given return path keeps the value
        /// from an earlier call.
        /// </summary>
        private CollisionInfo tempCollisionInfo;

        public RigidBlocker(DinoSplode game, Vector2 position)
        {
            this.Position = position;
            this.game = game;
        }
        /// <summary>
        /// body must hold at least three points; only indices 0 and 2 are read, as the two ends of
        /// its extent.
        /// </summary>
        public CollisionInfo CheckCollision(Vector2[] body)
        {
            Vector2 collisionAxis = Vector2.Zero;
            Vector2 axis = Vector2.Zero;

            Vector2 tempVec = Vector2.Zero;

            float heldMinA = 0.0f;
            float heldMinB = 0.0f;
            float heldMaxA = 0.0f;
            float heldMaxB = 0.0f;

            float currentMag = 0.0f;

            for (int i = 0; i < 2; i++)
            {
                heldMinA = 0.0f;
                heldMinB = 0.0f;
                heldMaxA = 0.0f;
                heldMaxB = 0.0f;

                if (i == 0)
                {
                    axis.X = 0;
                    axis.Y = 1;
                }
                else if (i == 1)
                {
                    axis.X = -1;
                    axis.Y = 0;
                }

                for (int j = 0; j < 3; j += 2)
                {
                    // worldRef is added to both the body and blocker points, so it shifts both
                    // projections equally and leaves every difference below unchanged.
                    tempVec = body[j] + game.worldRef;

                    if (j == 0)
                    {
                        heldMinA = Vector2.Dot(tempVec, axis);
                        heldMaxA = Vector2.Dot(tempVec, axis);
                    }

                    // Despite the names, heldMinA ends up holding the larger projection and
                    // heldMaxA the smaller; the B pair below works the same way.
                    heldMinA = Math.Max(Vector2.Dot(tempVec, axis), heldMinA);
                    heldMaxA = Math.Min(Vector2.Dot(tempVec, axis), heldMaxA);
                }

                for (int j = 0; j < 3; j += 2)
                {
                    if (j == 0)
                        tempVec = Position;
                    else if (j == 2)
                        tempVec = Position + new Vector2(64, 64);

                    tempVec += game.worldRef;

                    if (j == 0)
                    {
                        heldMinB = Vector2.Dot(tempVec, axis);
                        heldMaxB = Vector2.Dot(tempVec, axis);
                    }

                    heldMinB = Math.Max(Vector2.Dot(tempVec, axis), heldMinB);
                    heldMaxB = Math.Min(Vector2.Dot(tempVec, axis), heldMaxB);
                }

                #region Fuzzing
                // The body's low end lies below the blocker's, so the gap is the blocker's low end
                // minus the body's high end. On axis (0,1), a body spanning y 10..40 against a
                // blocker spanning 30..94 gives 30 - 40 = -10, a 10-unit penetration.
                if (heldMaxA < heldMaxB)
                {
                    if (i == 0)
                    {
                        currentMag = heldMaxB - heldMinA;
                        collisionAxis = axis;
                    }

                    // A positive gap on either axis means the shapes are apart; a gap of exactly
                    // zero counts as touching and the check continues.
                    if (heldMaxB - heldMinA > 0.0f)
                    {
                        tempCollisionInfo.Axis = Vector2.Zero;
                        tempCollisionInfo.Overlap = 0.0f;
                        return tempCollisionInfo;
                    }

                    // On the second axis the less negative value, which is the shallower
                    // penetration, wins. On the first axis the values are equal, so nothing
                    // changes.
                    if (heldMaxB - heldMinA > currentMag)
                    {
                        currentMag = heldMaxB - heldMinA;
                        collisionAxis = axis;
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        currentMag = heldMaxA - heldMinB;
                        // Negated so the reported axis points the other way when the body lies on
                        // the far side of the blocker.
                        collisionAxis = -axis;
                    }

                    if (heldMaxA - heldMinB > 0.0f)
                    {
                        tempCollisionInfo.Axis = Vector2.Zero;
                        tempCollisionInfo.Overlap = 0.0f;
                        return tempCollisionInfo;
                    }

                    if (heldMaxA - heldMinB > currentMag)
                    {
                        currentMag = heldMaxA - heldMinB;
                        collisionAxis = -axis;
                    }
                }
                #endregion
            }

            tempCollisionInfo.Axis = collisionAxis;
            tempCollisionInfo.Overlap = currentMag;
            // Friction is only set on this path, so a separated result returns whatever friction
            // the shared field last held.
            tempCollisionInfo.Friction = .925f;

            return tempCollisionInfo;
        }
        public void Draw()
        {
            // Drawn with the same worldRef offset that the collision math applies.
            game.SpriteBatch.Draw(game.Content.Load<Texture2D>("Tools/blocker"), Position + game.worldRef, Color.White);
        }
    }
}
