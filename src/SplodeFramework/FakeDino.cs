/*
 * Draws and moves a walking dinosaur across the screen. Each Update adds xSpeed to its X position
 * and advances the walk animation. It stops once inside [640, 641), and when X reaches 1300 it
 * stops and switches the game state to BetweenLevels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
  public class FakeDino : GameObject
  {
    Animation anim;
    public Vector2 Position;
    public float xSpeed;

    public FakeDino(DinoSplode game)
      : base(game)
    {
      xSpeed = 2.55f;
      anim = new Animation(game.Content.Load<Texture2D>("Animations/walkStrip1"), true, 15, 60);
      Position = new Vector2(340, 360);
    }

    public override void Draw()
    {
      if (this.xSpeed != 0)
      {
        // Draw opens and closes its own SpriteBatch batch, so it has to be called while no other
        // batch on that SpriteBatch is open.
        game.SpriteBatch.Begin();
        game.SpriteBatch.Draw(anim.Texture, new Rectangle((int)this.Position.X - anim.FrameWidth / 2,
         (int)this.Position.Y - anim.FrameHeight / 2, 128, 83), new Rectangle(anim.CurrentFrame * 128, 0, 128, 83), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0);
        game.SpriteBatch.End();
      }
    }

    public override void Update()
    {
      if (this.xSpeed != 0)
      {
        this.Position.X += this.xSpeed;
        
        // Starting at 340 with a speed of 2.55, step 118 reaches 640.9 and stops here. An End
        // checkpoint restarts the walk from 641, past this window.
        if (this.Position.X >= 640 && this.Position.X < 641)
        {
          this.xSpeed = 0;
        }

        if (this.Position.X >= 1300)
        {
          this.xSpeed = 0;
          game.newGameState = GameState.BetweenLevels;
        }

        anim.NextFrame();
      }
    }
  }
}
