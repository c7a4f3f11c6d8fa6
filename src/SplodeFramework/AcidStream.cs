/*
 * Acid stream attack that builds each projectile through the ProjectileAttack base and then
 * replaces its velocity with a fixed horizontal speed of 15 set by the player's sprite flip, so
 * the velocity argument has no effect on the result.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    class AcidStream : ProjectileAttack
    {
        public AcidStream(DinoSplode game) : base(game, 2)
        {
            Cooldown = 50;
            texture = game.Content.Load<Texture2D>("Projectiles//acidstream");
            type = ProjectileAttackType.AcidStream;
        }

        public override Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int power)
        {
            Projectile proj = base.CreateProjectile(startPosition, scale, velocity, power);
            // A horizontally flipped player sprite sends the stream toward negative X; any other
            // flip value sends it toward positive X, and Y is zero either way.
            if (game.thePlayer.Flipped == SpriteEffects.FlipHorizontally)
            {
                proj.Velocity = new Vector2(-15, 0);
            }
            else
            {
                proj.Velocity = new Vector2(15, 0);
            }
            proj.tag = 2;
            return proj;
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
