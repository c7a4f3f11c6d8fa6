/*
 * Owns one instance of each particle-system type the game uses, built once in the constructor and
 * then reached through public fields by code that starts effects. Update advances all 33 systems
 * once per call. Draw renders each system exactly once in two SpriteBatch passes. The first pass
 * draws smoke, dust, blood and splat with alpha blending. The second pass then draws flames,
 * flashes, sparks, glows, trails, ice smoke and lightning additively on top. A new system must be
 * added to the constructor, to Update and to one Draw pass, or this manager will not update or
 * draw it.
 */
namespace SplodeFramework
{
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Graphics;

  /// <summary>
  /// This class handles the particle systems for all enemy and player
  /// projectiles a, well as all of the special effects (particle systems)
  /// </summary>
  public class ParticleManager
  {
    /// <summary>
    /// Note the reference to the games main class
    /// </summary>
    private DinoSplode game;

    /// <summary>
    /// These are public so the changes to each particle affect
    /// their corresponding object in game, i.e.:
    ///                Fire Breath (example only)
    /// particleManager.firebreath --> fireBreathPS
    /// ----------------------------------------------------------
    /// These let me store these projects over and over w/o having
    /// to create new projectile systems each time.
    /// 
    /// Think of it as re-using a pool of magazines that can be
    /// filled with different word types to create different guns
    /// </summary>
    public ExplosionEmberParticleSystem    explosionEmber;
    public ExplosionFlameParticleSystem    explosionFlame;
    public ExplosionFlashParticleSystem    explosionFlash;
    public ExplosionShockParticleSystem    explosionShock;
    public ExplosionSmokeParticleSystem    explosionSmoke;
    public ExplosionSparkParticleSystem    explosionSpark;
    public ExplosionTrailParticleSystem    explosionTrail;
    public FireballDripsParticleSystem     fireballDrips;
    public FireballCFlameParticleSystem    fireballCFlame;
    public FireballEFlameParticleSystem    fireballEFlame;
    public FireballFlashParticleSystem     fireballFlash;
    public FireballGlowParticleSystem      fireballGlow;
    public FireballSmokeParticleSystem     fireballSmoke;
    public FireballSparkParticleSystem     fireballSpark;
    public FireballTrailParticleSystem     fireballTrail;
    public FieryCavemanParticleSystem      fieryCaveman;
    public FieryCavemanGlowParticleSystem  fieryCavemanGlow;
    public FireParticleSystem              fire;
    public SmokePlumeParticleSystem        smokePlume;
    public SparksParticleSystem            sparks;
    public WalkDustParticleSystem          walkDust;
    public BloodParticleSystem             blood;
    public SplatParticleSystem             splat;

    // assets for this project
    public IceSmokeParticleSystem iceSmoke;
    public AcidDripsParticleSystem acidDrips;
    public AcidCFlameParticleSystem acidCFlame;
    public AcidEFlameParticleSystem acidEFlame;
    public AcidFlashParticleSystem acidFlash;
    public AcidGlowParticleSystem acidGlow;
    public AcidSmokeParticleSystem acidSmoke;
    public AcidSparkParticleSystem acidSpark;
    public AcidTrailParticleSystem acidStream;
    public LightningParticleSystem lightningParticles;

    /// <summary>
    /// Here is where I "stack the magazines (i.e. particle systems)"
    /// </summary>
    public ParticleManager(DinoSplode game)
    {
      // Kept only for its SpriteBatch, which Draw begins and ends twice.
      this.game = game;

      // Arguments follow the order of SmokePlumeParticleSystem's constructor: game,
      // howManyEffects, texture asset name, numOfImageFilesToChooseFrom and a tint colour. Each
      // system is created here once and reused for every effect it shows.
      explosionEmber      = new ExplosionEmberParticleSystem(game, 1, "explosionember", 1, Color.White);
      explosionFlame      = new ExplosionFlameParticleSystem(game, 2, "explosionflame", 1, Color.White);
      explosionFlash      = new ExplosionFlashParticleSystem(game, 1, "explosionflash", 1, Color.White);
      explosionShock      = new ExplosionShockParticleSystem(game, 1, "explosionshock", 1, Color.White);
      explosionSmoke      = new ExplosionSmokeParticleSystem(game, 1, "explosionsmoke", 1, Color.White);
      // Orange tint on the spark texture. The other explosion systems use White, which leaves the
      // texture colours unchanged.
      explosionSpark      = new ExplosionSparkParticleSystem(game, 1, "explosionspark", 1, Color.Orange);
      explosionTrail      = new ExplosionTrailParticleSystem(game, 1, "explosiontrail", 1, Color.White);
      // Several systems share one texture name, such as explosionflame here, and differ only in
      // their type and in the numbers passed.
      fireballDrips       = new FireballDripsParticleSystem(game, 3, "explosionflame", 3, Color.White);
      fireballCFlame      = new FireballCFlameParticleSystem(game, 3, "explosionflame", 1, Color.White);
      fireballEFlame      = new FireballEFlameParticleSystem(game, 1, "explosionflame", 1, Color.White);
      fireballFlash       = new FireballFlashParticleSystem(game, 2, "explosionflash", 1, Color.White);

      // Color(75, 85, 128, 64) is a blue-leaning tint with alpha 64 of 255, so this glow is dimmer
      // than the systems tinted White.
      fireballGlow        = new FireballGlowParticleSystem(game, 1, "fire", 1, new Color(75, 85, 128, 64));
      fireballSmoke       = new FireballSmokeParticleSystem(game, 4, "explosionsmoke", 1, Color.White);
      fireballSpark       = new FireballSparkParticleSystem(game, 1, "explosionspark", 1, Color.White);
      // howManyEffects varies from 1 to 20 across the systems created here.
      fireballTrail       = new FireballTrailParticleSystem(game, 16, "fire", 1, Color.White);
      fieryCaveman        = new FieryCavemanParticleSystem(game, 16, "explosionflame", 1, Color.White);
      fieryCavemanGlow    = new FieryCavemanGlowParticleSystem(game, 20, "fire", 2, Color.White);
      fire                = new FireParticleSystem(game, 8, "explosionflame", 1, Color.White);
      smokePlume          = new SmokePlumeParticleSystem(game, 3, "explosionsmoke", 1, Color.White);
      sparks              = new SparksParticleSystem(game, 2, "spark", 1, Color.White);
      walkDust            = new WalkDustParticleSystem(game, 3, "dust", 1, Color.White);
      blood               = new BloodParticleSystem(game, 3, "blood", 1, Color.White);
      splat               = new SplatParticleSystem(game, 3, "splat", 1, Color.White);

      // The systems from here down load textures such as iceSmoke, acid, acidglow, acidsmoke and
      // electricity, each of which must exist as a content asset.
      iceSmoke              = new IceSmokeParticleSystem(game, 3, "iceSmoke", 1, Color.White);
      acidDrips           = new AcidDripsParticleSystem(game, 3, "acid", 1, Color.White);
      acidCFlame          = new AcidCFlameParticleSystem(game, 3, "acid", 1, Color.White);
      acidEFlame          = new AcidEFlameParticleSystem(game, 1, "acid", 1, Color.White);
      acidFlash           = new AcidFlashParticleSystem(game, 2, "acid", 1, Color.White);
      acidGlow            = new AcidGlowParticleSystem(game, 1, "acidglow", 1, Color.White);
      // acidSmoke and fireballDrips pass 3 as numOfImageFilesToChooseFrom and fieryCavemanGlow
      // passes 2; all other systems pass 1.
      acidSmoke           = new AcidSmokeParticleSystem(game, 8, "acidsmoke", 3, Color.White);
      // Color(0, 255, 0) tints the shared explosionspark texture pure green.
      acidSpark           = new AcidSparkParticleSystem(game, 1, "explosionspark", 1, new Color(0,255,0));
      acidStream          = new AcidTrailParticleSystem(game, 3, "acid", 1, Color.White);
      lightningParticles = new LightningParticleSystem(game, 20, "electricity", 1, Color.White);
    }

    /// <summary>
    /// Update all systems here
    /// </summary>
    public void Update()
    {
      // One call advances every system by one step, so calling it twice in a frame advances them
      // twice.
      explosionEmber.Update();
      explosionFlame.Update();
      explosionFlash.Update();
      explosionShock.Update();
      explosionSmoke.Update();
      explosionSpark.Update();
      explosionTrail.Update();
      fireballDrips.Update();
      fireballCFlame.Update();
      fireballEFlame.Update();
      fireballFlash.Update();
      fireballGlow.Update();
      fireballSmoke.Update();
      fireballSpark.Update();
      fireballTrail.Update();
      fieryCaveman.Update();
      fieryCavemanGlow.Update();
      fire.Update();
      smokePlume.Update();
      sparks.Update();
      walkDust.Update();
      blood.Update();
      splat.Update();

      iceSmoke.Update();
      acidDrips.Update();
      acidCFlame.Update();
      acidEFlame.Update();
      acidFlash.Update();
      acidGlow.Update();
      acidSmoke.Update();
      acidSpark.Update();
      acidStream.Update();
      lightningParticles.Update();
    }

    /// <summary>
    /// Draw all systems here
    /// </summary>
    public void Draw()
    {
      /// Particle Systems set to BlendState.AlphaBlend --------------------
      game.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

      // Deferred mode draws in submission order, so within this pass later systems cover earlier
      // ones; for example, splat is painted over blood and blood over dust.
      explosionSmoke.Draw();
      fireballSmoke.Draw();

      // acidSmoke is drawn alpha-blended here, while iceSmoke goes in the additive pass below.
      acidSmoke.Draw();
      smokePlume.Draw();
      walkDust.Draw();
      blood.Draw();
      splat.Draw();


      // Ending this batch before the additive Begin flushes the alpha-blended particles first, so
      // the second pass is composited on top of them.
      game.SpriteBatch.End();


      /// Particle Systems set to BlendState.Additive -----------------------
      game.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);


      // Additive blending adds colour to what is already on screen. Overlapping flames, flashes
      // and sparks therefore brighten each other, and draw order within this pass does not change
      // the blended colours.
      explosionEmber.Draw();

      explosionFlash.Draw();

      explosionFlame.Draw();
      explosionShock.Draw();
      explosionSpark.Draw();
      
      explosionTrail.Draw();
      
      fireballDrips.Draw();
      fireballCFlame.Draw();
      fireballEFlame.Draw();
      fireballFlash.Draw();

      fireballGlow.Draw();
      fireballSpark.Draw();
      fireballTrail.Draw();
      fieryCaveman.Draw();
      fieryCavemanGlow.Draw();

      fire.Draw();
      sparks.Draw();

      // Because iceSmoke is in the additive pass, it lightens the scene instead of covering it the
      // way the alpha-blended smoke systems do.
      iceSmoke.Draw();
      acidDrips.Draw();
      acidCFlame.Draw();
      acidEFlame.Draw();
      acidFlash.Draw();
      acidGlow.Draw();
      acidSpark.Draw();
      acidStream.Draw();
      lightningParticles.Draw();


      // Closes the additive batch, so Draw leaves no batch open and callers can Begin their own
      // afterwards.
      game.SpriteBatch.End();

      // End of Particle Systems set to BlendState.Additive --------------
    }
  }
}
