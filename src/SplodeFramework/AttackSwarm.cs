/*
 * A flying enemy that homes on the player's on-screen position, latches on with a random offset,
 * hits the player on a set attack frame, and bursts into gibs on death. Each Update runs status
 * effects first: tint fade, slow, freeze and timed poison damage. It then calls UpdateBehaviour to
 * set velocity, attachment and animation, advances the animation, and moves with a damped and
 * clamped Verlet step. If attached, it then pins the swarm to the player and rebuilds the
 * collision box. The two methods share state through the inherited velocity, attached,
 * attachedOffset and ectype fields.
 */
#region

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace SplodeFramework
{
    //- When in the view distance shoots off and then attacks you in the face

    public class AttackSwarm : Enemy
    {
        /// <summary>
        /// Fixed stats are assigned before AdjustStats(game), so that call starts from them; the
        /// Ectype is built last, with this instance as its owner.
        /// </summary>
        public AttackSwarm(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            health = 40;
            damage = 2;
            viewDistance = 100;
            attackDistance = 96;
            attackHeight = 128;
            jumpHeight = 2.5f;
            jumpLength = 20;
            attacksTaken = 0;

            // Next(1, 8) returns 1 to 7, so acceleration lies between 0.6 and 1.2.
            acceleration = 0.5f + (randomizer.Next(1, 8)/10.0f);

            // The collision quad is a 64 by 64 box whose top edge sits 32 below position, with
            // corners in clockwise order from the top-left; Update rebuilds the same box after
            // each move.
            collision[0] = position + new Vector2(0, 32);
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 64);
            collision[3] = collision[0] + new Vector2(0, 64);

            AdjustStats(game);

            ectype = new Ectype(game, game.theMenagerie.Swarm, this);
        }

        /// <summary>
        /// These values are cast to int and used as indexes into the archetype's animation list (as
        /// in Kill), so their order must match that list.
        /// </summary>
        public enum CurrentAnimation
        {
            Base,
            Attack,
            Fly,
            Walk
        };

        //- Updates the attack swarm to make it move and fly and such
        public override void Update(Vector2 aRef)
        {
            // Dropping the attachment when the player dies stops the pinning at the end of Update
            // and lets UpdateBehaviour fall back to Fly, unless its range test reattaches the
            // swarm in the same frame.
            if (game.thePlayer != null)
            {
                if (game.thePlayer.IsDead)
                {
                    attached = false;
                }
            }

            // Any tint fades toward white by 5 per channel per frame, and colourCounter snaps it
            // to white after 50 tinted frames. A channel at 0 reaches 255 in 51 steps, and the
            // poison green of 240 reaches it in 3.
            if (ectype.colour != new Color(255, 255, 255))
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

            if (colourCounter == 50)
            {
                ectype.colour = new Color(255, 255, 255);
                colourCounter = 0;
            }

            // A dead swarm drops every status effect and its tint, so no poison damage, smoke or
            // colour change runs after Kill.
            if (isDead)
            {
                poisoned = false;
                frozen = false;
                poisonedCounter = 0;
                poisonSmokeCounter = 0;
                ectype.colour = new Color(255, 255, 255);
            }

            // Slow lasts 40 frames, so the movement code below sees slowCounter values from 1 to
            // 39.
            if (slowed)
            {
                slowCounter++;

                if (slowCounter >= 40)
                {
                    slowed = false;
                    slowCounter = 0;
                }
            }

            if (frozen)
            {
                frozenCounter++;
                // The freeze length is read from the player each frame, so a change to
                // FreezingDuration also affects swarms that are already frozen.
                if (frozenCounter >= game.thePlayer.FreezingDuration)
                {
                    frozen = false;
                    frozenCounter = 0;
                }
            }

            // Poison lasts 600 frames. The counter is incremented before the test, so damage lands
            // on frames 1 to 80 and then in four 21-frame windows (180-200, 300-320, 420-440,
            // 540-560). Each of those frames deals AcidDOTDamage and forces the green tint.
            if (poisoned)
            {
                poisonedCounter++;

                if (poisonedCounter <= 600 && !isDead)
                {
                    if (
                        (poisonedCounter >= 0 && poisonedCounter <= 80) ||
                        (poisonedCounter >= 180 && poisonedCounter <= 200) ||
                        (poisonedCounter >= 300 && poisonedCounter <= 320) ||
                        (poisonedCounter >= 420 && poisonedCounter <= 440) ||
                        (poisonedCounter >= 540 && poisonedCounter <= 560))
                    {
                        health -= (short) (game.thePlayer.AcidDOTDamage);

                        poisonSmokeCounter++;

                        ectype.colour.G = 240;
                        if (ectype.colour.R != 0)
                        {
                            ectype.colour.R = 0;
                        }

                        if (ectype.colour.B != 0)
                        {
                            ectype.colour.B = 0;
                        }

                        // Acid smoke is emitted once every 10 damaging frames, at a point above
                        // and to the right of position.
                        if (poisonSmokeCounter == 10)
                        {
                            game.theParticleManager.acidSmoke.AddParticles(position + new Vector2(30, -60));
                            poisonSmokeCounter = 0;
                        }

                        // Poison can kill; Kill sets isDead, and the outer test needs !isDead, so
                        // later ticks stop.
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

            // Behaviour runs after the status effects and before movement, so the velocity and
            // attachment it sets are used by the position step in this same call.
            UpdateBehaviour();

            // Green and blue recover by a further 3 per frame, capped at 255; red relies only on
            // the fade above.
            if (ectype.colour.G != 255)
            {
                ectype.colour.G = (byte)Math.Min(255, ectype.colour.G + 3);
            }

            if (ectype.colour.B != 255)
            {
                ectype.colour.B = (byte)Math.Min(255, ectype.colour.B + 3);
            }

            ectype.NextFrame();

            // A dead swarm still animates but no longer moves or updates its collision box.
            if (isDead)
            {
                return;
            }

            // The damped Verlet step is new = pos + 0.998 * (pos - prev) + velocity, so nearly all
            // of last frame's motion carries over.
            float dampingX = 1.998f;
            float dampingY = 1.998f;
            Vector2 maxStep = new Vector2(75, 50);
            Vector2 newPosition = new Vector2(0, 0);

            Vector2 step = new Vector2();

            // These divisions stack. At slowCounter 5 all four apply and velocity.X is divided by
            // 24; at 15 it is divided by 6, at 25 by 2, and at 35 it is unchanged.
            if (slowed)
            {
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

            // step is the displacement this frame would produce, and each axis is clamped to
            // maxStep by subtracting the excess. Example: step.X = 90 with maxStep.X = 75 gives
            // newPosition.X = position.X + 75.
            step.X = dampingX*position.X - (dampingX - 1)*prevPosition.X + Velocity.X - position.X;
            step.Y = dampingY*position.Y - (dampingY - 1)*prevPosition.Y + Velocity.Y - position.Y;

            if (step.Y > maxStep.Y)
            {
                newPosition.Y = dampingY*position.Y - (dampingY - 1)*prevPosition.Y + Velocity.Y - (step.Y - maxStep.Y);
            }
            else if (step.Y < -maxStep.Y)
            {
                newPosition.Y = dampingY*position.Y - (dampingY - 1)*prevPosition.Y + Velocity.Y - (step.Y + maxStep.Y);
            }
            else
            {
                newPosition.Y = dampingY*position.Y - (dampingY - 1)*prevPosition.Y + Velocity.Y;
            }

            if (step.X > maxStep.X)
            {
                newPosition.X = dampingX*position.X - (dampingX - 1)*prevPosition.X + Velocity.X - (step.X - maxStep.X);
            }
            else if (step.X < -maxStep.X)
            {
                newPosition.X = dampingX*position.X - (dampingX - 1)*prevPosition.X + Velocity.X - (step.X + maxStep.X);
            }
            else
            {
                newPosition.X = dampingX*position.X - (dampingX - 1)*prevPosition.X + Velocity.X;
            }

            prevPosition = position;
            position = newPosition;

            // Velocity is rebuilt by UpdateBehaviour every frame, so nothing builds up across
            // calls.
            velocity.X = 0;
            velocity.Y = 0;

            // While attached, the integrated position is replaced by the player's screen point
            // converted to world space by subtracting worldRef. That point is screen centre
            // 640,360, or the camera-locked position raised by 64. The offset chosen on attaching
            // is then added.
            if (attached)
            {
                if (!game.thePlayer.cameraLocked)
                {
                    position = new Vector2(640, 360) - game.worldRef + attachedOffset;
                }
                else
                {
                    position = game.thePlayer.cameraLockedPosition - new Vector2(0, 64) - game.worldRef + attachedOffset;
                }
            }

            //Collision Vectors
            collision[0] = position + new Vector2(0, 32);
            // This 64 by 64 box overwrites the 32 by 32 one set in UpdateBehaviour, so it is the
            // box left in place after Update.
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 64);
            collision[3] = collision[0] + new Vector2(0, 64);
        }

        //- This method handles updating the behaviour of attack swarm
        protected override void UpdateBehaviour()
        {
            // A collision flagged last frame becomes a jump this frame; the flag is then cleared,
            // so it must be raised again for another jump.
            if (isColliding)
            {
                isJumping = true;
            }

            isColliding = false;

            if (currentCycle == CurrentCycle.Patrolling)
            {
                // worldRef.X cancels out, so chasing starts once position.X >= -viewDistance,
                // which is -100 with the constructor's value.
                if (game.worldRef.X <= position.X + game.worldRef.X + viewDistance)
                {
                    currentCycle = CurrentCycle.Chasing;
                }
            }
            else
            {
                // Horizontal thrust follows currentDirection, except while the Attack animation
                // plays.
                if (ectype.currentAnimation != (int) CurrentAnimation.Attack)
                {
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
            }

            if (IsJumping)
            {
                isJumping = false;
                isColliding = false;
                EnemyJump();
            }

            // The velocity is aimed from the swarm's screen position toward the player's screen
            // point and scaled by 0.0001, so it adds very little to the carried-over motion.
            if (!game.thePlayer.cameraLocked)
            {
                Velocity = new Vector2(640, 360) - (position + game.worldRef);
            }
            else
            {
                Velocity = game.thePlayer.cameraLockedPosition - (position + game.worldRef);
            }

            Velocity.Normalize();
            Velocity *= 0.0001f;

            // The swarm attaches when it is within attackDistance (96) horizontally and
            // attackHeight (128) vertically of the player's screen point. The offset (-32 to 31 on
            // each axis) and a shake of 3 are set only on the first attaching frame.
            if (!game.thePlayer.cameraLocked)
            {
                if (Math.Abs(position.X + game.worldRef.X - 640) < attackDistance &&
                    Math.Abs(position.Y + game.worldRef.Y - 360) < attackHeight)
                {
                    Random rand = new Random();

                    velocity = Vector2.Zero;

                    if (!attached)
                    {
                        attachedOffset = new Vector2(rand.Next(0, 64) - 32, rand.Next(0, 64) - 32);

                        shakeCounter = 3;
                    }

                    attached = true;
                }
            }
            else
            {
                if (Math.Abs(position.X + game.worldRef.X - game.thePlayer.cameraLockedPosition.X) < attackDistance &&
                    Math.Abs(position.Y + game.worldRef.Y - game.thePlayer.cameraLockedPosition.Y) < attackHeight)
                {
                    Random rand = new Random();

                    velocity = Vector2.Zero;

                    if (!attached)
                    {
                        attachedOffset = new Vector2(rand.Next(0, 64) - 32, rand.Next(0, 64) - 32);

                        shakeCounter = 3;
                    }

                    attached = true;
                }
            }


            // On attaching, the Attack animation restarts from frame 0, and the player is hit
            // whenever frame 9 is current, so the hit rate follows that animation's frame timing.
            if (attached)
            {
                if (ectype.currentAnimation != (int) CurrentAnimation.Attack)
                {
                    ectype.currentAnimation = (int) CurrentAnimation.Attack;
                    ectype.currentFrame = 0;
                }

                if (ectype.currentFrame == 9)
                {
                    AttackPlayer();
                }
            }
            else
            {
                // The switch back to Fly waits until the current animation is on frame 0, so an
                // attack already under way finishes its cycle first.
                if (ectype.currentAnimation != (int) CurrentAnimation.Fly)
                {
                    if (ectype.currentFrame == 0)
                    {
                        ectype.currentFrame = 0;
                        ectype.currentAnimation = (int) CurrentAnimation.Fly;
                    }
                }
            }


            //Collision Vectors

            collision[0] = position - new Vector2(0, 32);
            // This is a 32 by 32 box above position, kept only until Update replaces it after
            // movement.
            collision[1] = collision[0] + new Vector2(32, 0);
            collision[2] = collision[0] + new Vector2(32, 32);
            collision[3] = collision[0] + new Vector2(0, 32);
        }


        public override void Kill(ref List<Enemy> destroyList)
        {
            // isDead is set first, so Update stops moving this swarm; death then awards
            // experience, plays the cue, spawns gibs, queues removal and checks achievements.
            isDead = true;

            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;

            game.soundBank.PlayCue("squish");

            // One gib is made for each non-null texture in each joint group, placed at that
            // joint's position in the current frame with X mirrored. Launch velocity is Next() %
            // 25 - 12 on X (-12 to 12) and Next() % 25 - 25 on Y (-25 to -1), so gibs fly upward.
            for (int i = 0; i < ectype.jointSpriteGroupList.Count; i++)
            {
                if (ectype.jointSpriteGroupList[i].texture1 != null)
                {
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture1,
                                             position +
                                             new Vector2(
                                                 -ectype.archetype.animationList[ectype.currentAnimation].frameList[
                                                      ectype.currentFrame].jointInfoList[i].position.X,
                                                 ectype.archetype.animationList[ectype.currentAnimation].frameList[
                                                     ectype.currentFrame].jointInfoList[i].position.Y),
                                             new Vector2(ectype.archetype.random.Next()%25 - 12,
                                                         ectype.archetype.random.Next()%25 - 25),
                                             ectype.archetype.random, game));
                }

                if (ectype.jointSpriteGroupList[i].texture2 != null)
                {
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture2,
                                             position +
                                             new Vector2(
                                                 -ectype.archetype.animationList[ectype.currentAnimation].frameList[
                                                      ectype.currentFrame].jointInfoList[i].position.X,
                                                 ectype.archetype.animationList[ectype.currentAnimation].frameList[
                                                     ectype.currentFrame].jointInfoList[i].position.Y),
                                             new Vector2(ectype.archetype.random.Next()%25 - 12,
                                                         ectype.archetype.random.Next()%25 - 25),
                                             ectype.archetype.random, game));
                }

                if (ectype.jointSpriteGroupList[i].texture3 != null)
                {
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture3,
                                             position +
                                             new Vector2(
                                                 -ectype.archetype.animationList[ectype.currentAnimation].frameList[
                                                      ectype.currentFrame].jointInfoList[i].position.X,
                                                 ectype.archetype.animationList[ectype.currentAnimation].frameList[
                                                     ectype.currentFrame].jointInfoList[i].position.Y),
                                             new Vector2(ectype.archetype.random.Next()%25 - 12,
                                                         ectype.archetype.random.Next()%25 - 25),
                                             ectype.archetype.random, game));
                }
            }

            // The enemy is only queued in destroyList here, not removed at once.
            destroyList.Add(this);
            game.thePlayer.EnemiesKilled += 1;

            // The three checks are: killed while the player is airborne, killed while the player
            // has 1 to 10 health, and attacksTaken equal to 1.
            if (!game.thePlayer.IsOnGround)
            {
                game.achManager.achievements[(int)AchievementManager.Achievements.Airstrike].Achieve();
            }

            if (game.thePlayer.Health <= 10 && game.thePlayer.Health > 0)
            {
                game.achManager.achievements[(int)AchievementManager.Achievements.RunForYourLife].Achieve();
            }

            if (attacksTaken == 1)
            {
                game.achManager.achievements[(int)AchievementManager.Achievements.CatByTheNuts].Achieve();
            }
        }
    }
}
