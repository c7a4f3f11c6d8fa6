/*
 * Defines the rock ball attack by loading its texture and type; every override defers to
 * ProjectileAttack, so creation, drawing and updating match the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class RockBalls : ProjectileAttack
    {
        public RockBalls(DinoSplode game)
            : base(game, 10)
        {
            texture = game.Content.Load<Texture2D>("Projectiles//rockBall");
            type = ProjectileAttackType.RockBalls;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
            // Unlike Arrows, the projectile keeps whatever additive setting the base gives it.
            return base.CreateProjectile(startPosition, scale, velocity, power);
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
