/*
 * Configures a particle effect of spinning, growing puffs for explosion shocks.
 * InitializeConstants fixes the ranges that the base ParticleSystem draws from, and
 * InitializeParticle adjusts each particle after the base has set it up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class ExplosionShockParticleSystem : ParticleSystem
    {
        #region Prerequisites
        public ExplosionShockParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) { }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 0;
            maxInitialSpeed = 0;
            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = .7f;
            maxLifetime = 1f;
            minScale = 1f;
            maxScale = 3f;
            // Each effect spawns exactly two particles, each growing by 3 to 9 scale units and
            // turning up to a quarter turn either way.
            minNumParticles = 2;
            maxNumParticles = 2;
            minRotationSpeed = -1 * MathHelper.PiOver4;
            maxRotationSpeed = 1 * MathHelper.PiOver4;
            minScaleSpeed = 3f;
            maxScaleSpeed = 9f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // The acceleration should bring the particle's velocity to zero exactly
            // when the particle reaches the end of its lifetime.
            p.acceleration = -p.velocity / p.lifetime;
        }
        #endregion
    }
}
