/*
 * Implements a switch that activates when the screen centre or a rigid body comes near it, raising
 * SwitchEvent. It returns to idle and raises UnSwitchEvent once both have moved away. Update runs
 * these proximity checks each frame. Activate and DeActivate flip the Activated flag, which Draw
 * reads to choose the texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XMLTypes;

namespace SplodeFramework
{
    public class SwitchButton : GameObject
    {
        public delegate void SwitchEventHandler();
        /// <summary>
        /// Both events are raised without a null check. A handler must be attached to each one
        /// before Update can change the button's state.
        /// </summary>
        public event SwitchEventHandler SwitchEvent;
        public event SwitchEventHandler UnSwitchEvent;

        private bool Momentary;
        public Vector2 Position;
        private float Rotation;
        private bool Activated;
        private int ID;
        Texture2D Texture;
        Texture2D TextureActivated;

        public SwitchButton(Vector2 position, float rotation, bool momentary, int id, DinoSplode game)
            : base(game)
        {
            Position = position;
            Rotation = rotation;
            Activated = false;
            Momentary = momentary;
            Texture = game.Content.Load<Texture2D>("button");
            TextureActivated = game.Content.Load<Texture2D>("buttonActivated");
            ID = id;
        }

        public override void Draw()
        {
            if (IsOnScreen())
            {
                if (!Activated)
                {
                    game.SpriteBatch.Draw(Texture, Position + game.worldRef, Color.White);
                }
                else
                {
                    game.SpriteBatch.Draw(TextureActivated, Position + game.worldRef, Color.White);
                }
            }
        }

        public override void Update()
        {
            if (!Activated)
            {
                // Compares the screen centre with the button's screen position. The button
                // activates when they are under 64 apart.
                if (Vector2.Distance(new Vector2(DinoSplode.SCREEN_WIDTH / 2, DinoSplode.SCREEN_HEIGHT / 2), Position + game.worldRef) < 64)
                {
                    Activate();
                    return;
                }
                // Rigid body positions are compared, without worldRef, against a point 32 to the
                // right of Position. Bodies 128 wide count within 96, and all others within 64.
                for (int i = 0; i < game.rigidList.Count; i++)
                {
                    if (game.rigidList[i].width == 128)
                    {
                        if (Vector2.Distance(game.rigidList[i].Position, Position + new Vector2(32, 0)) < 96)
                        {
                            Activate();
                            break;
                        }
                    }
                    else if (Vector2.Distance(game.rigidList[i].Position, Position + new Vector2(32, 0)) < 64)
                    {
                        Activate();
                        break;
                    }
                }
            }
            else
            {
                bool Switch = false;
                // The button releases only when the screen centre is more than 64 away and no
                // rigid body is in range. At exactly 64, it keeps its current state.
                if (Vector2.Distance(new Vector2(DinoSplode.SCREEN_WIDTH / 2, DinoSplode.SCREEN_HEIGHT / 2), Position + game.worldRef) > 64)
                {
                    Switch = true;
                }
                if (Switch == true)
                {
                    for (int i = 0; i < game.rigidList.Count; i++)
                    {
                        if (game.rigidList[i].width == 128)
                        {
                            if (Vector2.Distance(game.rigidList[i].Position, Position + new Vector2(32, 0)) < 96)
                            {
                                // A body still in range keeps the button pressed for this frame.
                                return;
                            }
                        }
                        else if (Vector2.Distance(game.rigidList[i].Position, Position + new Vector2(32, 0)) < 64)
                        {
                            return;
                        }
                    }
                    DeActivate();
                }
            }
        }

        public void Activate()
        {
            Activated = true;
            SwitchEvent();
        }

        public void DeActivate()
        {
            Activated = false;
            UnSwitchEvent();
        }

        public bool IsOnScreen()
        {
            // Checks the screen-space top-left corner. It may sit up to 64 past the left or top
            // edge, so a partly visible button still draws.
            if (Position.X + game.worldRef.X > 0 - 64 && Position.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH && Position.Y + game.worldRef.Y > 0 - 64 && Position.Y + game.worldRef.Y < DinoSplode.SCREEN_HEIGHT)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
