namespace SplodeFramework
{
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Graphics;
  using System;

  /// <summary>
  /// Smoke that rises from its source and drifts sideways as it ages.
  /// </summary>
  public class SmokePlumeParticleSystem : ParticleSystem
  {
    private Vector2 direction;

    /// <summary>
    /// Constructor sets the direction for the smoke plume
    /// </summary>
    public SmokePlumeParticleSystem(DinoSplode game,
                                    int howManyEffects,
                                    string textureFilename,
                                    byte numOfImageFilesToChooseFrom,
                                    Color color)
      : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
    {
      // cos(90°) is about 0 and -sin(90°) is -1, so the direction points straight up the screen,
      // because screen Y grows downward.
      this.direction = new Vector2(
        (float)Math.Cos(MathHelper.ToRadians(90)), // east
        -(float)Math.Sin(MathHelper.ToRadians(90))); // north
    }

    /// <summary>
    /// Set particle initial constant values
    /// </summary>
    protected override void InitializeConstants()
    {
      this.minInitialSpeed = 40;
      this.maxInitialSpeed = 120;

      // make the particles decelerate, with rough acceleration in the range -20 to -5 m/s/s
      // a negative acceleration will cause the acceleration to not increase above a certain value,
      // so we'll actually have the particles decelerate over time
      this.minAcceleration = -5;
      this.maxAcceleration = -20;

      this.minLifetime = 2.0f;
      this.maxLifetime = 3.2f;

      this.minScale = 0.16f;
      this.maxScale = 0.35f;

      this.minNumParticles = 2;
      this.maxNumParticles = 4;

      this.minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
      this.maxRotationSpeed = MathHelper.PiOver4 / 2.0f;

      this.minScaleSpeed = 0.0015f;
      this.maxScaleSpeed = 0.003f;
    }

    /// <summary>
    /// Plume things always go the same direction (well, occaisionally they may
    /// spread out a little)
    /// </summary>
    protected override Vector2 PickRandomDirection()
    {
      // Every particle starts in this same fixed direction. Any spread comes from the acceleration
      // added in InitializeParticle.
      return direction;
    }

    /// <summary>
    /// Override the particle initialization to increase acceleration/decelartion a bit
    /// </summary>
    protected override void InitializeParticle(Particle p, Vector2 where)
    {
      base.InitializeParticle(p, where);
      // An extra 20 to 30 of sideways acceleration makes each puff bend toward positive X as it
      // rises.
      p.acceleration.X += DinoSplode.RandomBetween(20, 30);
    }
  }
}
