/*
 * Sets the ranges for the drips of a fireball hit and aims them upward. Each of 6 to 10 small
 * drips leaves at 150 to 350 close to straight up, falls under a strong downward pull, and shrinks
 * without spinning. AcidDripsParticleSystem inherits all of this unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// Drips of burning fuel that splash up from a fireball's hit and fall.
    /// </summary>
    public class FireballDripsParticleSystem : ParticleSystem
    {
        public FireballDripsParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 150;
            maxInitialSpeed = 350;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.6f;
            maxLifetime = 1.0f;
            minScale = 0.1f;
            maxScale = 0.25f;
            minNumParticles = 6;
            maxNumParticles = 10;
            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;
            minScaleSpeed = -0.2f;
            maxScaleSpeed = -0.1f;
        }

        /// <summary>
        /// Drips splash upwards, within 60 degrees of straight up.
        /// </summary>
        protected override Vector2 PickRandomDirection()
        {
            // Angles run from 60 to 120 degrees. Cos gives the X part and -sin the Y part, negated
            // because Y grows down the screen. So 90 gives (0, -1), and 60 gives (0.5, -0.866); X
            // never passes ±0.5.
            float angle = MathHelper.ToRadians(DinoSplode.RandomBetween(60f, 120f));
            return new Vector2((float)Math.Cos(angle), -(float)Math.Sin(angle));
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // The acceleration replaces the base setup's, so the 900 downward pull brings each
            // drip back down after its upward splash.
            p.acceleration = new Vector2(0f, 900f);
        }
    }
}
