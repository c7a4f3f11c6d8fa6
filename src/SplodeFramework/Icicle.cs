/*
 * A projectile attack whose projectiles use the icicle texture, do not spin and are turned to face
 * along their launch velocity. Draw and Update simply defer to the base class.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    class Icicle : ProjectileAttack
    {
        public Icicle(DinoSplode game)
            : base(game, 10)
        {
            this.texture = game.Content.Load<Texture2D>("Projectiles//icicle");
            type = ProjectileAttackType.Icicle;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
            Projectile returnValue = base.CreateProjectile(startPosition, scale, velocity, power);
            returnValue.RotationalVelocity = 0.00f;
            // Heading minus a quarter turn: velocity (0, 5) straight down gives atan2 of 90°, so
            // rotation 0, and velocity (5, 0) gives -90°. With RotationalVelocity 0 the projectile
            // keeps this angle.
            returnValue.Rotation = (float)Math.Atan2(velocity.Y, velocity.X) - MathHelper.ToRadians(90);
            returnValue.additive = false;
            return returnValue;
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
