/*
 * Emits dust puffs whose direction depends on the actionType field and the player's sprite flip,
 * chosen per particle in PickRandomDirection. Walking and jumping choose mirror-image 45° or 135°
 * directions, and landing chooses a shallow 16° or 164°. Every particle also gets +100 horizontal
 * acceleration.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class WalkDustParticleSystem : ParticleSystem
    {
        public enum ActionType { WALKING, JUMPING, LANDING };
        /// <summary>
        /// Callers set this before emitting. The constructor starts it at WALKING.
        /// </summary>
        public ActionType actionType;

        public WalkDustParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
            actionType = WalkDustParticleSystem.ActionType.WALKING;
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 100;
            maxInitialSpeed = 200;

            minAcceleration = 0f;
            maxAcceleration = 0f;

            minLifetime = 0.4f;
            maxLifetime = 0.8f;

            minScale = 0.1f;
            maxScale = 0.2f;

            minNumParticles = 1;
            maxNumParticles = 2;

            minRotationSpeed = -MathHelper.PiOver2;
            maxRotationSpeed = MathHelper.PiOver2;


            minScaleSpeed = 0.002f;
            maxScaleSpeed = 0.005f;
        }

        protected override Vector2 PickRandomDirection()
        {
            Vector2 direction = Vector2.Zero;
            switch (actionType)
            {
                case ActionType.WALKING:
                    if (game.thePlayer.Flipped == SpriteEffects.None)
                    {
                        // Y is negated because screen Y grows downward. So 45° gives about (0.707,
                        // -0.707), which is up and to the right.
                        float angle = MathHelper.ToRadians(45);
                        direction.X = (float)Math.Cos(angle);
                        direction.Y = -(float)Math.Sin(angle);
                    }
                    else
                    {
                        float angle = MathHelper.ToRadians(135);
                        direction.X = (float)Math.Cos(angle);
                        direction.Y = -(float)Math.Sin(angle);
                    }
                    break;
                case ActionType.JUMPING:
                    // For the same facing, jumping takes the opposite diagonal from walking.
                    if (game.thePlayer.Flipped == SpriteEffects.None)
                    {
                        float angle = MathHelper.ToRadians(135);
                        direction.X = (float)Math.Cos(angle);
                        direction.Y = -(float)Math.Sin(angle);
                    }
                    else
                    {
                        float angle = MathHelper.ToRadians(45);
                        direction.X = (float)Math.Cos(angle);
                        direction.Y = -(float)Math.Sin(angle);
                    }
                    break;
                case ActionType.LANDING:
                    // A result of 1 sends the puff at 164°, about (-0.96, -0.28), low to the left.
                    // Any other result uses 16°, its mirror to the right.
                    if (DinoSplode.RandomBetween(1, 2) == 1)
                    {
                        float angle = MathHelper.ToRadians(180-16);
                        direction.X = (float)Math.Cos(angle);
                        direction.Y = -(float)Math.Sin(angle);
                    }
                    else
                    {
                        float angle = MathHelper.ToRadians(16);
                        direction.X = (float)Math.Cos(angle);
                        direction.Y = -(float)Math.Sin(angle);
                    }
                    break;
                // Any other value returns the zero vector.
                default: break;
            }

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // This is added after the base setup, so every dust particle also accelerates by 100
            // toward +X, whatever the action.
            p.acceleration.X += 100;
        }
    }
}
