/*
 * Gives explosion smoke its ranges: 10 to 20 large puffs that leave slowly, live 2 to 3.5, turn
 * gently and grow. After the base setup, each puff also gets an extra upward pull of 20 to 40.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// Smoke left by an explosion: large puffs that spread out, slow down and grow.
    /// </summary>
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        public ExplosionSmokeParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 20;
            maxInitialSpeed = 160;
            minAcceleration = -10;
            maxAcceleration = -30;
            minLifetime = 2.0f;
            maxLifetime = 3.5f;
            minScale = 0.8f;
            maxScale = 1.6f;
            minNumParticles = 10;
            maxNumParticles = 20;
            // PiOver4 / 2 is an eighth of Pi, so puffs turn at most Pi/8 either way, where embers
            // turn up to Pi.
            minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
            maxRotationSpeed = MathHelper.PiOver4 / 2.0f;
            // Both scale speeds are positive, so every puff grows, by 0.1 to 0.3 of scale per unit
            // of lifetime.
            minScaleSpeed = 0.1f;
            maxScaleSpeed = 0.3f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // Subtracting from acceleration.Y adds to what the base setup gave rather than
            // replacing it. Because Y grows downward, the smaller Y lifts each puff.
            base.InitializeParticle(p, where);
            // The smoke rises as it spreads.
            p.acceleration.Y -= DinoSplode.RandomBetween(20, 40);
        }
    }
}
