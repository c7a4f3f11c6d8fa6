/*
 * Configures a splat particle system of a few slow, long-lived particles. Base initialization runs
 * first and the acceleration of every particle is then set to zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class SplatParticleSystem : ParticleSystem
    {
        Vector2 direction;

        public SplatParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) 
        {
            direction = new Vector2(0);
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 50;
            maxInitialSpeed = 150;

            minAcceleration = 1.0f;
            maxAcceleration = 20.0f;

            minLifetime = 1.5f;
            maxLifetime = 2.0f;

            minScale = 0.2f;
            maxScale = 0.5f;

            // Only 2 to 4 particles per effect, the fewest of these particle systems.
            minNumParticles = 2;
            maxNumParticles = 4;

            minRotationSpeed = -MathHelper.PiOver4 * 0.5f;
            maxRotationSpeed = MathHelper.PiOver4 * 0.5f;

            minScaleSpeed = -0.004f;
            maxScaleSpeed = -0.001f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Zeroing after the base call leaves no acceleration from this field, unlike blood,
            // which gets a fixed downward pull of 750.
            p.acceleration = new Vector2(0, 0);
        }
    }
}
