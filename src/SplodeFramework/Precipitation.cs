/*
 * Simulates a screen-wide field of falling or rising particles that depends on the level art set.
 * The constructor picks a texture and a signed speed, then scatters Flake objects across one
 * screen in world coordinates. Update moves each flake by gravity scaled by speed and weight,
 * wrapping it around the visible area using game.worldRef so the field follows the camera. Draw
 * renders each flake from one quadrant of a 32 by 32 sheet, wrapping its own SpriteBatch Begin and
 * End.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    /// <summary>
    /// One particle. position is in world coordinates, and adding game.worldRef gives the screen
    /// position.
    /// </summary>
    public class Flake
    {
        public Vector2 position;
        /// <summary>
        /// Picks the 16 by 16 quadrant of the texture: 0 top-left, 1 top-right, 2 bottom-left, 3
        /// bottom-right. Any other value is not drawn.
        /// </summary>
        public int type;
        /// <summary>
        /// Scales both the fall step and the drawn size. The constructor draws it from 0.64 up to
        /// just under 2.24.
        /// </summary>
        public float weight;
        
        public Flake(Vector2 position, int type, float weight)
        {
            this.position = position;
            this.type = type;
            this.weight = weight;
        }
    }

    public class Precipitation
    {
        private Flake[] particles;
        private DinoSplode game;
        private Texture2D tex;
        private Random rand;
        private float speed;

        // for adding 'level gimmicks'
        public Precipitation(DinoSplode game, ArtSet artSet, int density)
        {
            this.game = game;
            // Sized to density for every art set. The generic and lab cases then replace it with
            // an empty array.
            particles = new Flake[density];
            switch (artSet)
            {
                // Loads a texture but sets density to 0, so no flakes exist and Update and Draw
                // loop over nothing.
                case ArtSet.generic:
                    tex = game.Content.Load<Texture2D>("Precipitation/arctic");
                    speed = 1;
                    particles = new Flake[0];
                    density = 0;
                    break;
                case ArtSet.mountain:
                    tex = game.Content.Load<Texture2D>("Precipitation/" + artSet.ToString());
                    speed = 1f;
                    break;
                case ArtSet.arctic:
                    tex = game.Content.Load<Texture2D>("Precipitation/" + artSet.ToString());
                    speed = 1f;
                    break;
                // A negative speed makes the particles drift upward. Desert rises at 0.2 and
                // jungle at 0.1 of the gravity step.
                case ArtSet.desert:
                    tex = game.Content.Load<Texture2D>("Precipitation/" + artSet.ToString());
                    speed = -.2f;
                    break;
                case ArtSet.jungle:
                    tex = game.Content.Load<Texture2D>("Precipitation/" + artSet.ToString());
                    speed = -.1f;
                    break;
                case ArtSet.lab:
                    tex = game.Content.Load<Texture2D>("Precipitation/" + artSet.ToString());
                    speed = 1f;
                    particles = new Flake[0];
                    density = 0;
                    break;
                case ArtSet.moon:
                    tex = game.Content.Load<Texture2D>("Precipitation/" + artSet.ToString());
                    speed = 1f;
                    break;
                // The flakes are still created, but a null texture makes Draw return at once, and
                // a speed of 0 keeps them still.
                default:
                    tex = null;
                    speed = 0;
                    break;
            }

            this.rand = new Random();
            for (int i = 0; i < density; i++)
            {
                // Starts within one screen near the world origin, with a random quadrant. For
                // example, NextDouble 0.6 gives a weight of (0.6 + 0.4) * 1.6 = 1.6, drawn 12
                // pixels square.
                particles[i] = new Flake(new Vector2(rand.Next() % DinoSplode.SCREEN_WIDTH, rand.Next() % DinoSplode.SCREEN_HEIGHT), rand.Next() % 4, (float)(rand.NextDouble() + .4) * 1.6f);
            }

        }

        public Flake[] Particles
        {
            get { return particles; }
            set { particles = value; }
        }

        /// <summary>
        /// Each flake moves by its own weight, so heavier flakes fall faster. A flake with weight 2
        /// and speed 1 moves 2 * GRAVITY per update.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < particles.Length; i++)
            {
                // game.lowGrav swaps in LOWGRAVITY for every flake in the same update.
                if (!game.lowGrav)
                    particles[i].position.Y += DinoSplode.GRAVITY * speed * particles[i].weight;
                else
                    particles[i].position.Y += DinoSplode.LOWGRAVITY * speed * particles[i].weight;

                // A flake that falls past the bottom of the screen moves up 736 pixels and gets a
                // new random screen column. A rising flake that passes 16 pixels above the top
                // moves down one screen height.
                if (particles[i].position.Y + game.worldRef.Y > DinoSplode.SCREEN_HEIGHT)
                {
                    particles[i].position.Y -= 736;
                    particles[i].position.X = (rand.Next() % DinoSplode.SCREEN_WIDTH) - game.worldRef.X;
                }
                else if (particles[i].position.Y + game.worldRef.Y < -16)
                {
                    particles[i].position.Y += DinoSplode.SCREEN_HEIGHT;
                    particles[i].position.X = (rand.Next() % DinoSplode.SCREEN_WIDTH) - game.worldRef.X;
                }

                // Horizontal wrap by one screen width keeps flakes in view while the camera
                // scrolls sideways.
                if (particles[i].position.X + game.worldRef.X < 0)
                {
                    particles[i].position.X += DinoSplode.SCREEN_WIDTH;
                }
                else if (particles[i].position.X + game.worldRef.X > DinoSplode.SCREEN_WIDTH)
                {
                    particles[i].position.X -= DinoSplode.SCREEN_WIDTH;
                }

            }
        }

        /// <summary>
        /// Calls Begin and End itself, so it must not be called while game.SpriteBatch is already
        /// begun.
        /// </summary>
        public void Draw()
        {
            if (tex == null)
                return;
            game.SpriteBatch.Begin();
            for (int i = 0; i < particles.Length; i++)
            {
                // The destination square is weight * 8 pixels, truncated to an int. The source is
                // the 16 by 16 cell chosen by type.
                switch (particles[i].type)
                {
                    case 0:
                        game.SpriteBatch.Draw(tex, new Rectangle((int)(particles[i].position.X + game.worldRef.X), (int)(particles[i].position.Y + game.worldRef.Y), (int)(particles[i].weight * 8), (int)(particles[i].weight * 8)), new Rectangle(0, 0, 16, 16), Color.White);
                        break;
                    case 1:
                        game.SpriteBatch.Draw(tex, new Rectangle((int)(particles[i].position.X + game.worldRef.X), (int)(particles[i].position.Y + game.worldRef.Y), (int)(particles[i].weight * 8), (int)(particles[i].weight * 8)), new Rectangle(16, 0, 16, 16), Color.White);
                        break;
                    case 2:
                        game.SpriteBatch.Draw(tex, new Rectangle((int)(particles[i].position.X + game.worldRef.X), (int)(particles[i].position.Y + game.worldRef.Y), (int)(particles[i].weight * 8), (int)(particles[i].weight * 8)), new Rectangle(0, 16, 16, 16), Color.White);
                        break;
                    case 3:
                        game.SpriteBatch.Draw(tex, new Rectangle((int)(particles[i].position.X + game.worldRef.X), (int)(particles[i].position.Y + game.worldRef.Y), (int)(particles[i].weight * 8), (int)(particles[i].weight * 8)), new Rectangle(16, 16, 16, 16), Color.White);
                        break;
                    default:
                        break;
                }
            }
            game.SpriteBatch.End();
        }

    }

}
