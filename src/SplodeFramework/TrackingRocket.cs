/*
 * A projectile attack using the rocket texture. Its projectiles are non-additive, never spin and
 * carry tag 69. Unlike the aimed rocket, it sets no rotation of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    class TrackingRocket : ProjectileAttack
    {
        public TrackingRocket(DinoSplode game)
            : base(game, 25)
        {
            texture = game.Content.Load<Texture2D>("Projectiles//rocket");
            type = ProjectileAttackType.TrackingRocket;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
            Projectile projectile = base.CreateProjectile(startPosition, scale, velocity, power);

            projectile.additive = false;
            projectile.tag = 69;
            projectile.RotationalVelocity = 0f;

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
