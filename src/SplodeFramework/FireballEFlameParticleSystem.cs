/*
 * Fireball flame system with fast particles, speed 100 to 200, that shrink quickly and brake to a
 * stop over their 0.4 to 0.8 lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class FireballEFlameParticleSystem : ParticleSystem
    {
        public FireballEFlameParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color) : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) { }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 100;
            maxInitialSpeed = 200;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.4f;
            maxLifetime = 0.8f;

            minScale = 0.2f;
            maxScale = 0.6f;

            minNumParticles = 6;
            maxNumParticles = 10;

            minRotationSpeed = -MathHelper.PiOver4 * 3;
            maxRotationSpeed = MathHelper.PiOver4 * 3;

            minScaleSpeed = -0.06f;
            maxScaleSpeed = -0.04f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // This call must come first, because the line below reads the velocity and lifetime it
            // assigns and overwrites its acceleration. Particle.Update changes velocity linearly,
            // so velocity reaches zero exactly at the end of the lifetime; e.g. speed 150 over 0.5
            // gives an acceleration of magnitude 300.
            base.InitializeParticle(p, where);
            // the acceleration will make the flame lose velocity over time.
            // The faster the flame, the faster it slows down
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
