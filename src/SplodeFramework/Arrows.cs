/*
 * Defines the arrow attack: the constructor passes 10 to the base, loads the arrows texture and
 * sets its type, and every projectile it creates is returned with additive cleared.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    class Arrows : ProjectileAttack
    {
        public Arrows(DinoSplode game)
            : base(game, 10)
        {
            texture = game.Content.Load<Texture2D>("Projectiles//arrows");
            type = ProjectileAttackType.Arrows;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
            Projectile p = base.CreateProjectile(startPosition, scale, velocity, power);
            // Unlike RockBalls, which returns the base projectile unchanged, arrows turn additive
            // off before returning.
            p.additive = false;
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
