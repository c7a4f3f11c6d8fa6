/*
 * Emits fire particles straight up: the minimum and maximum particle counts are both 1, speed is
 * 120 to 240, lifetime 0.1 to 0.4, and each particle spins gently and shrinks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class FireParticleSystem : ParticleSystem
    {
        private Vector2 direction;
        public FireParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color) : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) 
        {
            // cos 90° is about 0 and -sin 90° is -1, giving (0, -1), which points up because
            // screen Y grows downward.
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90)), -(float)Math.Sin(MathHelper.ToRadians(90)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 120;
            maxInitialSpeed = 240;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.1f;
            maxLifetime = 0.4f;

            minScale = 0.2f;
            maxScale = 0.5f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = -MathHelper.PiOver4 / 2;
            maxRotationSpeed = MathHelper.PiOver4 / 2;

            minScaleSpeed = -0.02f;
            // Both scale speeds are negative, so Particle.Update shrinks each particle by 0.01 to
            // 0.02 per unit of elapsed time.
            maxScaleSpeed = -0.01f;
        }
        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }
    }
}
