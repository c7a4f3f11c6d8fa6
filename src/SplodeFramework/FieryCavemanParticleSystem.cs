/*
 * Configures a particle effect that emits one particle per burst, each launched straight up on
 * screen at 70 to 160 units of speed, living half a second to one second, with negative scale
 * speeds; the base ParticleSystem consumes these ranges and the fixed direction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace SplodeFramework
{
    public class FieryCavemanParticleSystem : ParticleSystem
    {
        Vector2 direction;
        public FieryCavemanParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        { 
            // Cos of 90 degrees is about zero and the negated sine is -1, so this points up the
            // screen, where Y grows downward.
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90)), -(float)Math.Sin(MathHelper.ToRadians(90)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 70;
            maxInitialSpeed = 160;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.5f;
            maxLifetime = 1f;

            minScale = 0.2f;
            maxScale = 0.5f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = -MathHelper.PiOver4/2;
            maxRotationSpeed = MathHelper.PiOver4/2;

            minScaleSpeed = -0.3f;
            maxScaleSpeed = -0.1f;
        }

        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }
    }
}
