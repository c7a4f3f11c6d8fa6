/*
 * Configures a trail of one particle per effect. The particle moves straight up at 100 to 250 with
 * no acceleration, lives only 0.1 to 0.3 and shrinks quickly. The direction is fixed in the
 * constructor and returned in place of a random one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class AcidTrailParticleSystem : ParticleSystem
    {
        private Vector2 direction;

        public AcidTrailParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
            // (cos 90°, -sin 90°) is about (0, -1), which points up on screen because Y grows
            // downward.
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90.0f)), -(float)Math.Sin(MathHelper.ToRadians(90.0f)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 100;
            maxInitialSpeed = 250;

            minAcceleration = 0; 
            maxAcceleration = 0;

            minLifetime = 0.1f;
            maxLifetime = 0.3f;

            minScale = .2f;
            maxScale = .5f;

            // Both bounds are 1, so the particle count range has a single value.
            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = -MathHelper.PiOver4 / 2.0f; //.39 radians
            maxRotationSpeed = MathHelper.PiOver4 / 2.0f;

            minScaleSpeed = -.8f;
            maxScaleSpeed = -.4f;
        }
        //Constant directions
        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }
    }
}
