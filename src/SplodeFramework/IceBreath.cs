using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// The ice attack: a blast of frozen breath. An enemy hit by it while it is the player's attack
    /// is frozen.
    /// </summary>
    class IceBreath : ProjectileAttack
    {
        public IceBreath(DinoSplode game)
            : base(game, 9)
        {
            Cooldown = 50;
            texture = game.Content.Load<Texture2D>("Projectiles//iceBreath");
            type = ProjectileAttackType.IceBreath;
        }
    }
}
