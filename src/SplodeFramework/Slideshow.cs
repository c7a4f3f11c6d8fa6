/*
 * Shows a sequence of captioned picture slides and steps through them on a fresh press of gamepad
 * A or Space. The constructor splits each passed entry into a texture name and a caption, then
 * loads the textures. Draw shows the current slide over game.background, and Update advances the
 * slide and calls game.ProgressCampaign once the last slide is passed.
 */
namespace SplodeFramework
{
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public class Slideshow : GameObject
  {
    List<string> slideText = new List<string>();
    Texture2D[] slides;
    int currentSlide = 0;
    String nextLevel;
    Texture2D background;
    public Slideshow(String[] slidenames, String nextLevel,DinoSplode game)
      : base(game)
    {
      // Splits each entry at its first '-'. For example, "cave-The cave was dark" gives the
      // caption "The cave was dark" (17 chars) and keeps 22 - 18 = 4 chars, "cave", as the name.
      // With no '-', textPos stays 0. The caller's array is overwritten with the names.
      for (int i = 0; i < slidenames.Count(); i++)
      {
        int textPos = 0;
        for (int j = 0; j < slidenames[i].Length; j++)
        {

          if (slidenames[i][j] == '-')
          {
            textPos = j;
	    break;
          }
        }
        slideText.Add(slidenames[i].Substring(textPos+1));
	slidenames[i] = slidenames[i].Substring(0, slidenames[i].Length - (slideText.Last().Length+1));
      }
      slides = new Texture2D[slidenames.Count()];
      for (int i = 0; i < slidenames.Count(); i++)
      {
        slides[i] = game.Content.Load<Texture2D>("Levels/"+slidenames[i]);
      }
      background = game.background;
      this.nextLevel = nextLevel;

    }
    public override void Draw()
    {
      // Draws into a SpriteBatch the caller has already opened. This guard stops indexing past the
      // end once currentSlide reaches the slide count.
      if (currentSlide < slides.Count())
      {
        game.SpriteBatch.Draw(background, Vector2.Zero, Color.White);
        game.SpriteBatch.Draw(slides[currentSlide],new Vector2(320,180),Color.White);
        if (slideText[currentSlide].Length >= 64)
        {
          // Captions of 64 or more characters wrap into 64-character lines spaced 32 pixels apart.
          // For example, 150 characters give 3 lines, and the last line holds 150 - 128 = 22
          // characters.
          for (int i = 0; i < Math.Ceiling((double)slideText[currentSlide].Length / 64); i++)
          {
            if (i * 64 + 64 > slideText[currentSlide].Length)
            {
              int length = slideText[currentSlide].Length - i * 64;
              game.SpriteBatch.DrawString(game.menuFont, slideText[currentSlide].Substring(i * 64, length), new Vector2(640, 600+(i*32)), Color.White, 0, game.menuFont.MeasureString(slideText[currentSlide].Substring(i * 64, length)) / 2, 1, SpriteEffects.None, 1);
            }
            else
            {
              game.SpriteBatch.DrawString(game.menuFont, slideText[currentSlide].Substring(i * 64, 64), new Vector2(640, 600+(i*32)), Color.White, 0, game.menuFont.MeasureString(slideText[currentSlide].Substring(i * 64, 64)) / 2, 1, SpriteEffects.None, 1);
            }
          }
        }
        else
        {
          game.SpriteBatch.DrawString(game.menuFont, slideText[currentSlide], new Vector2(640, 600), Color.White, 0, game.menuFont.MeasureString(slideText[currentSlide]) / 2, 1, SpriteEffects.None, 1);
        }
      }
    }
    public override void Update()
    {
      // Compares against the previous frame's state in game.prevPad and game.prevKey, so holding
      // the button down advances only one slide.
      if ((GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.A) && game.prevPad.IsButtonUp(Buttons.A)) ||
          (Keyboard.GetState().IsKeyDown(Keys.Space) && game.prevKey.IsKeyUp(Keys.Space))
         )
      {
        currentSlide++;
        game.subProgression++;
      }
      if (currentSlide >= slides.Count())
      {
        game.ProgressCampaign();
      }
    }
  }
}
