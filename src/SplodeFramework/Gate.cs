/*
 * Models a sliding gate tied to one button by its ID. The constructor subscribes to that button's
 * switch and unswitch events, which set Activated and play a rumble cue. While Activated is set,
 * each Update moves Position one step toward end; otherwise it moves Position back toward start.
 * After each step it rebuilds the four-point collision quad in the public collision array, and
 * only rotations of exactly 0 or 90 degrees produce a quad.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
namespace SplodeFramework
{
    public class Gate : GameObject
    {
        /// <summary>
        /// start is the resting spot, and end is the spot the gate moves to while the button is
        /// switched on.
        /// </summary>
        public Vector2 start;
        public Vector2 end;
        public Vector2 Position;
        public float Rotation;
        public int ButtonID;
        bool Activated;

        Texture2D Texture;

        float doorspeed = 1.0f;

        /// <summary>
        /// Corner points in world space, clockwise on screen from the top-left.
        /// </summary>
        public Vector2[] collision;

        public Gate(Vector2 start, Vector2 end, float rotation, int buttonID, DinoSplode game)
            : base(game)
        {
            collision = new Vector2[4];

            this.start = start;
            this.end = end;
            Position = start;
            Rotation = rotation;
            ButtonID = buttonID;

            // Indexes game.buttonList directly, so a button must already exist at buttonID.
            game.buttonList[buttonID].SwitchEvent += Activate;
            game.buttonList[buttonID].UnSwitchEvent   += DeActivate;

            Texture = game.Content.Load<Texture2D>("gate");

            // Rotation 0 gives a 16-by-64 strip at x 24 to 40 of the 64-pixel tile; 90 degrees
            // gives the same strip lying flat at y 24 to 40. Any other angle leaves all four
            // points at (0, 0).
            if (Rotation == 0)
            {
                collision[0] = Position + new Vector2(24, 0);
                collision[1] = Position + new Vector2(40, 0);
                collision[2] = Position + new Vector2(40, 64);
                collision[3] = Position + new Vector2(24, 64);
            }
            if (Rotation == MathHelper.ToRadians(90))
            {
                collision[0] = Position + new Vector2(0, 24);
                collision[1] = Position + new Vector2(64, 24);
                collision[2] = Position + new Vector2(64, 40);
                collision[3] = Position + new Vector2(0, 40);
            }
        }
        public override void Draw()
        {
            if (IsOnScreen())
            {
                // Position is the tile's top-left; adding 32 and using origin (32, 32) spins the
                // sprite about the tile centre. Draws into a batch the caller has already begun.
                game.SpriteBatch.Draw(Texture, Position + game.worldRef + new Vector2(32), null, Color.White, Rotation,
                    new Vector2(32), 1f, SpriteEffects.None, 0f);
            }
        }
        public override void Update()
        {
            if (!Activated)
            {
                // Steps doorspeed units per update along the normalised line, and moves only while
                // Position does not equal start.
                if (Position != start)
                {
                    Vector2 direction = start - end; direction.Normalize();
                    Position += direction * doorspeed;
                    if (Rotation == 0f)
                    {
                        collision[0] = Position + new Vector2(24, 0);
                        collision[1] = Position + new Vector2(40, 0);
                        collision[2] = Position + new Vector2(40, 64);
                        collision[3] = Position + new Vector2(24, 64);
                    }
                    if (Rotation == MathHelper.ToRadians(90))
                    {
                        collision[0] = Position + new Vector2(0, 24);
                        collision[1] = Position + new Vector2(64, 24);
                        collision[2] = Position + new Vector2(64, 40);
                        collision[3] = Position + new Vector2(0, 40);
                    }
                }
            }
            if (Activated)
            {
                if (Position != end)
                {
                    // Mirror of the branch above, heading from start toward end.
                    Vector2 direction = end - start; direction.Normalize();
                    Position += direction * doorspeed;
                    if (Rotation == 0f)
                    {
                        collision[0] = Position + new Vector2(24, 0);
                        collision[1] = Position + new Vector2(40, 0);
                        collision[2] = Position + new Vector2(40, 64);
                        collision[3] = Position + new Vector2(24, 64);
                    }
                    if (Rotation == MathHelper.ToRadians(90))
                    {
                        collision[0] = Position + new Vector2(0, 24);
                        collision[1] = Position + new Vector2(64, 24);
                        collision[2] = Position + new Vector2(64, 40);
                        collision[3] = Position + new Vector2(0, 40);
                    }
                }
            }
        }
        public void Activate()
        {
            Activated = true;

            // A listener at the screen centre and an emitter at the gate's screen position place
            // the cue relative to what the player sees.
            if (game.soundBank.GetCue("rumble").IsPlaying == false)
            {
                AudioListener listener = new AudioListener();
                listener.Position = new Vector3(DinoSplode.SCREEN_WIDTH / 2, DinoSplode.SCREEN_HEIGHT / 2, 0);
                AudioEmitter emitter = new AudioEmitter();
                emitter.Position = new Vector3(Position + game.worldRef, 0);
                game.soundBank.PlayCue("rumble", listener, emitter);
            }
        }
        public void DeActivate()
        {
            Activated = false;

            // Stops a rumble that is playing, then always starts a new one, positioned the same
            // way as in Activate.
            if (game.soundBank.GetCue("rumble").IsPlaying == true)
                game.soundBank.GetCue("rumble").Stop(AudioStopOptions.Immediate);

            AudioListener listener = new AudioListener();
            listener.Position = new Vector3(DinoSplode.SCREEN_WIDTH / 2, DinoSplode.SCREEN_HEIGHT / 2, 0);
            AudioEmitter emitter = new AudioEmitter();
            emitter.Position = new Vector3(Position + game.worldRef, 0);
            game.soundBank.PlayCue("rumble", listener, emitter);
        }
        public bool IsOnScreen()
        {
            // Converts to screen space with worldRef and accepts a 1280 by 720 area widened by 64
            // pixels on each side.
            if (Position.X + game.worldRef.X > -64
                && Position.X + game.worldRef.X < 1344
                && Position.Y + game.worldRef.Y > -64
                && Position.Y + game.worldRef.Y < 784)
                return true;
            else
                return false;
        }
    }
}
