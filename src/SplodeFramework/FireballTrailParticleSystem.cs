/*
 * Emits a fast, short-lived trail of one small particle per effect. Every particle is launched
 * along the same fixed direction with a negative scale speed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class FireballTrailParticleSystem : ParticleSystem
    {
        Vector2 direction;

        public FireballTrailParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
            // This is the same upward vector as the glow system, (cos 90°, -sin 90°) ≈ (0, -1).
            // Speeds of 100 to 250 make this trail much faster.
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90)), -(float)Math.Sin(MathHelper.ToRadians(90)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 100;
            maxInitialSpeed = 250;

            minAcceleration = 0f;
            maxAcceleration = 0f;

            minLifetime = 0.1f;
            maxLifetime = 0.3f;

            minScale = 0.2f;
            maxScale = 0.5f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = -MathHelper.PiOver4 / 2;
            maxRotationSpeed = MathHelper.PiOver4 / 2;


            minScaleSpeed = -0.8f;
            maxScaleSpeed = -0.4f;
        }

        /// <summary>
        /// Replaces the base's random choice, so every trail particle takes the stored direction.
        /// </summary>
        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }
    }
}
