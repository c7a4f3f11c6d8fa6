using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
  /// <summary>
  /// Destroyable box object.
  /// </summary>
  public enum BreakableType { Simple, Robot, Caveman };

  /// <summary>
  /// A box of fixed health. Every type gets collision corners; only the Simple type gets a
  /// texture, and the other types are not drawn.
  /// </summary>
  public class Breakable : GameObject
  {
    public BreakableType type;
    public Vector2 Position;

    private Texture2D texture;
    private int Health;
    public Vector2[] Collision;
    public bool broken;

    /// <summary>
    /// Create a new breakable.
    /// </summary>
    /// <param name="type">The type of box.</param>
    /// <param name="position">Location.</param>
    /// <param name="game">Containing game.</param>
    public Breakable(BreakableType type, Vector2 position, DinoSplode game)
      :base(game)
    {
      this.Position = position;
      this.type = type;
      Health = 10;
      // The corners go clockwise from the top left of a 64×64 square.
      Collision = new Vector2[4];
      Collision[0] = this.Position;
      Collision[1] = this.Position + new Vector2(64, 0);
      Collision[2] = this.Position + new Vector2(64);
      Collision[3] = this.Position + new Vector2(0, 64);

      switch (type)
      {
        case BreakableType.Simple:
          this.texture = game.Content.Load<Texture2D>("breakableSimple");
          break;

        default:
          break;
      }
    }

    public override void Draw()
    {
      //If out of bounds, return!
      if (this.IsVisible() == false || this.texture == null)
        return;

      game.SpriteBatch.Draw(this.texture, this.Position + game.worldRef, Color.White);
    }

    public override void Update()
    {
    }

    public bool IsVisible()
    {
      //If out of bounds, return!
      if (Collision[1].X + game.worldRef.X <= 0 || Collision[0].X + game.worldRef.X >= DinoSplode.SCREEN_WIDTH)
        return false;

      return true;
    }

    /// <summary>
    /// Breaking only removes the box from the game's list; there is no effect and no change to
    /// Health.
    /// </summary>
    public void Break()
    {
      game.breakableList.Remove(this);
    }
  }
}
