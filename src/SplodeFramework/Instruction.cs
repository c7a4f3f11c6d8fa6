/*
 * Draws an on-screen prompt that pairs a text message with a controller-button glyph, and animates
 * that glyph. The constructor fixes the prompt at (640, 480) and loads its backing texture. Update
 * changes the glyph's rotation or vertical offset according to the InstructionType. Draw reads
 * those values to render the backing, the centred message and the glyph inside its own SpriteBatch
 * Begin/End pair. Update and Draw share buttonOffset and buttonRotation, and Draw also writes
 * buttonOffset for the two stick buttons.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SplodeFramework
{
  /// <summary>
  /// Each value selects one glyph from game.controllerFont in Draw, whose switch has a case for all
  /// sixteen values.
  /// </summary>
  public enum ButtonUsed
  {
    A = 0,
    B = 1,
    X = 2,
    Y = 3,
    LB = 4,
    RB = 5,
    DpadUp = 6,
    DpadDown = 7,
    DpadLeft = 8,
    DpadRight = 9,
    LT = 10,
    RT = 11,
    LStick = 12,
    RStick = 13,
    Start = 14,
    Select = 15,
  }
  /// <summary>
  /// Picks the animation Update applies: Hold keeps the glyph still, Move rocks it by rotation, and
  /// Press moves it down repeatedly.
  /// </summary>
  public enum InstructionType
  {
    Hold = 0,
    Move = 1,
    Press = 2,
  }
  public class Instruction : GameObject
  {
    Vector2 position;
    /// <summary>
    /// Added to the glyph's draw position. Press animates its Y and Hold zeroes it, while Draw sets
    /// it to (0, 32) for LStick and RStick.
    /// </summary>
    Vector2 buttonOffset;
    float buttonRotation;
    String message;
    Texture2D backing;

    public ButtonUsed buttonType;
    InstructionType instructionType;

    /// <summary>
    /// True while the rotation is increasing. It starts false, so a Move glyph first turns in the
    /// negative direction.
    /// </summary>
    bool rotateDir;
    float rotationRate = 0.025f;
    /// <summary>
    /// Rotation limits in radians. The direction flips only after a limit has been passed, so the
    /// angle overshoots by one step and swings roughly between -0.775 and 0.775.
    /// </summary>
    float upperRotLimit = 0.75f;
    float lowerRotLimit = -0.75f;
    /// <summary>
    /// Press offset cap in pixels. With a speed of 1 the offset runs 1, 2, ... 11 and then resets,
    /// giving an 11-update cycle.
    /// </summary>
    float buttonOffsetLimit = 10;
    float buttonMovementSpeed = 1;

    public Instruction(String message, ButtonUsed button, InstructionType instruction, DinoSplode game)
      : base(game)
    {
      position = new Vector2(640, 480);
      this.message = message;
      buttonType = button;
      instructionType = instruction;
      buttonOffset = Vector2.Zero;
      buttonRotation = 0;
      // Loaded through the content pipeline, so an asset named instructionBack must exist in the
      // content project.
      backing = game.Content.Load<Texture2D>("instructionBack");
    }

    public override void Draw()
    {
      // Opens and closes its own batch, so Draw must be called while no other Begin is active on
      // game.SpriteBatch.
      game.SpriteBatch.Begin();
      //Backing for text and button
      game.SpriteBatch.Draw(backing,
        position + new Vector2(0, 56),
        null,
        Color.White,
        0,
        new Vector2(256,128),
        1.25f,
        SpriteEffects.None,
        0
        );

      //description of what the instruction is
      game.SpriteBatch.DrawString(game.menuFont,
        message,
        position + new Vector2(0, 16),
        Color.White,
        0,
        game.menuFont.MeasureString(message) / 2,
        1f,
        SpriteEffects.None,
        0
        );

      String strButton = " ";
      Vector2 buttonOrigin = new Vector2();
      //choosing buttons to display
      switch (buttonType)
      {
        case ButtonUsed.A:
          strButton = "'";
          // Setting the origin to half the measured glyph size makes buttonRotation turn the glyph
          // about its centre.
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.B:
          strButton = ")";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.DpadDown:
          strButton = "!";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.DpadLeft:
          strButton = "!";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.DpadRight:
          strButton = "!";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.DpadUp:
          strButton = "!";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.LB:
          strButton = "-";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.LStick:
          strButton = " ";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          // Replaces whatever Update stored in buttonOffset on every draw, so stick glyphs sit 32
          // pixels lower.
          buttonOffset = new Vector2(0, 32);
          break;
        case ButtonUsed.LT:
          strButton = ",";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          // Lowering the origin's Y draws the glyph lower: 32 source units at scale 0.5 move it 16
          // pixels down, and the rotation pivot ends up above the glyph's centre.
          buttonOrigin.Y -= 32;
          break;
        case ButtonUsed.RB:
          strButton = "*";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.RStick:
          strButton = "\"";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          buttonOffset = new Vector2(0, 32);
          break;
        case ButtonUsed.RT:
          strButton = "+";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          buttonOrigin.Y -= 32;
          break;
        case ButtonUsed.Select:
          strButton = "#";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.Start:
          strButton = "%";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.X:
          strButton = "&";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
        case ButtonUsed.Y:
          strButton = "(";
          buttonOrigin = game.controllerFont.MeasureString(strButton) / 2;
          break;
      }
      //actually drawing the buttons
      game.SpriteBatch.DrawString(game.controllerFont,
        strButton,
        position + new Vector2(0, 56)+buttonOffset,
        Color.White,
        buttonRotation,
        buttonOrigin,
        0.5f,
        SpriteEffects.None,
        1f
        );

      game.SpriteBatch.End();
    }
    public override void Update()
    {
      switch (instructionType)
      {
        case InstructionType.Hold:
          // Reset on every update so that a Hold glyph stays at the backing's anchor point.
          buttonOffset = Vector2.Zero;
          break;
        case InstructionType.Move:
          // The direction is checked before stepping. At -0.775 the flag turns true, and the step
          // below brings the angle back to -0.75.
          if (buttonRotation > upperRotLimit)
          {
            rotateDir = false;
          }
          else if (buttonRotation < lowerRotLimit)
          {
            rotateDir = true;
          }

          if (rotateDir)
          {
            buttonRotation += rotationRate;
          }
          else
          {
            buttonRotation -= rotationRate;
          }
          break;
        case InstructionType.Press:
          // Trace: at Y = 11 this test passes, Y resets to 0, and the increment below makes it 1,
          // so the cycle restarts at 1.
          if (buttonOffset.Y > buttonOffsetLimit)
          {
            buttonOffset = Vector2.Zero;
          }
          buttonOffset.Y += buttonMovementSpeed;
          break;
      }
    }
  }
}
