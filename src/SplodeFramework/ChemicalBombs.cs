/*
 * Sets up the chemical bomb projectile attack by passing 10 to the base, loading its texture and
 * tagging its type. The overrides only forward to ProjectileAttack, so firing, drawing and
 * updating all follow the base behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class ChemicalBombs : ProjectileAttack
    {
        #region ConstructorFunctionality
        public ChemicalBombs(DinoSplode game)
            : base(game, 10)
        {
            texture = game.Content.Load<Texture2D>("Projectiles//chemBomb");
            type = ProjectileAttackType.ChemicalBombs;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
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
        #endregion
    }
}
