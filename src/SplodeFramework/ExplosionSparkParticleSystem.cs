/*
 * Configures a burst of 80 to 100 fast sparks that fly out in random directions, shrink, and slow
 * to a stop by the end of their lives. It replaces the base particle setup entirely and draws
 * every value itself from the ranges set in InitializeConstants.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class ExplosionSparkParticleSystem : ParticleSystem
    {
        /// <summary>
        /// Scratch value that is rewritten for each particle and carries nothing between calls.
        /// </summary>
        private Vector2 direction;

        public ExplosionSparkParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 1000;
            maxInitialSpeed = 1400;

            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            minLifetime = 1.2f;
            maxLifetime = 1.8f;

            minScale = 0.6f;
            maxScale = 1.2f;

            minNumParticles = 80;
            maxNumParticles = 100;

            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;

            minScaleSpeed = -1.0f;
            maxScaleSpeed = -0.6f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // Figure out direction. It is indicated by the angle the particle starts
            float angle = DinoSplode.RandomBetween(0, MathHelper.TwoPi);

            // Unit vector for the angle. The same angle is later passed as the starting rotation,
            // and with zero rotation speed each spark's rotation stays equal to its direction
            // angle.
            direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

            // Initial Speed
            float speed = DinoSplode.RandomBetween(minInitialSpeed, maxInitialSpeed);

            float acceleration = DinoSplode.RandomBetween(minAcceleration, maxAcceleration);
            // Lifetime
            float lifetime = DinoSplode.RandomBetween(minLifetime, maxLifetime);

            // Scale
            float scale = DinoSplode.RandomBetween(minScale, maxScale);
            float scaleSpeed = DinoSplode.RandomBetween(minScaleSpeed, maxScaleSpeed);
            float rotationSpeed = DinoSplode.RandomBetween(minRotationSpeed, maxRotationSpeed);
            // Velocity and acceleration are the drawn scalars times the unit direction. Angle π/2
            // with speed 1200 gives velocity (0, 1200).
            p.Initialize(where, speed * direction, acceleration * direction, lifetime, scale, scaleSpeed, angle, rotationSpeed);
            // Replaces the acceleration passed above with one that stops the spark at the end of
            // its lifetime. Velocity (0, 1200) with lifetime 1.5 gives (0, -800).
            p.acceleration = -p.velocity / p.lifetime;
        }

    }
}
