/*
 * Supplies a ParticleSystem subclass whose only change is the set of min/max tuning ranges
 * assigned in InitializeConstants; the constructor passes every argument straight to the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
   public class AcidCFlameParticleSystem : ParticleSystem
    {
      public AcidCFlameParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
          : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) { }

      protected override void InitializeConstants()
      {
          minInitialSpeed = 0;
          maxInitialSpeed = 10;

          minAcceleration = 0.0f;
          maxAcceleration = 10.0f;

          minLifetime = 1.0f;
          maxLifetime = 2.2f;

          minScale = 0.2f;
          maxScale = 0.8f;

          minNumParticles = 6;
          maxNumParticles = 10;

          minRotationSpeed = -MathHelper.PiOver4 * 3.0f;
          maxRotationSpeed = MathHelper.PiOver4 * 3.0f;

          // Both bounds are negative, so any scale speed between them is below zero.
          minScaleSpeed = -0.01f;
          maxScaleSpeed = -0.005f;
      }
    }
}
