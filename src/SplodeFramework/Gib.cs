using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// A piece of debris thrown from a dying enemy or a broken object. It falls under the level's
    /// gravity, tumbles with its sideways speed, and leaves once it has dropped below the screen.
    /// </summary>
    public class Gib
    {
        protected DinoSplode game;
        protected Texture2D texture;
        public Vector2 Position;
        public Vector2 Velocity;
        float rotation;
        float spin;

        public Gib(Texture2D texture, Vector2 position, Vector2 velocity, Random random, DinoSplode game)
        {
            this.texture = texture;
            this.Position = position;
            this.Velocity = velocity;
            this.game = game;
            rotation = (float)(random.NextDouble() * MathHelper.TwoPi);
            spin = velocity.X * 0.02f;
        }

        /// <summary>
        /// Moves the gib one frame and adds it to destroyList once it is below the screen.
        /// </summary>
        public void Update(ref List<Gib> destroyList)
        {
            Velocity.Y += game.lowGrav ? DinoSplode.LOWGRAVITY : DinoSplode.GRAVITY;
            Position += Velocity;
            rotation += spin;
            if (Position.Y + game.worldRef.Y > DinoSplode.SCREEN_HEIGHT + texture.Height)
                destroyList.Add(this);
        }

        /// <summary>
        /// Draws into the SpriteBatch that the caller has begun.
        /// </summary>
        public void Draw()
        {
            game.SpriteBatch.Draw(texture, Position + game.worldRef, null, Color.White, rotation, new Vector2(texture.Width, texture.Height) / 2, 1, SpriteEffects.None, 0);
        }
    }

    /// <summary>
    /// A chip of rock knocked off the ground or a breakable by a hit.
    /// </summary>
    public class RockGib : Gib
    {
        public RockGib(Vector2 position, Vector2 velocity, DinoSplode game)
            : base(game.Content.Load<Texture2D>("Projectiles//rockBall"), position, velocity, DinoSplode.random, game)
        {
        }
    }
}
