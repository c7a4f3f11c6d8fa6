/*
 * Sets up a particle effect whose particles drift outward and slow to a stop. It fills in the
 * value ranges read by the ParticleSystem base. Each new particle then gets an acceleration
 * derived from its own velocity and lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace SplodeFramework
{
    public class FireballGlowParticleSystem : ParticleSystem
    {
        public FireballGlowParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color) :
            base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 15;
            maxInitialSpeed = 30;

            minAcceleration = 0.0f;
            maxAcceleration = 10.0f;

            minLifetime = 1.0f;
            maxLifetime = 2.2f;

            minScale = 1.0f;
            maxScale = 2.0f;

            minNumParticles = 3;
            maxNumParticles = 4;

            minRotationSpeed = -MathHelper.PiOver4 * 3;
            maxRotationSpeed = MathHelper.PiOver4 * 3;

            // Both bounds are negative, so any scale speed picked from this range is negative.
            minScaleSpeed = -.01f;
            maxScaleSpeed = -.005f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Replaces the acceleration the base picked with one that cancels the velocity over
            // the lifetime. For example, velocity (20, 0) with lifetime 2 gives acceleration (-10,
            // 0), so under constant acceleration the particle comes to rest as it expires.
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
