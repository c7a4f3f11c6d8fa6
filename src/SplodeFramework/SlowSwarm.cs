/*
 * A small enemy that drifts toward the screen centre and, on reaching it, pins itself there at a
 * small random offset and slows the player. Update runs in order: it detaches if the player is
 * dead, fades any tint toward white and ticks the slow, freeze and poison timers. It then runs
 * UpdateBehaviour for steering and attachment, advances the animation and, if still alive,
 * integrates gravity and velocity into position with the per-update step clamped. Velocity is
 * zeroed after every step, so momentum lives only in position minus prevPosition. Kill scatters
 * the sprite's textures as gibs and awards experience and achievements.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class SlowSwarm : Enemy
    {
        public SlowSwarm(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            health = 40f;
            damage = 5;
            viewDistance = 100;
            // The swarm attaches once it is within 96 pixels of the screen centre horizontally and
            // 128 vertically.
            attackDistance = 64 * 1 + 32;
            attackHeight = 128;
            jumpHeight = 2.5f;
            jumpLength = 20;
            attacksTaken = 0;
            // Next(1, 8) gives 1 to 7, so acceleration runs from 0.2 to 0.8 per update of
            // steering.
            acceleration = 0.1f + randomizer.Next(1, 8) / 10f;

            // A 64-square box whose top edge sits 32 below position; Update rebuilds the same
            // shape every update.
            collision[0] = position + new Vector2(0, 32);
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 64);
            collision[3] = collision[0] + new Vector2(0, 64);
            AdjustStats(game);
            ectype = new Ectype(game, game.theMenagerie.Swarm, this);
        }

        public override void Update(Vector2 aRef)
        {
            if (game.thePlayer != null)
            {
                if (game.thePlayer.IsDead == true)
                {
                    // A dead player releases the swarm so it steers normally again.
                    attached = false;
                }
            }

            // Any non-white tint brightens by 5 per channel per update; poison's red of 0 would
            // need 51 updates to reach 255, but colourCounter forces white at 50.
            if (ectype.colour != new Color(255, 255, 255))//color lock
            {
                colourCounter++;
                if (ectype.colour.R != 255)
                {
                    ectype.colour.R += 5;
                }
                if (ectype.colour.B != 255)
                {
                    ectype.colour.B += 5;
                }
                if (ectype.colour.G != 255)
                {
                    ectype.colour.G += 5;
                }
            }
            // colourCounter is reset only here, so it builds up across separate tints until it
            // reaches 50.
            if (colourCounter == 50)
            {
                ectype.colour = new Color(255, 255, 255);
                colourCounter = 0;
            }

            if (isDead == true)
            {
                poisoned = false;
                frozen = false;
                poisonedCounter = 0;
                poisonSmokeCounter = 0;
                ectype.colour = new Color(255, 255, 255);
            }

            // A slow lasts 40 updates, and the counter value also picks the velocity divisor in
            // the physics step below.
            if (slowed == true)
            {
                slowCounter++;
                if (slowCounter >= 40)
                {
                    slowed = false;
                    slowCounter = 0;
                }
            }

            if (frozen == true)
            {
                frozenCounter++;
                // The freeze length is read from the player's FreezingDuration on each update, so
                // game.thePlayer must be non-null while frozen.
                if (frozenCounter >= game.thePlayer.FreezingDuration)
                {
                    frozen = false;
                    frozenCounter = 0;
                }
            }


            if (poisoned == true)
            {
                // Within the 600-update poison, damage lands on counts 1-80, 180-200, 300-320,
                // 420-440 and 540-560; each tick subtracts AcidDOTDamage cast to short, dropping
                // any fraction.
                poisonedCounter++;
                if (poisonedCounter <= 600 && isDead == false)
                {
                    if (poisonedCounter >= 0 && poisonedCounter <= 80 || poisonedCounter >= 180 && poisonedCounter <= 200 || poisonedCounter >= 300 && poisonedCounter <= 320 ||
                        poisonedCounter >= 420 && poisonedCounter <= 440 || poisonedCounter >= 540 && poisonedCounter <= 560)
                    {
                        health -= (short)game.thePlayer.AcidDOTDamage;
                        poisonSmokeCounter++;
                        // Each damaging update sets the tint to green 240 with red and blue
                        // zeroed, which the fades undo once the window ends.
                        ectype.colour.G = 240;
                        if (ectype.colour.R != 0)
                        {
                            ectype.colour.R = 0;
                        }
                        if (ectype.colour.B != 0)
                        {
                            ectype.colour.B = 0;
                        }
                        // Acid smoke spawns on every 10th damaging update, 30 pixels right of and
                        // 60 above position.
                        if (poisonSmokeCounter == 10)
                        {
                            game.theParticleManager.acidSmoke.AddParticles(position + new Vector2(30, -60));
                            poisonSmokeCounter = 0;
                        }
                        if (health <= 0)
                        {
                            Kill(ref game.destroyList);
                        }
                    }
                    if (poisonedCounter == 600)
                    {
                        poisoned = false;
                        poisonedCounter = 0;
                    }
                }
            }

            UpdateBehaviour();
            // Runs after UpdateBehaviour, so poison's green tint relaxes by 3 per frame on top of
            // the 5-per-frame fade above, stopping at 255.
            if (ectype.colour.G != 255)//color fix
            {
                ectype.colour.G = (byte)Math.Min(255, ectype.colour.G + 3);
            }
            if (ectype.colour.B != 255)//color fix
            {
                ectype.colour.B = (byte)Math.Min(255, ectype.colour.B + 3);
            }
            ectype.NextFrame();

            // A dead swarm stops here, skipping gravity and movement.
            if (isDead == true)
            {
                return;
            }
            if (game.lowGrav == false)
            {

                velocity.Y += DinoSplode.GRAVITY;

            }
            else
            {
                velocity.Y += DinoSplode.LOWGRAVITY;
            }
            // Verlet-style step: new = pos + (pos - prev) * factor + velocity, with drag as the
            // horizontal carry-over.
            float drag = 2 * friction;
            // Elasticity 2 makes the vertical step position + (position - prevPosition) +
            // velocity, carrying over all of the last update's vertical motion.
            float elasticity = 2;
            // Movement per update is capped at 75 pixels horizontally and 50 vertically.
            float MaxExtentX = 75;
            float MaxExtentY = 50;
            Vector2 tempPos = new Vector2(0, 0);
            Vector2 extent;

            if (slowed == true)//slow script        
            {
                // These tests cascade, so the divisors multiply: below 10 velocity.X is divided by
                // 24, from 10 to 19 by 6, from 20 to 29 by 2, and from 30 to 39 it is unchanged.
                if (slowCounter < 10)
                {
                    velocity.X /= 4;
                }
                if (slowCounter < 20)
                {
                    velocity.X /= 3;
                }
                if (slowCounter < 30)
                {
                    velocity.X /= 2;
                }
                if (slowCounter < 40)
                {
                    velocity.X /= 1;
                }
            }

            // extent is the displacement this step would make before clamping.
            extent.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X - position.X;
            extent.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y - position.Y;

            // Any excess over the cap is subtracted: with y 100, prevY 40 and velocity 1, extent
            // is 61, so tempPos.Y is 161 - 11 = 150, a move of exactly 50.
            if (extent.Y > MaxExtentY)
            {
                tempPos.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y - (extent.Y - MaxExtentY);
            }
            else if (extent.Y < -MaxExtentY)
            {
                tempPos.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y - (extent.Y + MaxExtentY);
            }
            else
            {
                tempPos.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y;
            }


            if (extent.X > MaxExtentX)
            {
                tempPos.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X - (extent.X - MaxExtentX);
            }
            else if (extent.X < -MaxExtentX)
            {
                tempPos.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X - (extent.X + MaxExtentX);
            }
            else
            {
                tempPos.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X;
            }

            // prevPosition takes the old position before it is replaced, keeping the difference
            // that carries momentum into the next update.
            prevPosition = position;
            position = tempPos;
            // Gravity and steering are added afresh each update, so velocity never accumulates
            // across updates.
            velocity.X = 0;
            velocity.Y = 0;

            if (attached == true)
            {
                // An attached swarm overrides the physics result with a fixed screen spot, the
                // centre minus (64, 64) plus attachedOffset, converted to world coordinates by
                // subtracting worldRef.
                position = new Vector2(DinoSplode.SCREEN_WIDTH / 2, DinoSplode.SCREEN_HEIGHT / 2) - new Vector2(64, 64) - game.worldRef + attachedOffset;
            }
            collision[0] = position + new Vector2(0, 32);
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 64);
            collision[3] = collision[0] + new Vector2(0, 64);
        }

        protected override void UpdateBehaviour()
        {
            // A collision flagged in the last update triggers a jump in this one.
            if (isColliding)
            {
                isJumping = true;
                isColliding = false;
            }
            else
            {
                isColliding = false;
            }
            if (currentCycle == CurrentCycle.Idling)
            {
                // worldRef.X appears on both sides, so this reduces to position.X >=
                // -viewDistance; any position.X of -100 or more starts the chase.
                if (game.worldRef.X <= position.X + game.worldRef.X + viewDistance)
                {
                    currentCycle = CurrentCycle.Chasing;
                }
            }

            else if (ectype.currentAnimation != 1)
            {
                // Steering is skipped while animation 1 plays. It uses the direction chosen in the
                // previous update, because the direction is only recomputed below.
                if (currentDirection == Direction.Left)
                {
                    flipped = SpriteEffects.FlipHorizontally;
                    velocity.X -= acceleration;
                }
                else if (currentDirection == Direction.Right)
                {
                    flipped = SpriteEffects.None;
                    velocity.X += acceleration;
                }
            }

            if (IsJumping)
            {
                isJumping = false;
                isColliding = false;
                EnemyJump();
            }
            // Direction comes from the screen X, position.X + worldRef.X: more than viewDistance
            // right of centre steers left, more than viewDistance left of centre steers right, and
            // inside that band it defaults to left.
            if (position.X + game.worldRef.X > DinoSplode.SCREEN_WIDTH / 2 + ViewDistance)
            {
                currentDirection = (Direction.Left);
            }
            else if (position.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH / 2 - ViewDistance)
            {
                currentDirection = (Direction.Right);
            }
            else
            {
                currentDirection = Direction.Left;
            }

            //attack range
            if ((Math.Abs(position.X + game.worldRef.X - DinoSplode.SCREEN_WIDTH / 2) < attackDistance) &&
                (Math.Abs(position.Y + game.worldRef.Y - (DinoSplode.SCREEN_HEIGHT / 2)) < attackHeight))
            {
                // The offset is chosen only on first attachment, as Next(0, 20) - 10 per axis (-10
                // to 9), together with a shakeCounter of 3; velocity is cleared on every update
                // spent in range.
                Random theInitialRandomizer = new Random();
                velocity = Vector2.Zero;
                if (attached == false)
                {                    
                    attachedOffset = new Vector2((theInitialRandomizer.Next(0, 20) - 10), (theInitialRandomizer.Next(0, 20) - 10));
                    shakeCounter = 3;
                }
                attached = true;
            }

            if (attached == true)
            {
                if (ectype.currentAnimation != 1)
                {
                    ectype.currentAnimation = 1;
                    ectype.currentFrame = 0;
                }
                // The player is slowed on every update in which animation 1 shows frame 9.
                if (ectype.currentFrame == 9)
                {
                    game.thePlayer.Slowed = true;                    
                }
            }

            // When this runs from Update, this half-size box is replaced by the 64-square box at
            // the end of that method.
            collision[0] = position - new Vector2(0, 32);
            collision[1] = collision[0] + new Vector2(64 / 2, 0);
            collision[2] = collision[0] + new Vector2(64 / 2, 64 / 2);
            collision[3] = collision[0] + new Vector2(0, 32);
        }

        public override void Kill(ref List<Enemy> destroyList)
        {
            // Death is handled here without calling base.Kill: the swarm is marked dead, grants
            // experience, plays the cue, gibs, queues itself on destroyList and checks
            // achievements.
            isDead = true;
            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;
            game.soundBank.PlayCue("squish");
            // Each joint sprite group gives up to three gibs, one per non-null texture, placed at
            // position plus that joint's current-frame offset with X negated; each is launched at
            // -12 to 12 horizontally and -25 to -1 vertically.
            for (int i = 0; i < ectype.jointSpriteGroupList.Count; i++)
            {
                if (ectype.jointSpriteGroupList[i].texture1 != null)
                {
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture1, position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y), new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25), ectype.archetype.random, game));
                }
                if (ectype.jointSpriteGroupList[i].texture2 != null)
                {
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture2, position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y), new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25), ectype.archetype.random, game));
                }
                if (ectype.jointSpriteGroupList[i].texture3 != null)
                {
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture3, position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y), new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25), ectype.archetype.random, game));
                }
            }
            destroyList.Add(this);
            game.thePlayer.EnemiesKilled += 1;
            if (game.thePlayer.IsOnGround == false)
            {
                game.achManager.achievements[0].Achieve(); //killed while the player is mid-air
            }
            // Achievement 6 requires the player to be alive with 10 health or less.
            if (game.thePlayer.Health <= 10 && game.thePlayer.Health > 0)
            {
                game.achManager.achievements[6].Achieve();
            }
            // Achievement 2 requires attacksTaken to be exactly 1.
            if (attacksTaken == 1)
            {
                game.achManager.achievements[2].Achieve();
            }

        }

        /// <summary>
        /// Members take the values 0 to 3 in order, so Attack equals the animation index 1 used
        /// while attached.
        /// </summary>
        public enum CurrentAnimation
        {
            Base, Attack, Fly, Walk
        }

    }
}
