/*
 * Launches a burst of fast particles outward from a point in random directions, each braking as it
 * ages. InitializeConstants fills the ranges inherited from ParticleSystem. InitializeParticle
 * draws each particle's values from those ranges, hands them to Particle.Initialize, and then
 * replaces the acceleration so it opposes the launch velocity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SplodeFramework
{
    public class ExplosionTrailParticleSystem : ParticleSystem
    {
        Vector2 direction;
        public ExplosionTrailParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }
        protected override void InitializeConstants()
        {
            // Each value is drawn uniformly between its min and max; equal bounds, as for
            // acceleration and rotation speed, give a fixed zero.
            minInitialSpeed = 1000;
            maxInitialSpeed = 1400;

            minAcceleration = 0.0f;
            maxAcceleration = 0.00f;

            minLifetime = 1.2f;
            maxLifetime = 1.8f;

            minScale = 1.0f;
            maxScale = 2.0f;

            minNumParticles = 6;
            maxNumParticles = 10;

            minRotationSpeed = -0.00f;
            maxRotationSpeed = 0.00f;

            // additional initialization for exploding particles

            minScaleSpeed = -1.0f;
            // Both bounds are negative, so every particle's scale only shrinks.
            maxScaleSpeed = -0.6f;
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            float angle = DinoSplode.RandomBetween(0, MathHelper.TwoPi);
            // The same angle is also passed as the initial rotation, which stays fixed because
            // rotation speed is zero.
            direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
            float velocity = DinoSplode.RandomBetween(minInitialSpeed, maxInitialSpeed);
            float acceleration = DinoSplode.RandomBetween(minAcceleration, maxAcceleration);
            float lifetime = DinoSplode.RandomBetween(minLifetime, maxLifetime);
            float scale = DinoSplode.RandomBetween(minScale, maxScale);
            float scaleVelocity = DinoSplode.RandomBetween(minScaleSpeed, maxScaleSpeed);
            float rotationSpeed = DinoSplode.RandomBetween(minRotationSpeed, maxRotationSpeed);

            // then initialize it with the random values we generated
            p.Initialize(
                where,
                velocity * direction,
                acceleration * direction,
                lifetime,
                scale,
                scaleVelocity,
                angle,
                rotationSpeed);
            // Replaces the zero acceleration with the reversed velocity divided by lifetime: speed
            // 1200 and lifetime 1.5 give 800 back along the launch direction, the rate that takes
            // the speed to zero over one lifetime.
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
