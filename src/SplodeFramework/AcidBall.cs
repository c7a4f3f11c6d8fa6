/*
 * Acid projectile attack with power 9 that fires the acidstream texture and is tagged with the
 * FireBall attack type; every override here defers to ProjectileAttack.
 */
using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    class AcidBall : ProjectileAttack
    {
        public AcidBall(DinoSplode game)
            : base(game, 9)
        {
            // Replaces the base default of 40 with a longer cooldown.
            Cooldown = 50;
            texture = game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Projectiles//acidstream");
            type = ProjectileAttackType.FireBall;

        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int _power)
        {
            return base.CreateProjectile(startPosition, scale, velocity, _power);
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
