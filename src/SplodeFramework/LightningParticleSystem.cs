/*
 * Particle system for short, fast sparks that sets the spawn ranges for speed, lifetime, size and
 * spin, and gives every particle the same downward pull by overriding its acceleration after the
 * base setup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class LightningParticleSystem : ParticleSystem
    {
        public LightningParticleSystem(DinoSplode game, Int32 howManyEffects,
            String textureFilename, Byte numOfImageFilesToChooseFrom, Color color) : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
            Random rand = new Random();
            // Each component is drawn from -0.5 up to 0.5, so the vector points in a random
            // direction with a random length below about 0.71.
            direction = new Vector2((Single)rand.NextDouble() - .5f, (Single)rand.NextDouble() - .5f);
        }
        
        Vector2 direction;

        protected override void InitializeConstants()
        {
            minInitialSpeed = 250;
            maxInitialSpeed = 350;
            minAcceleration = 10.0f;
            maxAcceleration = 50.0f;
            minLifetime = 0.1f;
            maxLifetime = 0.3f;
            minScale = 0.05f;
            maxScale = 0.1f;
            minNumParticles = 2;
            maxNumParticles = 4;
            minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
            maxRotationSpeed = MathHelper.PiOver4 / 2.0f;
            // Both bounds are negative, so any scale speed sampled from this range shrinks
            // particles rather than growing them.
            minScaleSpeed = -.006f;
            maxScaleSpeed = -.003f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // This replaces the acceleration set by the base initializer with a fixed 750 on +Y,
            // which is downward in screen coordinates.
            p.acceleration = new Vector2(0, 750);
        }
    }
}
