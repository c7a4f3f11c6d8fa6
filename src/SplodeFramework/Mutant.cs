/*
 * A ground enemy that heads toward the player's screen column, stops within range to play its
 * attack animation and strike on frame 14, and bursts into gibs on death. UpdateBehaviour turns
 * collisions into jumps and switches from patrolling to chasing. It also adds thrust, picks the
 * next direction, handles the attack or moving animation and rebuilds the collision box. The
 * constructor sets only acceleration and the first collision box; other stats are left to the base
 * constructor and AdjustStats.
 */
#region USINGZ

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace SplodeFramework
{
    //- Mutant the riffraff enemy

    public class Mutant : Enemy
    {
        public Mutant(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            // Next(11, 17) returns 11 to 16, so acceleration is initialSpeed plus 1.1 to 1.6.
            acceleration = initialSpeed + (randomizer.Next(11, 17)/10.0f);
            // This first 64 by 128 box starts at pos + worldRef; UpdateBehaviour later rebuilds it
            // from position alone, 48 higher.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);

            AdjustStats(game);

            ectype = new Ectype(game, game.theMenagerie.Mutant, this);
        }

        //- Used to determine what animation they are using
        public enum CurrentAnimation
        {
            /// <summary>
            /// These values are cast to int and used as indexes into the archetype's animation
            /// list, so their order must match it. IdleToWalk serves as the attack animation and
            /// Jumping as the moving one.
            /// </summary>
            Walking,
            Idle,
            Dead,
            Jumping,
            IdleToWalk,
            Attacking,
        };

        protected override void UpdateBehaviour()
        {
            // A collision flagged last frame becomes a jump this frame, and the flag is cleared
            // until it is raised again.
            if (isColliding)
            {
                isJumping = true;
            }

            isColliding = false;

            // While patrolling, start chasing once the player is within view distance
            // While chasing, move in the direction specified by currentDirection

            if (currentCycle == CurrentCycle.Patrolling)
            {
                // worldRef.X cancels out, so chasing starts once position.X >= -viewDistance.
                if (game.worldRef.X <= position.X + game.worldRef.X + viewDistance)
                {
                    currentCycle = CurrentCycle.Chasing;
                }
            }
            else
            {
                // No thrust is added while IdleToWalk plays, so the mutant stands still during its
                // attack.
                if (ectype.currentAnimation != (int) CurrentAnimation.IdleToWalk)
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

            // Jump if zombie is set to jump
            if (IsJumping)
            {
                isJumping = false;
                isColliding = false;
                EnemyJump();
            }

            #region Patrolling

            // Direction is chosen after the thrust above, so it takes effect next frame. Within
            // ViewDistance of screen x 640 on either side it heads left, so it turns right only
            // when it is farther left than that.
            if (position.X + game.worldRef.X > 640 + ViewDistance)
            {
                currentDirection = Direction.Left;
            }
            else if (position.X + game.worldRef.X < 640 - ViewDistance)
            {
                currentDirection = Direction.Right;
            }
            else
            {
                currentDirection = Direction.Left;
            }

            //Attack

            if (Math.Abs(position.X + game.worldRef.X - 640) < attackDistance &&
                Math.Abs(position.Y + game.worldRef.Y - 360) < attackHeight)
            {
                // In range of screen centre (640,360), horizontal velocity is zeroed and
                // IdleToWalk restarts from frame 0 once; AttackPlayer is then called whenever
                // frame 14 is current.
                velocity.X = 0;

                if (ectype.currentAnimation != (int) CurrentAnimation.IdleToWalk)
                {
                    ectype.currentAnimation = (int) CurrentAnimation.IdleToWalk;
                    ectype.currentFrame = 0;
                }

                if (ectype.currentFrame == 14)
                {
                    AttackPlayer();
                }
            }
            else
            {
                // Out of range, Jumping takes over only when the current animation is on frame 0,
                // so an attack cycle already under way finishes first.
                if (ectype.currentAnimation != (int) CurrentAnimation.Jumping)
                {
                    if (ectype.currentFrame == 0)
                    {
                        ectype.currentFrame = 0;
                        ectype.currentAnimation = (int) CurrentAnimation.Jumping;
                    }
                }
            }

            #endregion

            //Collision Vectors

            collision[0] = position - new Vector2(0, 48);
            // The box is 64 wide and 128 tall, with its top edge 48 above position.
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
        }


        //- Handles the Mutant dying
        public override void Kill(ref List<Enemy> destroyList)
        {
            // isDead is set first; experience, the cue, gibs from the current frame's joints,
            // removal through destroyList and the achievement checks follow.
            isDead = true;

            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;

            game.soundBank.PlayCue("squish");

            // Each non-null joint texture becomes a gib at its mirrored joint position, launched
            // with X from -12 to 12 and Y from -25 to -1.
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

            destroyList.Add(this);
            game.thePlayer.EnemiesKilled += 1;

            // These are the airborne-player, 1-to-10-health and attacksTaken-equals-1
            // achievements.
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
