/*
 * Builds a projectile attack that fires a stationary beam. The projectile is rotated to face the
 * aim direction, given a long thin collision quad and then stopped.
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
    class Laser : ProjectileAttack
    {
        public Laser(DinoSplode game) :
            base(game, 10)
        {
            this.texture = game.Content.Load<Texture2D>("Projectiles//laser");
            this.type = ProjectileAttackType.Laser;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
            Projectile p = base.CreateProjectile(startPosition, scale, velocity, power);

            p.RotationalVelocity = 0;
            // Atan2 turns the aim vector into the sprite angle. vectT is the aim rotated 90
            // degrees, (-y, x).
            p.Rotation = (float)Math.Atan2(velocity.Y, velocity.X);
            Vector2 vectT = new Vector2(velocity.Y * -1, velocity.X);
            // The quad reaches 2048 aim lengths forward and 5 perpendicular lengths wide. For a
            // unit aim vector that is a 2048 by 5 strip, so its size scales with the magnitude of
            // velocity.
            p.collision[0] = startPosition;
            p.collision[1] = startPosition + vectT * 5;
            p.collision[2] = startPosition + velocity * 2048;
            p.collision[3] = startPosition + velocity * 2048 + vectT * 5;
            
            // Velocity is zeroed only after the quad is built from it, so the beam stays where it
            // was fired.
            p.Velocity = Vector2.Zero;
            p.scale = 220;
            p.tag = 20;
            return p;
        }

        public override void Draw()
        {
            base.Draw();
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
