/*
 * Emits sideways smoke in front of the player. Each new particle starts 64 pixels toward the side
 * the player faces, heads that way horizontally, and is given a deceleration tied to its lifetime.
 * PickRandomDirection returns whichever facing the latest InitializeParticle stored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace SplodeFramework
{
    public class IceSmokeParticleSystem : ParticleSystem
    {
        Vector2 direction;
        public IceSmokeParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        { }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 40;
            maxInitialSpeed = 120;

            minAcceleration = -50;
            maxAcceleration = 0;

            minLifetime = 1f;
            maxLifetime = 2f;

            minScale = 0.5f;
            maxScale = 1f;

            minNumParticles = 2;
            maxNumParticles = 4;

            minRotationSpeed = -MathHelper.PiOver4/2;
            maxRotationSpeed = MathHelper.PiOver4/2;

            minScaleSpeed = 0.0015f;
            maxScaleSpeed = 0.003f;
        }

        protected override Vector2 PickRandomDirection()
        {
            return direction;
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            p.acceleration.Y = 0f;
            p.acceleration.X = 50f;

            // Reads game.thePlayer, so a player must exist whenever particles are spawned.
            if (game.thePlayer.Flipped == SpriteEffects.FlipHorizontally)
            {
                direction = new Vector2(-1f, 0f);
                p.position += new Vector2(-64f, 0);
            }
            else 
            {
                direction = new Vector2(1f, 0f);
                p.position += new Vector2(64f, 0);
            }

            // Replaces the acceleration set above; with velocity 80 and lifetime 2 this gives -40,
            // which would bring the speed to 0 over the two seconds at constant acceleration.
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
