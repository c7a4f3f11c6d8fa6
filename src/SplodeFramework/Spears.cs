/*
 * Defines a projectile attack that loads the spear texture and tags itself as the Spears type. It
 * builds each projectile through the base class, then clears its spin, sets its angle from the
 * launch velocity and turns off additive drawing.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SplodeFramework
{
    class Spears: ProjectileAttack
    {
        public Spears(DinoSplode game)
            :base(game, 10)
        {
            texture = game.Content.Load<Texture2D>("Projectiles//spear");
            type = ProjectileAttackType.Spears;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale,
            Vector2 velocity, int power)
        {
            Projectile p = base.CreateProjectile(startPosition, scale, velocity, power);
            p.RotationalVelocity = 0f;
            // Atan2 gives the velocity's angle, and the texture is then turned a half turn from
            // it. For example, velocity (1, 0) gives 0, so rotation is −π.
            p.Rotation = (float)Math.Atan2(velocity.Y, velocity.X) - MathHelper.ToRadians(180);
            p.additive = false;
            return p;
        }

        /// <summary>
        /// Draw and Update only forward to the base class.
        /// </summary>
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
