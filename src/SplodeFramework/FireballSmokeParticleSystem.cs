/*
 * Fireball smoke system: 2 to 5 particles rise along a fixed upward direction, grow slowly, live 2
 * to 3.2, and are pushed sideways by an extra random X acceleration.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class FireballSmokeParticleSystem : ParticleSystem
    {
        private Vector2 direction;

        public FireballSmokeParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color) : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) 
        {
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90)), -(float)Math.Sin(MathHelper.ToRadians(90)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 20;
            maxInitialSpeed = 120;

            minAcceleration = -5;
            maxAcceleration = -20;

            minLifetime = 2.0f;
            maxLifetime = 3.2f;

            minScale = 0.16f;
            maxScale = 0.35f;

            minNumParticles = 2;
            maxNumParticles = 5;

            minRotationSpeed = -MathHelper.PiOver4 / 2;
            maxRotationSpeed = MathHelper.PiOver4 / 2;

            // Positive scale speeds make the smoke grow, unlike the flame systems.
            minScaleSpeed = 0.0015f;
            maxScaleSpeed = 0.003f;
        }
        // set the direction in which particles are emitted.
        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Adds 20 to 30 of positive-X acceleration on top of the base value; at 25 over a
            // 3-unit life this alone drifts a particle 0.5 × 25 × 9 ≈ 112 units right.
            p.acceleration.X += DinoSplode.RandomBetween(20, 30);
        }

    }
}
