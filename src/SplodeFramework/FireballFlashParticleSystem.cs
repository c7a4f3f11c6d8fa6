using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
  public class FireballFlashParticleSystem : ParticleSystem
  {
    /// <summary>
    /// Sets up a short flash effect. Particles have zero initial speed and acceleration, live 0.1
    /// to 0.2 seconds, come in groups of 3 to 5, scale from 0.6 to 1.0, and spin at up to a quarter
    /// pi either way.
    /// </summary>
    public FireballFlashParticleSystem(DinoSplode game, int howManyEffects, String textureFilename, byte numOfImageFilesToChooseFrom, Color color)
        : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
    {
    }

    protected override void InitializeConstants()
    {
      minInitialSpeed = 0;
      maxInitialSpeed = 0;

      minAcceleration = 0.0f;
      maxAcceleration = 0.0f;

      minLifetime = 0.1f;
      maxLifetime = 0.2f;

      minScale = 0.6f;
      maxScale = 1.0f;

      minNumParticles = 3;
      maxNumParticles = 5;

      minRotationSpeed = -MathHelper.PiOver4;
      maxRotationSpeed = MathHelper.PiOver4;

      minScaleSpeed = 0.5f;
      maxScaleSpeed = 1.0f;
    }

    protected override void InitializeParticle(Particle p, Vector2 where)
    {
      base.InitializeParticle(p, where);
      // Acceleration equal to the negative of velocity over lifetime cancels any starting velocity
      // by the end of the particle's life. For example, a velocity of (0, 30) with a lifetime of
      // 0.1 gives an acceleration of (0, -300).
      p.acceleration = -p.velocity / p.lifetime;
    }
  }
}
