/*
 * Configures a short flame burst of six to ten particles that spin either way, shrink slightly and
 * slow down until they stop just as they expire. The ranges are min/max pairs read when particles
 * are initialized.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
	public class AcidEFlameParticleSystem : ParticleSystem
	{
        public AcidEFlameParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 100;
            maxInitialSpeed = 200;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = .4f;
            maxLifetime = .8f;

            minScale = .2f;
            maxScale = .6f;

            minNumParticles = 6;
            maxNumParticles = 10;

            minRotationSpeed = -3 * MathHelper.PiOver2 / 2.0f;
            maxRotationSpeed = 3 * MathHelper.PiOver2 / 2.0f;

            minScaleSpeed = -.06f;
            maxScaleSpeed = -.04f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Runs after the base call, which supplies velocity and lifetime. The result is a
            // constant deceleration that cancels the velocity exactly at the end of the lifetime:
            // velocity 150 with lifetime 0.5 gives -300, and 150 - 300 × 0.5 = 0.
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
