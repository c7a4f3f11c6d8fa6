/*
 * A text menu entry that draws a label over a dark drop shadow and, when activated, runs one
 * action chosen by the constructor that built it: switching game state, loading a level to play or
 * edit, or toggling pause. Certain exact label texts replace that action with a vibration toggle
 * or a sound-level step. After a normal action, Activate copies the current back buffer into the
 * game's screenshot render target and hands it over as TransitionTexture. The button never changes
 * state itself; it only writes fields on the shared DinoSplode instance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    public class Button
    {
        private SpriteFont font;
        private Color stringColor;
        /// <summary>
        /// Set only by the constructors and read by Activate's switch to pick the action.
        /// </summary>
        private ButtonType type;
        private GameState ChangeTo;
        private DinoSplode game;
        private Vector2 position;
        private string text;
        /// <summary>
        /// Level name passed to StartLevel when playing, or stored as currentEdit when editing.
        /// </summary>
        private string LevelTo;
        private bool loadForEdit;
        private StorageDevice device;
        /// <summary>
        /// Passed to StartLevel; stays false unless the editing constructor sets it.
        /// </summary>
        private bool custom;
        private bool centered;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public SpriteFont Font
        {
            get { return font; }
            set { font = value; }
        }
        public Color StringColor
        {
            get { return stringColor; }
            set { stringColor = value; }
        }

        /// <summary>
        /// State-change button; LevelTo stays null and custom stays false.
        /// </summary>
        public Button(string text, Vector2 position, SpriteFont font, Color stringcolor, GameState changeTo, bool centered, DinoSplode game)
        {
            this.text = text;
            this.position = position;
            this.font = font;
            this.stringColor = stringcolor;
            this.ChangeTo = changeTo;
            this.type = ButtonType.GameState;
            this.game = game;
            this.loadForEdit = false;
            this.centered = centered;
        }

        /// <summary>
        /// Play-a-level button; loadForEdit and custom are false, so Activate loads levelTo for
        /// gameplay through StartLevel(levelTo, false).
        /// </summary>
        public Button(string text, Vector2 position, SpriteFont font, Color stringcolor, String levelTo, bool centered, DinoSplode game)
        {
            this.text = text;
            this.position = position;
            this.font = font;
            this.stringColor = stringcolor;
            this.LevelTo = levelTo;
            this.type = ButtonType.LoadLevel;
            this.game = game;
            this.loadForEdit = false;
            this.centered = centered;
        }

        /// <summary>
        /// The only constructor that can set loadForEdit or custom; with foredit true, Activate
        /// opens levelTo in the editor instead of loading it for play.
        /// </summary>
        public Button(string text, Vector2 position, SpriteFont font, Color stringcolor, String levelTo, bool foredit, bool custom, bool centered, StorageDevice device, DinoSplode game)
        {
            this.text = text;
            this.position = position;
            this.font = font;
            this.stringColor = stringcolor;
            this.LevelTo = levelTo;
            this.type = ButtonType.LoadLevel;
            this.game = game;
            this.loadForEdit = foredit;
            this.centered = centered;
            this.device = device;
            this.custom = custom;
        }

        /// <summary>
        /// Pause-toggle button; it carries no target state or level.
        /// </summary>
        public Button(string text, Vector2 position, SpriteFont font, Color stringcolor, bool centered, DinoSplode game)
        {
            this.text = text;
            this.position = position;
            this.font = font;
            this.stringColor = stringcolor;
            this.type = ButtonType.Pause;
            this.game = game;
            this.loadForEdit = false;
            this.centered = centered;
        }

        /// <summary>
        /// The shadow is drawn first so the label lands on top of it. Selected labels draw at 1 +
        /// scale with a 3-pixel shadow offset; unselected labels ignore scale and draw at a fixed
        /// 0.5 with a 1-pixel offset. Only DrawString is called here, so the caller must already
        /// have begun the SpriteBatch.
        /// </summary>
        public void Draw(bool selected, float scale)
        {
            // The origin is in unscaled text units, so the label stays anchored at any scale. For
            // text measuring 200x40, centered uses origin (100,20), making position the text's
            // middle; otherwise origin (0,20) makes position the left edge at mid-height.
            if (centered)
            {
                if (selected)
                {
                    game.SpriteBatch.DrawString(font, text, position + new Vector2(3), Color.Black * 0.75f, 0f, font.MeasureString(text) / 2, 1f + scale, SpriteEffects.None, 0);
                    //COOL IDEA: DRAW TWICE TO MAKE THINGS SUPER READABLE
                    game.SpriteBatch.DrawString(font, text, position, stringColor, 0f, font.MeasureString(text) / 2, 1f + scale, SpriteEffects.None, 0);
                }
                else
                {
                    game.SpriteBatch.DrawString(font, text, position + new Vector2(1), Color.Black * 0.75f, 0f, font.MeasureString(text) / 2, 0.5f, SpriteEffects.None, 0);
                    game.SpriteBatch.DrawString(font, text, position, stringColor, 0f, font.MeasureString(text) / 2, 0.5f, SpriteEffects.None, 0);
                }
            }
            else
            {
                if (selected)
                {
                    game.SpriteBatch.DrawString(font, text, position + new Vector2(3), Color.Black * 0.75f, 0f, new Vector2(0f, font.MeasureString(text).Y / 2), 1f + scale, SpriteEffects.None, 0);
                    //COOL IDEA: DRAW TWICE TO MAKE THINGS SUPER READABLE
                    game.SpriteBatch.DrawString(font, text, position, stringColor, 0f, new Vector2(0f, font.MeasureString(text).Y / 2), 1f + scale, SpriteEffects.None, 0);
                }
                else
                {
                    game.SpriteBatch.DrawString(font, text, position + new Vector2(1), Color.Black * 0.75f, 0f, new Vector2(0f, font.MeasureString(text).Y / 2), 0.5f, SpriteEffects.None, 0);
                    game.SpriteBatch.DrawString(font, text, position, stringColor, 0f, new Vector2(0f, font.MeasureString(text).Y / 2), 0.5f, SpriteEffects.None, 0);
                }
            }
        }

        public void Activate()
        {
            // The cue plays on every activation, including the text overrides below.
            game.soundBank.PlayCue("select02");
            //hacktastic!
            if (text == "VIBRATION ON")
            {
                game.useVibration = false;
                return;
            }
            else if (text == "VIBRATION OFF")
            {
                game.useVibration = true;
                return;
            }
            else if (text == "SOUND")
            {
                // Steps through 1 to 5: a level of 5 becomes 6 and wraps back to 1.
                game.soundLevel++;
                if (game.soundLevel > 5)
                {
                    game.soundLevel = 1;
                }
                return;
            }
            switch (type)
            {
                case ButtonType.LoadLevel:
                    {
                        if (!loadForEdit)
                        {
                            // The loading flag stays true only while the old level is cleared and
                            // the new one is started. The checkpoint is built after StartLevel so
                            // that it reads the new level's PlayerStart.
                            game.newGameState = GameState.Gameplay;
                            game.loading = true;
                            game.levelLoader.ClearLevel();
                            game.levelLoader.StartLevel(LevelTo, custom);
                            game.transitionTimer = 20;
                            game.lastCheckpoint = new Checkpoint(CheckpointType.Start, game.currentLevel.PlayerStart, game);
                            game.loading = false;
                        }
                        else
                        {
                            game.editChanged = true;
                            game.currentEdit = LevelTo;
                            game.newGameState = GameState.Editor;
                        }
                    }
                    break;

                case ButtonType.GameState:
                    {
                        game.newGameState = ChangeTo;
                    }
                    break;

                case ButtonType.Pause:
                    {
                        // Flips the flag on each press.
                        if (game.IsPaused)
                        {
                            game.IsPaused = false;
                        }
                        else
                        {
                            game.IsPaused = true;
                        }
                    }
                    break;
            }
            // This copies the back buffer into transitionbuffer, draws it onto screenshotTarget
            // and then restores the default target before its texture is read.
            game.GraphicsDevice.GetBackBufferData(game.shadowData);
            game.transitionbuffer.SetData(game.shadowData);
            game.GraphicsDevice.SetRenderTarget(game.screenshotTarget);
            game.SpriteBatch.Begin();
            game.SpriteBatch.Draw(game.transitionbuffer, Vector2.Zero, Color.White);
            game.SpriteBatch.End();
            game.GraphicsDevice.SetRenderTarget(null);
            game.TransitionTexture = game.screenshotTarget;
        }
    }
}
