/*
 * Emits one slow, small particle per effect. Each particle heads straight up, has a lifetime of
 * 0.2 to 0.4 and a negative scale speed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class FieryCavemanGlowParticleSystem : ParticleSystem
    {
        Vector2 direction;

        public FieryCavemanGlowParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
            // cos 90° and -sin 90° give roughly (0, -1), which is up the screen because Y grows
            // downward. The vector is computed once and returned for every particle.
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90)), -(float)Math.Sin(MathHelper.ToRadians(90)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 20;
            maxInitialSpeed = 40;

            minAcceleration = 0f;
            maxAcceleration = 0f;

            minLifetime = 0.2f;
            maxLifetime = 0.4f;

            minScale = 0.4f;
            maxScale = 1.2f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = -MathHelper.PiOver4 / 2;
            maxRotationSpeed = MathHelper.PiOver4 / 2;


            // These scale speeds are negative, the opposite sign from the flash system.
            minScaleSpeed = -1.8f;
            maxScaleSpeed = -0.9f;
        }

        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }
    }
}
