/*
 * A checkpoint is a post with a cloth flag. The constructor loads the post art and builds the
 * flag. Update skips checkpoints that are off screen or of the Tunnel type, animates the flag only
 * after activation, and calls Activate when the walking FakeDino has stopped and the player
 * touches the flag. Activate applies its effect for the checkpoint type, marks the checkpoint, and
 * plays a sound, and it does this at most once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
  /// <summary>
  /// Saving permitted position.
  /// </summary>
  public class Checkpoint : GameObject
  {
    /// <summary>
    /// Checkpoint function.
    /// </summary>
    public CheckpointType Type;

    public Vector2 Position;
    /// <summary>
    /// Set only by Activate. Once true, further Activate calls return at once and Update starts
    /// animating the flag.
    /// </summary>
    public bool Activated;
    /// <summary>
    /// Content path for the flag art, passed to the Cloth when the flag is built. Activate
    /// reassigns it afterwards.
    /// </summary>
    private string Texture;
    private Texture2D supportTexture;

    private Cloth flag;

    /// <summary>
    /// Create a new checkpoint.
    /// </summary>
    /// <param name="type">The type of checkpoint.</param>
    /// <param name="position">Location.</param>
    /// <param name="game">Containing game.</param>
    public Checkpoint(CheckpointType type, Vector2 position, DinoSplode game)
      : base(game)
    {
      this.Type = type;
      this.Position = position;

      //TEXTURES!
      this.supportTexture = game.Content.Load<Texture2D>("CustomArt/checkpointSupport");
      // All three named types start with the same flag art. Tunnel and any other type leave
      // Texture null.
      switch (this.Type)
      {
        case CheckpointType.Start:
          Texture = "Tools/checkpoint";
          break;

        case CheckpointType.Midpoint:
          Texture = "Tools/checkpoint";
          break;

        case CheckpointType.End:
          Texture = "Tools/checkpoint";
          break;

        default:
          break;
      }

      // The flag is given a point 48 pixels above the checkpoint position, along with the current
      // Texture path.
      flag = new Cloth(new Vector2(6, 10), 16, position + new Vector2(0, -48), 0.5f, false, 3, this.Texture, game);
    }

    /// <summary>
    /// Skips drawing when the checkpoint's screen X is left of -128 or right of the screen width.
    /// Tunnel checkpoints draw neither post nor flag.
    /// </summary>
    public override void Draw()
    {
      //If out of bounds, return!
      if (this.Position.X + game.worldRef.X < -128 || 
        this.Position.X + game.worldRef.X > DinoSplode.SCREEN_WIDTH)
        return;
      
      //If a tunnel...
      if (this.Type == CheckpointType.Tunnel)
        return;

      //Otherwise draw post.
      game.SpriteBatch.Draw(this.supportTexture, this.Position + game.worldRef + new Vector2(-60, -58), Color.White);

      //Draw flag.
      flag.Draw();
    }

    /// <summary>
    /// Uses the same screen bounds as Draw, so a checkpoint that is off screen can neither animate
    /// nor be activated.
    /// </summary>
    public override void Update()
    {
      //If out of bounds, return!
      if (this.Position.X + game.worldRef.X > DinoSplode.SCREEN_WIDTH || 
        this.Position.X + game.worldRef.X < -128)
        return;

      //If a tunnel...
      if (this.Type == CheckpointType.Tunnel)
        return;

      if (this.Activated)
      {
        flag.Update();
      }

      // Activation needs the FakeDino to be standing still (xSpeed of 0) as well as the player's
      // collision to meet the flag.
      if (game.fakeDino.xSpeed == 0 && flag.CheckPlayerCollision(game.thePlayer.Collision))
        this.Activate();
    }

    /// <summary>
    /// Activate this checkpoint and perform whatever special functions it describes.
    /// </summary>
    public void Activate()
    {
      // Returning early keeps the effect and the pickup sound from repeating on every frame the
      // player touches the flag.
      if (this.Activated)
        return;

      switch(this.Type)
      {
        case CheckpointType.Start:
          Texture = "Tools/checkpoint";
          game.lastCheckpoint = this;
          break;

        case CheckpointType.Midpoint:
          Texture = "Tools/checkpoint_complete";
          game.lastCheckpoint = this;
          break;

        // Setting X to 641 puts the FakeDino just past FakeDino.Update's stop window of [640,
        // 641), so it keeps walking until X reaches 1300. At that point the game state moves to
        // BetweenLevels.
        case CheckpointType.End:
          Texture = "Tools/endpoint_complete";
          game.fakeDino.xSpeed = 2.5f;
          game.fakeDino.Position.X = 640 + 1;
          break;

        default:
          break;
      }

      this.Activated = true;
      game.soundBank.PlayCue("pickup2");
    }
  }
}
