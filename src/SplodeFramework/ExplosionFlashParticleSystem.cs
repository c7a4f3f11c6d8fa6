/*
 * Sets up a still flash. Speed and acceleration are zero, and each effect gives 4 to 6 large
 * particles with a positive scale speed and slight spin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class ExplosionFlashParticleSystem : ParticleSystem
    {
        public ExplosionFlashParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 0;
            maxInitialSpeed = 0;

            minAcceleration = 0f;
            maxAcceleration = 0f;

            minLifetime = 0.3f;
            maxLifetime = 0.6f;

            minScale = 4.0f;
            maxScale = 6.0f;

            minNumParticles = 4;
            maxNumParticles = 6;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            minScaleSpeed = 4f;
            maxScaleSpeed = 6f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Minus velocity over lifetime cancels the starting velocity over exactly one
            // lifetime. For example, a velocity of (10, 0) with a lifetime of 0.5 gives (-20, 0).
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
