/*
 * Base for ranged attacks: it holds the projectile texture, power, cooldown (40 unless a subclass
 * changes it) and attack type, and CreateProjectile builds a Projectile from that texture with the
 * given start, velocity, scale and power.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace SplodeFramework
{
    public abstract class ProjectileAttack : GameObject
    {
        public int Cooldown;
        public Texture2D texture;
        public float power;
        private int minDamage;
        private int maxDamage;
        private float maxDistance;
        public ProjectileAttackType type;

        public ProjectileAttack(DinoSplode game, int power)
            : base(game)
        {
            this.power = power;
            maxDistance = 1000000;
            Cooldown = 40;
        }

        public override void Draw()
        {            
        }

        public override void Update()
        {
        }

        public virtual Projectile CreateProjectile(Vector2 startPosition, float scale, Vector2 velocity, int _power)
        {
            // Passes the _power argument, not the power field, to the new Projectile.
            return new Projectile(startPosition, velocity, texture, game, scale, _power);
        }
    }
}
