/*
 * Sets the ranges from which each explosion's embers take their speed, life, size, spin and
 * shrink. After the base setup, each ember is then given a fixed downward pull. So 20 to 30 embers
 * leave at 300 to 600 and arc down as they shrink.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// Glowing embers thrown out of an explosion in every direction, which arc down and shrink away.
    /// </summary>
    public class ExplosionEmberParticleSystem : ParticleSystem
    {
        public ExplosionEmberParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 300;
            maxInitialSpeed = 600;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.8f;
            maxLifetime = 1.6f;
            minScale = 0.2f;
            maxScale = 0.5f;
            minNumParticles = 20;
            maxNumParticles = 30;
            minRotationSpeed = -MathHelper.Pi;
            maxRotationSpeed = MathHelper.Pi;
            // Both scale speeds are negative, so every ember only shrinks while it lives, by 0.1
            // to 0.3 of scale per unit of lifetime.
            minScaleSpeed = -0.3f;
            maxScaleSpeed = -0.1f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // The acceleration is set after the base call, so it replaces whatever acceleration
            // the base setup gave. Y grows down the screen, as Gib's below-screen test shows, so
            // 750 pulls downward.
            base.InitializeParticle(p, where);
            // Embers fall, like the sparks.
            p.acceleration = new Vector2(0f, 750f);
        }
    }
}
