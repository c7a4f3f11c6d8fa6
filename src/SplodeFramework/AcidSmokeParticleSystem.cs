/*
 * Configures acid smoke that rises slowly. Every particle starts along one fixed upward direction,
 * lives 2 to 2.8 and grows slowly because its scale speeds are positive. After the base setup an
 * extra positive X acceleration bends the rising column sideways.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
	public class AcidSmokeParticleSystem : ParticleSystem
	{
        private Vector2 direction;

        public AcidSmokeParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
            // An angle of 90° gives (cos 90°, -sin 90°), which is about (0, -1): straight up,
            // since Y grows downward. It is computed once here and returned for every particle.
            direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(90.0f)), -(float)Math.Sin(MathHelper.ToRadians(90.0f)));
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 10;
            maxInitialSpeed = 120;

            minAcceleration = -5;
            maxAcceleration = -20;

            minLifetime = 2.0f;
            maxLifetime = 2.8f;

            minScale = .2f;
            maxScale = .3f;

            minNumParticles = 5;
            maxNumParticles = 8;

            minRotationSpeed = -MathHelper.PiOver4 / 2.0f; //.39 radians
            maxRotationSpeed = MathHelper.PiOver4 / 2.0f;

            minScaleSpeed = .0015f;
            maxScaleSpeed = .009f;
        }
        //Constant directions
        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Added after the base call so the base setup does not overwrite it. An extra 20 to 30
            // of X acceleration pushes each particle rightward; 25, for example, bends it steadily
            // right as it rises.
            p.acceleration.X += DinoSplode.RandomBetween(20, 30);
        }
    }
}
