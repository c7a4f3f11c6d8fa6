/*
 * A projectile attack that fires the rocket texture. Each projectile is non-additive, is pointed
 * along its launch velocity turned a half turn, and has zero spin so that heading stays fixed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    class AimedRocket : ProjectileAttack
    {
       public AimedRocket(DinoSplode game)
            : base(game, 25)
        {
            texture = game.Content.Load<Texture2D>("Projectiles//rocket");
            type = ProjectileAttackType.AimedRocket;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
            Projectile projectile = base.CreateProjectile(startPosition, scale, velocity, power);

            projectile.additive = false;

            projectile.RotationalVelocity = 0f;
            // Atan2 gives the velocity's angle, and adding 180° turns the sprite half a turn. For
            // example, velocity (0, 5) gives π/2 + π = 3π/2.
            projectile.Rotation = (float)Math.Atan2(velocity.Y, velocity.X) + MathHelper.ToRadians(180);

            return projectile;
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
