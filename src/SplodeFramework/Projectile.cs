/*
 * Models one moving shot whose behavior is chosen by its integer tag. Each Update call spins and
 * moves it, emits trail particles, steers or slows it by tag, and queues it on game.removeList
 * when it leaves a wide horizontal band or meets its tag's end condition. Draw renders it, adding
 * game.worldRef for world-space positions. Destroy spawns a tag-specific burst, and IsOnScreen
 * limits drawing to a horizontal window.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SplodeFramework
{
    public class Projectile : GameObject
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public Texture2D Texture;
        public float Rotation;
        public float RotationalVelocity;
        /// <summary>
        /// Tag behaviors: 1, 2 and 5 leave particle trails, 20 draws as a long beam and counts down
        /// on scale, 25 is never drawn and slows until removed, and 69 homes on the screen target.
        /// </summary>
        public int tag;
        /// <summary>
        /// Corners of a 16-by-16 box at Position, refreshed each Update except for tag 20.
        /// </summary>
        public Vector2[] collision;
        public bool useWorldRef;
        public bool additive = true;
        public float scale;
        public int power;
        public bool fromPlayer;
        public Projectile(Vector2 Position, Vector2 Velocity, Texture2D texture, DinoSplode game, float theScale)
            : base(game)
        {
            useWorldRef = true;
            this.Position = Position;
            this.Velocity = Velocity;
            this.Rotation = 0.0f;
            this.RotationalVelocity = 0.1f;
            this.Texture = texture;
            collision = new Vector2[4];
            collision[0] = Position + new Vector2(16, 0);
            collision[1] = Position + new Vector2(16, 16);
            scale = theScale;
            // Exact float matches map six sizes to power, so a scale of 1.05f gives 20; any other
            // scale leaves power at 0.
            if (scale == 0.75f)
                power = 10;
            else
                if (scale == 0.9f)
                    power = 15;
                else
                    if (scale == 1.05f)
                        power = 20;
                    else
                        if (scale == 1.2f)
                            power = 25;
                        else
                            if (scale == 1.35f)
                                power = 30;
                            else
                                if (scale == 1.5f)
                                    power = 40;
        }
        /// <summary>
        /// Takes power from the caller and sets all four corners of the collision box.
        /// </summary>
        public Projectile(Vector2 Position, Vector2 Velocity, Texture2D texture, DinoSplode game, float theScale, int power)
            : base(game)
        {
            this.power = power;
            useWorldRef = true;
            this.Position = Position;
            this.Velocity = Velocity;
            this.Rotation = 0.0f;
            this.RotationalVelocity = 0.1f;
            this.Texture = texture;
            collision = new Vector2[4];
            collision[0] = Position;
            collision[1] = Position + new Vector2(16, 0);
            collision[2] = Position + new Vector2(16, 16);
            collision[3] = Position + new Vector2(0, 16);
            scale = theScale;
        }
        public override void Draw()
        {
            // Each visible projectile opens and closes its own SpriteBatch, using additive or
            // alpha blending.
            if (!IsOnScreen())
                return;
            if (tag == 25)
                return;
            if (additive)
                game.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
            else
                game.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            if (useWorldRef)
            {
                // Player-owned shots mirror while the player is flipped; sprites rotate about the
                // texture centre.
                if (game.thePlayer.Flipped == SpriteEffects.FlipHorizontally && fromPlayer)
                {
                    game.SpriteBatch.Draw(Texture, Position + game.worldRef, null, Color.White, Rotation, new Vector2(Texture.Width / 2, Texture.Height / 2), scale, SpriteEffects.FlipHorizontally, 0);
                }
                else
                {
                    if (tag == 20)
                    {
                        // Ignores scale and stretches the 64-by-64 source to a 2048-by-64 strip;
                        // origin (0, 32) pins the strip's left end, vertically centred, at the
                        // position so it extends along Rotation.
                        game.SpriteBatch.Draw(Texture, new Rectangle((int)(Position.X + game.worldRef.X), (int)(Position.Y + game.worldRef.Y), 2048, 64),
                                new Rectangle(0, 0, 64, 64),
                                Color.White, Rotation, new Vector2(0, 32),
                                SpriteEffects.None, 0);
                    }
                    else
                        game.SpriteBatch.Draw(Texture, Position + game.worldRef, null, Color.White, Rotation, new Vector2(Texture.Width / 2, Texture.Height / 2), scale, SpriteEffects.None, 0);
                }
            }
            else
            {
                if (game.thePlayer.Flipped == SpriteEffects.FlipHorizontally && fromPlayer)
                {
                    game.SpriteBatch.Draw(Texture, Position, null, Color.White, Rotation, new Vector2(Texture.Width / 2, Texture.Height / 2), scale, SpriteEffects.FlipHorizontally, 0);
                }
                else
                {
                    game.SpriteBatch.Draw(Texture, Position, null, Color.White, Rotation, new Vector2(Texture.Width / 2, Texture.Height / 2), scale, SpriteEffects.None, 0);
                }
            }
            game.SpriteBatch.End();
        }

        public override void Update()
        {

            // Spin, movement and damping are applied per call, not scaled by elapsed time.
            Rotation += RotationalVelocity;
            // Queued once screen X passes -1280 or 2560, but this update still runs to the end.
            if (Position.X + game.worldRef.X < -640 - 640 || Position.X + game.worldRef.X > 1280 + 1280)
                game.removeList.Add(this);
            // Trails spawn only while screen X is within 0 to 1280.
            if (Position.X + game.worldRef.X >= 0 && Position.X + game.worldRef.X <= 640 + 640)
            {
                if (tag == 25)
                    return;
                if (tag == 1)
                    game.theParticleManager.fireballTrail.AddParticles(Position);
                if (tag == 2)
                    game.theParticleManager.acidStream.AddParticles(Position);
                if (tag == 5)
                    game.theParticleManager.lightningParticles.AddParticles(Position);

            }
            // Steers toward the screen centre (640, 360), or toward the lock position when the
            // camera is locked, at length 5. Lerp by 0.99 keeps 1% of the old velocity, so (10, 0)
            // aimed at (0, 5) becomes (0.1, 4.95). Rotation then faces opposite the travel angle,
            // overriding the spin.
            if (tag == 69)
            {
                Vector2 difference;
                if (!game.thePlayer.cameraLocked)
                    difference = new Vector2(640, 360) - (Position + game.worldRef);
                else
                    difference = game.thePlayer.cameraLockedPosition - (Position + game.worldRef);
                difference.Normalize();
                difference *= 5;
                Velocity.X = MathHelper.Lerp(Velocity.X, difference.X, 0.99f);
                Velocity.Y = MathHelper.Lerp(Velocity.Y, difference.Y, 0.99f);
                Rotation = (float)Math.Atan2(Velocity.Y, Velocity.X) + MathHelper.ToRadians(180);
            }
            if (tag == 20)
            {
                // Scale acts as a countdown: starting at 3 it runs 2, 1, 0, -1, and the beam is
                // queued on the fourth update.
                scale--;
                if (scale < 0)
                    game.removeList.Add(this);
            }
            Position += Velocity;
            if (tag != 20)
            {
                collision[0] = Position;
                collision[1] = Position + new Vector2(16, 0);
                collision[2] = Position + new Vector2(16, 16);
                collision[3] = Position + new Vector2(0, 16);
            }
            if (tag == 2)   //acid!
                Velocity.Y += 0.25f;
            if (tag == 25)
            {
                // X speed decays 1% per update; starting from 1, it drops below 0.01 after 459
                // updates.
                Velocity.X *= 0.99f;
                if (Velocity.X < 0.01f)
                    game.removeList.Add(this);
            }
            if (tag == 5)   //lightning!
            {
                // Lightning loses 8% per update and is queued once its X speed is under 1 in
                // either direction; starting from 10, that takes 28 updates.
                Velocity *= 0.92f;
                if (Velocity.X < 1 && Velocity.X >= 0)
                {
                    game.removeList.Add(this);
                    return;
                }
                if (Velocity.X < 0 && Velocity.X > -1)
                {
                    game.removeList.Add(this);
                }
            }

        }
        /// <summary>
        /// Spawns an impact burst at Position: five fireball systems for tag 1, six acid systems
        /// for tag 2, and nothing for other tags. It does not queue removal.
        /// </summary>
        public void Destroy()
        {
            if (tag == 1)
            {
                game.theParticleManager.fireballEFlame.AddParticles(Position);
                game.theParticleManager.fireballFlash.AddParticles(Position);
                game.theParticleManager.fireballGlow.AddParticles(Position);
                game.theParticleManager.fireballSmoke.AddParticles(Position);
                game.theParticleManager.fireballSpark.AddParticles(Position);
                return;
            }
            if (tag == 2)
            {
                game.theParticleManager.acidCFlame.AddParticles(Position);
                game.theParticleManager.acidDrips.AddParticles(Position);
                game.theParticleManager.acidFlash.AddParticles(Position);
                game.theParticleManager.acidGlow.AddParticles(Position);
                game.theParticleManager.acidSmoke.AddParticles(Position);
                game.theParticleManager.acidSpark.AddParticles(Position);
            }

        }
        public bool IsOnScreen()
        {
            // Tests screen X only, from just above -64 up to SCREEN_WIDTH; Y is never checked.
            if (Position.X + game.worldRef.X > -64 && Position.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH)
                return true;
            return false;
        }
    }
}
