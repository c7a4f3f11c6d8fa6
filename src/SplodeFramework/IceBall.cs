/*
 * Sets up a projectile attack drawn with the ice breath texture, passing 9 to the base with a
 * cooldown of 50. Its overrides forward straight to ProjectileAttack.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class IceBall : ProjectileAttack
    {
        #region Constructor
        public IceBall(DinoSplode game)
            : base(game, 9)
        {
            // This is set after the base constructor runs, so it replaces any cooldown the base
            // assigned.
            Cooldown = 50;
            texture = game.Content.Load<Texture2D>("Projectiles//iceBreath");
            type = ProjectileAttackType.FireBall;
        }
        #endregion

        #region Functionality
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
        #endregion
    }
}
