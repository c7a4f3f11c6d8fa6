/*
 * Defines the lightning attack: the base gets 1 rather than the 10 used by arrows and rock balls,
 * a cooldown of 45 is set, and each created projectile is tagged 5.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class Lightning : ProjectileAttack
    {
        public Lightning(DinoSplode game)
            : base(game, 1)
        {
            Cooldown = 45;
            texture = game.Content.Load<Texture2D>("Projectiles//lightning");
            type = ProjectileAttackType.Lightning;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int _power)
        {
            Projectile p = base.CreateProjectile(startPosition, scale, velocity, _power);
            // Set after base creation, so this tag replaces any tag the base assigned.
            p.tag = 5;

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
