/*
 * Builds a projectile attack with the lightning texture and a cooldown of 50. CreateProjectile,
 * Draw and Update only defer to the ProjectileAttack base, so shots behave as the base creates
 * them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    class LightningBall : ProjectileAttack
    {
        public LightningBall(DinoSplode game)
            : base (game, 9)
        {
            // Set after the base constructor runs, so this value replaces whatever the base
            // assigned.
            Cooldown = 50;
            this.texture = game.Content.Load<Texture2D>("Projectiles//lightning");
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
