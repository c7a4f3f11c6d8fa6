/*
 * Runs a modal menu over a pre-rendered backdrop and asks the game to blur its screenshot when the
 * menu is built. GetInput moves a wrapping selection with the stick, D-pad or arrow keys, and
 * activates the selected button on A, Enter or Start. Draw paints the backdrop, the pulsing
 * buttons and a fading transition overlay. New presses are found by comparing the current pad and
 * keyboard state with the game's prevPad and prevKey.
 */
using System.Linq;

namespace SplodeFramework {
    public class MessageBox {
        private System.Collections.Generic.List<Button> buttonList;
        private Microsoft.Xna.Framework.Graphics.RenderTarget2D background;
        private int selection;
        private Microsoft.Xna.Framework.Rectangle box;
        public DinoSplode game;
        /// <summary>
        /// Frames left before a held stick repeats a move; each move sets it to 15, and each
        /// GetInput call counts it down.
        /// </summary>
        private int scrollTimer;
        private float scale;
        private int time = 0;

        /// <summary>
        /// While this is zero or above, Draw lays the transition texture over the menu and counts
        /// it down, so setting it to 25 fades the overlay from full to clear over 26 Draw calls.
        /// </summary>
        public int transitionTimer;

        public System.Collections.Generic.List<Button> ButtonList {
            get {
                return this.buttonList;
            }
            set {
                this.buttonList = value;
            }
        }

        public Microsoft.Xna.Framework.Graphics.RenderTarget2D Background {
            get {
                return this.background;
            }
            set {
                this.background = value;
            }
        }

        public int Selection {
            get {
                return this.selection;
            }
            set {
                this.selection = value;
            }
        }

        public Microsoft.Xna.Framework.Rectangle Box {
            get {
                return this.box;
            }
            set {
                this.box = value;
            }
        }

        public MessageBox(System.Collections.Generic.List<Button> buttons, Microsoft.Xna.Framework.Graphics.RenderTarget2D _background, Microsoft.Xna.Framework.Rectangle box, DinoSplode game) {
            this.ButtonList = buttons;
            this.background = _background;
            this.Box = box;
            this.game = game;
            this.Selection = 0;
            this.game.BlurScreenShot();
        }

        public void GetInput() {
            Microsoft.Xna.Framework.Input.GamePadButtons curButtons = Microsoft.Xna.Framework.Input.GamePad.GetState(game.controllerIndex).Buttons, prevButtons = this.game.prevPad.Buttons;
            Microsoft.Xna.Framework.Vector2 leftStick = new Microsoft.Xna.Framework.Vector2(Microsoft.Xna.Framework.Input.GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X, Microsoft.Xna.Framework.Input.GamePad.GetState(game.controllerIndex).ThumbSticks.Left.Y);
            Microsoft.Xna.Framework.Vector2 prevLeftStick = new Microsoft.Xna.Framework.Vector2(this.game.prevPad.ThumbSticks.Left.X, this.game.prevPad.ThumbSticks.Left.Y);
            // Down fires on a fresh stick push past -0.3 from at or above -0.25, on a held push
            // once scrollTimer has run out, or on a new D-pad Down or Down key press; the gap
            // between the two thresholds stops a stick hovering near -0.3 from firing twice.
            if ((((leftStick.Y < -0.3f && prevLeftStick.Y >= -0.25f)) || (leftStick.Y < -0.3f && this.scrollTimer == 0) || (Microsoft.Xna.Framework.Input.GamePad.GetState(game.controllerIndex).DPad.Down == Microsoft.Xna.Framework.Input.ButtonState.Pressed && this.game.prevPad.DPad.Down == Microsoft.Xna.Framework.Input.ButtonState.Released) || (Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Down) && this.game.prevKey.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Down)))) {
                this.selection++;
                this.scrollTimer = 15;
            }
            else if ((((leftStick.Y > 0.3f && prevLeftStick.Y <= 0.25f)) || (leftStick.Y > 0.3f && this.scrollTimer == 0) || (Microsoft.Xna.Framework.Input.GamePad.GetState(game.controllerIndex).DPad.Up == Microsoft.Xna.Framework.Input.ButtonState.Pressed && this.game.prevPad.DPad.Up == Microsoft.Xna.Framework.Input.ButtonState.Released) || (Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Up) && this.game.prevKey.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Up)))) {
                this.selection--;
                this.scrollTimer = 15;
            }
            // Wraps both ways: with three buttons, Down from index 2 gives 3, which resets to 0,
            // and Up from 0 gives -1, which becomes 2.
            if (this.selection > this.ButtonList.Count() - 1) {
                this.selection = 0;
            }
            if (this.selection < 0) {
                this.selection = this.ButtonList.Count() - 1;
            }

            if (((curButtons.A == Microsoft.Xna.Framework.Input.ButtonState.Pressed && prevButtons.A == Microsoft.Xna.Framework.Input.ButtonState.Released) || (Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Enter) && this.game.prevKey.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Enter)) || (curButtons.Start == Microsoft.Xna.Framework.Input.ButtonState.Pressed && prevButtons.Start == Microsoft.Xna.Framework.Input.ButtonState.Released))) {
                this.ButtonList[this.selection].Activate();
            }
            // Counting down after a move makes a held stick move again every 15 calls: it is set
            // to 15, cut to 14 in the same call, reaches zero fourteen calls later, and the next
            // call moves.
            if (scrollTimer > 0)
                scrollTimer--;
        }

        public void Draw() {
            time += 5;
            if (time == Microsoft.Xna.Framework.MathHelper.ToRadians(360))
                time = 0;
            // Scale swings between 0 and 0.05 with the sine of time: at time 100, sin(0.5) is
            // about 0.479, giving 1.479 times 0.025, about 0.037.
            this.scale = (float)System.Math.Sin(time * 0.005f) + 1;
            this.scale *= .025f;
            this.game.SpriteBatch.Draw(this.Background, new Microsoft.Xna.Framework.Vector2(640, 360), new Microsoft.Xna.Framework.Rectangle(0, 0, box.Width, box.Height), Microsoft.Xna.Framework.Color.White, 0, new Microsoft.Xna.Framework.Vector2(box.Width / 2, box.Height / 2), 1, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            foreach (Button btn in buttonList) {
                if (this.buttonList[this.selection] == btn)
                    btn.Draw(true, scale);
                else
                    btn.Draw(false, scale);
            }

            if (this.transitionTimer >= 0) { // Transition box
                // Opacity falls with the timer in integer steps: at 25 it is 255/255, at 12 it is
                // 3060/25 = 122, so about 0.48, and at 0 nothing shows.
                this.game.SpriteBatch.Draw(this.game.TransitionTexture, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White * ((byte)(255 * transitionTimer / 25) / 255f));
                transitionTimer--;
            }
        }
    }
}
