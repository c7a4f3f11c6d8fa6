/*
 * Tunes the base particle system for sparks: fixed ranges for speed, lifetime, scale, shrink rate
 * and count per effect. Each particle also gets a constant downward pull after the base setup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Bloom;

namespace SplodeFramework
{
    /// <summary>
    /// Specializes in tracing sparks that fall under gravity.
    /// </summary>
    public class SparksParticleSystem : ParticleSystem
    {
        public SparksParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
            // cos 90° is near 0 and -sin 90° is -1, so direction points up on screen, where Y
            // grows downward.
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
            // Both bounds are negative, so particles shrink over their lifetime.
            minScaleSpeed = -0.006f;
            maxScaleSpeed = -0.003f;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Replaces whatever acceleration the base setup assigned; a positive Y pulls the spark
            // down the screen.
            p.acceleration = new Vector2(0f, 750f);
        }

        private Vector2 direction;
    }
}
