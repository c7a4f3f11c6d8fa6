using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// A small spark burst where a fireball hits, brought to rest by the end of each spark's life.
    /// </summary>
    public class FireballSparkParticleSystem : ParticleSystem
    {
        public FireballSparkParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 400;
            maxInitialSpeed = 700;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.4f;
            maxLifetime = 0.8f;
            minScale = 0.3f;
            maxScale = 0.6f;
            minNumParticles = 20;
            maxNumParticles = 30;
            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;
            minScaleSpeed = -0.6f;
            maxScaleSpeed = -0.3f;
        }

        /// <summary>
        /// Each spark is drawn pointing the way it flies and slows to a stop as it dies.
        /// </summary>
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            p.rotation = (float)Math.Atan2(p.velocity.Y, p.velocity.X);
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
