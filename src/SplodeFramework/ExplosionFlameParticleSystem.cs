/*
 * Configures a large flame burst particle system by overriding InitializeConstants; everything
 * else comes from the base ParticleSystem.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
   public class ExplosionFlameParticleSystem : ParticleSystem
    {
      public ExplosionFlameParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
          : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) { }

      protected override void InitializeConstants()
      {
          minInitialSpeed = 40;
          maxInitialSpeed = 180;

          minAcceleration = -30.0f;
          maxAcceleration = -60.0f;

          minLifetime = 1.0f;
          maxLifetime = 2.2f;

          // Scales of 2 to 5.5 are far larger than in the other particle systems here, which stay
          // at or below 0.8.
          minScale = 2.0f;
          maxScale = 5.5f;

          minNumParticles = 8;
          maxNumParticles = 12;

          minRotationSpeed = -MathHelper.PiOver4 * 3.0f;
          maxRotationSpeed = MathHelper.PiOver4 * 3.0f;

          minScaleSpeed = -0.004f;
          maxScaleSpeed = -0.002f;
      }
    }
}
