/*
 * Implements a small melee enemy that idles until triggered, then walks toward the player, jumps
 * after bumping into something, and stops to play an attack that hurts the player on one frame.
 * UpdateBehaviour makes these choices each update from the fields shared with Enemy: position,
 * velocity, the ectype animation state and the collision corners. Kill handles a death. It pays
 * out experience, then either bursts the body into gibs and queues it for removal or plays a death
 * cry, and finally checks the kill achievements.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class LeelaMinion : Enemy
    {
        #region Constructor
        public LeelaMinion(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            // Next(4, 8) returns 4 to 7, so each minion gets initialSpeed plus 0.4 to 0.7 as its
            // per-update speed gain, which spreads a group out.
            acceleration = initialSpeed + randomizer.Next(4,8) / 10.0f;
            // The four corners run clockwise from the top-left of a 64 by 128 box.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
            AdjustStats(game);
            ectype = new Ectype(game, game.theMenagerie.Caveman, this);
            // These are set after AdjustStats, so they override whatever it assigned: no
            // experience and 1 health.
            experiencePoints = 0;
            health = 1.0f;
        }
        #endregion

        #region Functionality
        protected override void UpdateBehaviour()
        {
            if (isDead == false)
            {
                // A collision seen since the last update becomes a jump request. isColliding is
                // then cleared, so the next collision has to be reported afresh.
                if (isColliding)
                    isJumping = true;
                isColliding = false;
                if (currentCycle == CurrentCycle.Idling)
                {
                    // Subtracting worldRef.X from both sides, this holds whenever position.X +
                    // viewDistance is at least 0. Nothing here ever sets the minion back to Idling
                    // once it is Chasing.
                    if (game.worldRef.X <= position.X + game.worldRef.X + viewDistance) //Left
                    {
                        currentCycle = CurrentCycle.Chasing;
                    }
                }
                else
                {
                    // Walking speed builds only while the minion is not attacking, and the
                    // velocity is zeroed further down while in attack range.
                    if (ectype.currentAnimation != (int)CurrentAnimation.Attack)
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

                // Both flags are cleared before EnemyJump, so one collision gives one jump.
                if (IsJumping)
                {
                    isJumping = false;
                    isColliding = false;
                    EnemyJump();
                }

                // Distances compare the screen position (position plus worldRef) with the player's
                // camera-locked position. Beyond ViewDistance to the right the minion turns left,
                // and beyond it to the left it turns right. Inside that band it faces left.
                if (position.X + game.worldRef.X > game.thePlayer.cameraLockedPosition.X + ViewDistance)
                    currentDirection = Direction.Left;
                else if (position.X + game.worldRef.X < game.thePlayer.cameraLockedPosition.X - ViewDistance)
                    currentDirection = Direction.Right;
                else
                    currentDirection = Direction.Left;



                // An attack starts only when the player is within attackDistance horizontally and
                // attackHeight vertically. The animation restarts only if it is not already
                // attacking, and damage lands when the attack animation reaches frame 14.
                if (Math.Abs(position.X + game.worldRef.X - game.thePlayer.cameraLockedPosition.X) < attackDistance && Math.Abs(position.Y + game.worldRef.Y - game.thePlayer.cameraLockedPosition.Y) < attackHeight)
                {
                    velocity.X = 0;
                    if (ectype.currentAnimation != (int)CurrentAnimation.Attack)
                    {
                        ectype.currentAnimation = (int)CurrentAnimation.Attack;
                        ectype.currentFrame = 0;
                    }
                    if (ectype.currentFrame == 14)
                        AttackPlayer();

                }
                else if (ectype.currentAnimation != (int)CurrentAnimation.Walk && ectype.currentFrame == 0)
                {
                    ectype.currentFrame = 0;
                    ectype.currentAnimation = (int)CurrentAnimation.Walk;
                }
                // The box is rebuilt every update with its top 48 pixels above position.
                collision[0] = position - new Vector2(0, 48);
                collision[1] = collision[0] + new Vector2(64, 0);
                collision[2] = collision[0] + new Vector2(64, 128);
                collision[3] = collision[0] + new Vector2(0, 128);
            }
            //Animate deaths
            else
                ectype.currentAnimation = (int)CurrentAnimation.Death;
        }

        /// <summary>
        /// Every call awards experience and marks the minion dead. Only the exploding path adds it
        /// to destroyList. A minion killed normally stays in the list, and UpdateBehaviour switches
        /// it to the Death animation.
        /// </summary>
        public override void Kill(ref List<Enemy> destroyList)
        {
            // ExperienceHolder keeps the amount just awarded, while CurrentExperience accumulates
            // it.
            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;
            isDead = true;
            // Overkill turns the death into an explosion: health of -10 or below sets exploding,
            // which may already have been set elsewhere.
            if (health <= -10)
                exploding = true;
            if (exploding && isDead)
            {
                // The emitter sits at the minion's screen position against a fixed listener point,
                // so the cue is positioned by where the minion is on screen.
                AudioListener listener = new AudioListener();
                listener.Position = new Vector3(640, 360, 0);
                AudioEmitter emitter = new AudioEmitter();
                emitter.Position = new Vector3(position + game.worldRef, 0);
                game.soundBank.PlayCue("squish", listener, emitter);
                // For each joint, each of its three textures that is set becomes a gib. The gib is
                // placed at the joint's offset in the current animation frame, with the X offset
                // mirrored. It is thrown with X speed -12 to 12 and Y speed -25 to -1, because
                // Random.Next() is never negative and % 25 gives 0 to 24.
                for (int i = 0; i < ectype.jointSpriteGroupList.Count; i++)
                {
                    if (ectype.jointSpriteGroupList[i].texture1 != null)
                    {
                        game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture1, position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, +ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y), new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25), ectype.archetype.random, game));
                    }

                    if (ectype.jointSpriteGroupList[i].texture2 != null)
                    {
                        game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture2, position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, +ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y), new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25), ectype.archetype.random, game));
                    }

                    if (ectype.jointSpriteGroupList[i].texture3 != null)
                    {
                        game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture3, position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, +ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y), new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25), ectype.archetype.random, game));
                    }
                }
                destroyList.Add(this);
            }
            else
            {
                AudioListener listener = new AudioListener();
                listener.Position = new Vector3(640, 360, 0);
                AudioEmitter emitter = new AudioEmitter();
                emitter.Position = new Vector3(position + game.worldRef, 0);
                game.soundBank.PlayCue("cavemanDeath", listener, emitter);
            }
            // Unless the animation is already on frame 29, the frame restarts at 0, so the Death
            // animation set by UpdateBehaviour plays from its start.
            if (ectype.currentFrame != 29)
                ectype.currentFrame = 0;
            //Achievements
            game.thePlayer.EnemiesKilled++;
            // The kill count is raised before these checks, so the 100th kill itself earns
            // Meatball. The other checks award achievements for a kill while the player is
            // airborne, while the player's health is above 0 and at most 10, or when the minion
            // had taken exactly one attack.
            if (game.thePlayer.IsOnGround == false)
                game.achManager.achievements[(int)AchievementManager.Achievements.Aerialist].Achieve();
            if (game.thePlayer.Health <= 10 && game.thePlayer.Health > 0)
                game.achManager.achievements[(int)AchievementManager.Achievements.FreeRunner].Achieve();
            if (attacksTaken == 1)
                game.achManager.achievements[(int)AchievementManager.Achievements.FirstCut].Achieve();
            if (game.thePlayer.EnemiesKilled >= 100)
                game.achManager.achievements[(int)AchievementManager.Achievements.Meatball].Achieve();
        }
        #endregion

        #region Constants
        /// <summary>
        /// These values index ectype.archetype.animationList, as in the gib code, so their order
        /// has to match that archetype's animations.
        /// </summary>
        public enum CurrentAnimation
        {
            Base, Idle, IdleToWalk, Walk, Attack, Flail, Throw, Death
        }
        #endregion
    }
}
