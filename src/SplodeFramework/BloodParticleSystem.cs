/*
 * Sets up a blood spray particle system of fast, short-lived, small particles; after the base
 * initializes each particle, its acceleration is replaced with the same fixed downward pull.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class BloodParticleSystem : ParticleSystem
    {
        Vector2 direction;

        public BloodParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) 
        {
            // Cos and sin of 90 degrees give roughly (0, -1), a unit vector pointing up on a
            // screen where Y grows downward.
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90)), -(float)Math.Sin(MathHelper.ToRadians(90)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 250;
            maxInitialSpeed = 350;

            minAcceleration = 10.0f;
            maxAcceleration = 50.0f;

            minLifetime = 0.4f;
            maxLifetime = 0.7f;

            minScale = 0.1f;
            maxScale = 0.3f;

            minNumParticles = 8;
            maxNumParticles = 12;

            minRotationSpeed = -MathHelper.PiOver4 * 0.5f;
            maxRotationSpeed = MathHelper.PiOver4 * 0.5f;

            minScaleSpeed = -0.006f;
            maxScaleSpeed = -0.003f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // The base call comes first so the fixed acceleration set next is the value the
            // particle keeps.
            base.InitializeParticle(p, where);

            // give the particle a const. downwards accel.
            p.acceleration = new Vector2(0, 750);
        }
    }
}
