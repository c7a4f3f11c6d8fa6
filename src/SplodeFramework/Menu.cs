/*
 * Runs a vertical button menu over a blurred snapshot of the game screen. The constructor renders
 * the current game.buffer through two blur passes into game.screenshotTarget and stores it as
 * game.TransitionTexture. GetInput then moves a wrapping selection on edge-detected input and
 * activates the chosen button. Draw paints the background, the buttons with a pulsing scale and a
 * fading overlay of that texture. GetInput compares against game.prevPad and game.prevKey, so the
 * game must refresh them between calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SplodeFramework
{
    public class Menu
    {
        #region fields
        /// <summary>
        /// Buttons to be drawn
        /// </summary>
        private List<Button> buttonList;

        /// <summary>
        /// The background that will be observed
        /// </summary>
        private RenderTarget2D background;
        /// <summary>
        /// Index into buttonList. GetInput wraps it to stay within 0 to Count - 1.
        /// </summary>
        int selection;
        
        /// <summary>
        /// Counts down once per GetInput call. Holding the stick repeats a move every 15 calls.
        /// </summary>
        private int scrollTimer;
        private float scale;
        private int time;
        DinoSplode game;
        /// <summary>
        /// Public so that callers can start a fade. At 25 the overlay starts fully opaque.
        /// </summary>
        public int transitionTimer = 0;
        #endregion

        #region properties
        public List<Button> ButtonList
        {
            get { return buttonList; }
            set { buttonList = value; }
        }

        public RenderTarget2D Background
        {
            get { return background; }
            set { background = value; }
        }

        public int Selection
        {
            get { return selection; }
            set { selection = value; }
        }
        #endregion

        #region ctor
        /// <summary>
        /// The list is stored as passed, so later changes made through the caller's reference are
        /// seen here.
        /// </summary>
        public Menu(ref List<Button> buttons, RenderTarget2D _background, DinoSplode game)
        {
            ButtonList = buttons;
            //first always selected
            background = _background;
            this.game = game;
            Selection = 0;
            transitionTimer = 0;
            // First copies the back buffer contents into screenshotTarget, because the blur passes
            // need it as a texture.
            game.GraphicsDevice.SetRenderTarget(game.screenshotTarget);
            game.SpriteBatch.Begin();
            game.SpriteBatch.Draw(game.buffer, new Vector2(0, 0), Color.White);
            game.SpriteBatch.End();
            game.GraphicsDevice.SetRenderTarget(game.blurTarget);
            // Horizontal pass: sampling steps one texel in X, reading screenshotTarget and writing
            // blurTarget.
            game.SetBlurEffectParameters(1.0f / DinoSplode.SCREEN_WIDTH, 0);            
            game.SpriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque, null, null, null, game.blurEffect);
            game.SpriteBatch.Draw(game.screenshotTarget,
                        new Rectangle(0, 0, DinoSplode.SCREEN_WIDTH, DinoSplode.SCREEN_HEIGHT), Color.White);
            game.SpriteBatch.End();
            game.GraphicsDevice.SetRenderTarget(game.screenshotTarget);
            // Vertical pass: one texel in Y, reading blurTarget back into screenshotTarget, so
            // both directions end up blurred.
            game.SetBlurEffectParameters(0, 1.0f / DinoSplode.SCREEN_HEIGHT);
            game.SpriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque, null, null, null, game.blurEffect);
            game.SpriteBatch.Draw(game.blurTarget,
                        new Rectangle(0, 0, DinoSplode.SCREEN_WIDTH, DinoSplode.SCREEN_HEIGHT), Color.White);
            game.SpriteBatch.End();
            // Resets to the back buffer before the texture is read, because a render target
            // cannot be used as a texture while it is bound.
            game.GraphicsDevice.SetRenderTarget((RenderTarget2D)null);
            game.TransitionTexture = game.screenshotTarget;
        }
        #endregion


        
        public void GetInput()
        {
            // gamepad button answers the question "What just happened" and "Did something just happen"
            

            GamePadButtons gButtons = GamePad.GetState(game.controllerIndex).Buttons;
            GamePadButtons pButtons = game.prevPad.Buttons;

            Vector2 curStick = new Vector2(GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X, GamePad.GetState(game.controllerIndex).ThumbSticks.Left.Y);
            Vector2 prevStick = new Vector2(game.prevPad.ThumbSticks.Left.X, game.prevPad.ThumbSticks.Left.Y);
            #region Scrolling
            // this must be expounded upon because xbox controller thumbsticks are 2D "sticks"
            if ((curStick.Y < (-.3f) && prevStick.Y >= (-.25f)) ||
                (curStick.Y < (-.3f) && scrollTimer == 0) ||
                (GamePad.GetState(game.controllerIndex).DPad.Down == ButtonState.Pressed &&
                game.prevPad.DPad.Down == ButtonState.Released) ||
                (Keyboard.GetState().IsKeyDown(Keys.Down) && game.prevKey.IsKeyUp(Keys.Down)))
            {
                selection++;
                scrollTimer = 15;
                game.soundBank.PlayCue("select01");
            }
            else if ((curStick.Y > (.3f) && prevStick.Y <= (.25f)) ||
                (curStick.Y > (.3f) && scrollTimer == 0) ||
                (GamePad.GetState(game.controllerIndex).DPad.Up == ButtonState.Pressed &&
                game.prevPad.DPad.Up == ButtonState.Released) ||
                (Keyboard.GetState().IsKeyDown(Keys.Up) && game.prevKey.IsKeyUp(Keys.Up)))
            {
                selection--;
                scrollTimer = 15;
                game.soundBank.PlayCue("select01");
            }

            // Wraps at both ends: moving down from the last button goes to the first, and moving
            // up from the first goes to the last.
            if (selection > buttonList.Count() - 1)
            {
                selection = 0;
            }

            if (selection < 0)
            {
                selection = buttonList.Count() - 1;
            }
            #endregion

            #region Selecting
            // The button activates only on a fresh press of A, Start or Enter, not while it is
            // held.
            if (gButtons.A == ButtonState.Pressed && pButtons.A == ButtonState.Released ||
                gButtons.Start == ButtonState.Pressed && pButtons.Start == ButtonState.Released ||
                (Keyboard.GetState().IsKeyDown(Keys.Enter) && game.prevKey.IsKeyUp(Keys.Enter)))
            {
                buttonList[selection].Activate(); 
            }

            #endregion

            // The timer is decremented after the check, so a timer set to 15 reaches 0 on the 14th
            // later call and the move repeats on the 15th.
            if (scrollTimer > 0)
            {
                scrollTimer -= 1;
            }
        }
        /// <summary>
        /// Issues SpriteBatch draws without Begin or End, so the caller must already have begun
        /// game.SpriteBatch.
        /// </summary>
        public void Draw()
        {
            time += 5;

            if (time == MathHelper.ToRadians(360))
            {
                time = 0;
            }
            // time grows by 5 per call, so sin(time * 0.005) runs one cycle about every 251 calls.
            // The scale swings between 0 and 0.05.
            scale = (float)Math.Sin(time * .005) + 1;
            scale *= .025f;

            game.SpriteBatch.Draw(Background, new Vector2(0, 0), Color.White);
            foreach (Button button in buttonList)
            {
                // The selected button is found by reference against buttonList[selection], and it
                // alone is drawn highlighted.
                if (buttonList[selection] == button)
                {
                    button.Draw(true, scale);
                }
                else
                {
                    button.Draw(false, scale);
                }
            }
            if (transitionTimer >= 0)
            {
                // Alpha is transitionTimer * 255 / 25 as a byte, over 255. For example, 25 gives
                // 1, 10 gives 102 / 255 (about 0.4) and 0 gives 0. The overlay fades out as the
                // timer counts down, and drawing stops once the timer passes below 0.
                game.SpriteBatch.Draw(game.TransitionTexture, new Vector2(0, 0), Color.White * ((byte)(transitionTimer * 255 / 25) / 255f));
                transitionTimer--;
            }
        }
        
    }
}
