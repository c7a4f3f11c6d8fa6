/*
 * Sets up the fireball projectile attack with cooldown 50 and the fireBall texture, and marks
 * every projectile it creates with tag 1; drawing and updating fall through to ProjectileAttack.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SplodeFramework
{
    class FireBall : ProjectileAttack
    {
        public FireBall(DinoSplode game) : base(game, 9)
        {
            this.Cooldown = 50;
            this.texture = game.Content.Load<Texture2D>("Projectiles//fireBall");
            this.type = ProjectileAttackType.FireBall;
        }
        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int _power)
        {
            Projectile p = base.CreateProjectile(startPosition, scale, velocity, _power);
            // The tag is set on the base-built projectile before it is returned, so callers always
            // receive it already tagged.
            p.tag = 1;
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
