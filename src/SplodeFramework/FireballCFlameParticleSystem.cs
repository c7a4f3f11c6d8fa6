/*
 * Fireball flame system with slow, long-lived particles: 6 to 10 per burst, speed up to 10,
 * lifetime 1 to 2.2, spinning up to 3π/4 radians per unit time either way.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class FireballCFlameParticleSystem : ParticleSystem
    {
        public FireballCFlameParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color) : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) { }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 0;
            maxInitialSpeed = 10;

            minAcceleration = 0;
            maxAcceleration = 10;

            minLifetime = 1f;
            maxLifetime = 2.2f;

            minScale = 0.2f;
            maxScale = 0.8f;

            minNumParticles = 6;
            maxNumParticles = 10;

            minRotationSpeed = -MathHelper.PiOver4 * 3;
            maxRotationSpeed = MathHelper.PiOver4 * 3;

            // A slow shrink: a particle starting at scale 0.2 and losing 0.01 per unit time still
            // has 0.178 after 2.2.
            minScaleSpeed = -0.01f;
            maxScaleSpeed = -0.005f;
        }
    }
}
