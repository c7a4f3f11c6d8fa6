/*
 * A Caveman is a walking melee enemy. Once triggered it walks toward screen point (640, 360),
 * where the player is measured, stops and plays its attack animation when close, and calls
 * AttackPlayer on frame 14 of that animation. Kill awards experience, then either blows the body
 * into gibs and removes it when health has fallen to -16 or lower, or plays a random death cry and
 * leaves the body showing its death animation. Each kill also adds to the player's total and tests
 * achievements 0, 6, 2 and 1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class Caveman : Enemy
    {
        /// <summary>
        /// Animation indices into the Ectype; the code uses the raw numbers 3 (Walk), 4 (Attack)
        /// and 7 (Death).
        /// </summary>
        public enum CurrentAnimation
        {
            Base = 0,
            Idle,
            IdleToWalk,
            Walk,
            Attack,
            Flail,
            Throw,
            Death = 7
        }

        public Caveman(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            // Next(11, 17) returns 11 to 16, so 1.1 to 1.6 is added to initialSpeed, giving each
            // caveman its own walking pace.
            acceleration = initialSpeed + (randomizer.Next(11, 17) / 10.0f);
            // The first box is 64 by 128 in screen space, with corners clockwise from the top
            // left.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
            AdjustStats(game);
            this.ectype = new Ectype(game, game.theMenagerie.Caveman, this);
        }
        protected override void UpdateBehaviour()
        {
            if (isDead == false)
            {
                // A collision seen in the last frame becomes a jump request this frame; the flag
                // is then cleared, so it must be raised again.
                if (isColliding == true)
                {
                    isJumping = true;
                }
                isColliding = false;
                if (currentCycle == CurrentCycle.Idle)
                {
                    // The worldRef.X terms cancel, so this switches to Chasing whenever position.X
                    // + viewDistance is at least 0.
                    if (game.worldRef.X <= position.X + game.worldRef.X + viewDistance)
                        currentCycle = CurrentCycle.Chasing;
                }
                else if (ectype.currentAnimation != 4)
                {
                    // Each frame adds acceleration to velocity in the facing direction, except
                    // while the attack animation (4) plays.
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

                if (IsJumping == true)
                {
                    isJumping = false;
                    isColliding = false;
                    EnemyJump();
                }

                // Faces the player at screen x 640: left when more than ViewDistance to its right,
                // right when more than ViewDistance to its left, and left inside that band.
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
                // In range means within attackDistance horizontally and attackHeight vertically of
                // (640, 360); the caveman stops, restarts animation 4 from frame 0 if it wasn't
                // already playing, and lands the hit on frame 14.
                if (Math.Abs(position.X + game.worldRef.X - 640) < attackDistance && Math.Abs(position.Y + game.worldRef.Y - 360) < attackHeight)
                {
                    velocity.X = 0;
                    if (ectype.currentAnimation != 4)
                    {
                        ectype.currentAnimation = 4;
                        ectype.currentFrame = 0;
                    }
                    if (ectype.currentFrame == 14)
                    {
                        AttackPlayer();
                    }
                }
                else if (ectype.currentAnimation != 3 && ectype.currentFrame == 0)
                {
                    // Out of range it returns to walking (3), but only when the running animation
                    // is on frame 0, so another animation is not cut off partway.
                    ectype.currentFrame = 0;
                    ectype.currentAnimation = 3;
                }
                

                // The box is rebuilt each frame in world coordinates, 48 units above position.
                collision[0] = position - new Vector2(0, 48);
                collision[1] = collision[0] + new Vector2(64, 0);
                collision[2] = collision[0] + new Vector2(64, 128);
                collision[3] = collision[0] + new Vector2(0, 128);
            }
            else
            {
                // A dead caveman holds the death animation, with velocity zeroed and prevPosition
                // matched to position.
                ectype.currentAnimation = 7;
                Velocity = Vector2.Zero;
                prevPosition = position;
            }
        }

        public override void Kill(ref System.Collections.Generic.List<Enemy> destroyList)
        {
            // Experience is handed to the player before any death effect.
            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;

            Velocity = Vector2.Zero;
            prevPosition = position;
            isDead = true;
            // Health of -16 or lower turns the death into an explosion; the branch also runs if
            // exploding was already true.
            if (health <= -16)
            {
                exploding = true;
            }
            if (exploding == true && isDead == true)
            {
                // The squish cue is positioned from the enemy's screen position relative to a
                // listener at (640, 360).
                AudioListener listener = new AudioListener();
                listener.Position = new Vector3(640, 360, 0);
                AudioEmitter emitter = new AudioEmitter();
                emitter.Position = new Vector3(position + game.worldRef, 0);
                game.soundBank.PlayCue("squish", listener, emitter);
                // Each joint group can yield up to three gibs, one per non-null texture, spawned
                // at the joint's position in the current frame with its X mirrored. Velocity X is
                // Next() % 25 - 12, from -12 to 12, and Y is Next() % 25 - 25, from -25 to -1.
                for (int i = 0; i < this.ectype.jointSpriteGroupList.Count; i++)
                {
                    if (ectype.jointSpriteGroupList[i].texture1 != null)
                    {
                        game.gibList.Add(
                            new Gib(ectype.jointSpriteGroupList[i].texture1,
                                this.position + new Vector2(
                                    -ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                        .jointInfoList[i].position.X,
                                    ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                        .jointInfoList[i].position.Y),
                                new Vector2(
                                    ectype.archetype.random.Next() % 25 - 12,
                                    ectype.archetype.random.Next() % 25 - 25),
                                ectype.archetype.random,
                                game));
                    }
                    if (ectype.jointSpriteGroupList[i].texture2 != null)
                    {
                        game.gibList.Add(
                            new Gib(ectype.jointSpriteGroupList[i].texture2,
                                this.position + new Vector2(
                                    -ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                        .jointInfoList[i].position.X,
                                    ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                        .jointInfoList[i].position.Y),
                                new Vector2(
                                    ectype.archetype.random.Next() % 25 - 12,
                                    ectype.archetype.random.Next() % 25 - 25),
                                ectype.archetype.random,
                                game));
                    }
                    if (ectype.jointSpriteGroupList[i].texture3 != null)
                    {
                        game.gibList.Add(
                            new Gib(ectype.jointSpriteGroupList[i].texture3,
                                this.position + new Vector2(
                                    -ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                        .jointInfoList[i].position.X,
                                    ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                        .jointInfoList[i].position.Y),
                                new Vector2(
                                    ectype.archetype.random.Next() % 25 - 12,
                                    ectype.archetype.random.Next() % 25 - 25),
                                ectype.archetype.random,
                                game));
                    }
                }
                // Only an exploded caveman is queued for removal; a normal death leaves the body
                // in place.
                destroyList.Add(this);
            }
            else
            {
                AudioListener listener = new AudioListener();
                listener.Position = new Vector3(640, 360, 0);
                AudioEmitter emitter = new AudioEmitter();
                emitter.Position = new Vector3(position + game.worldRef, 0);

                Random random = new Random();
                // Next(1, 5) returns 1 to 4, picking one of four death cries with equal chance.
                int noiseVersion = random.Next(1, 5);
                switch (noiseVersion)
                {
                    case 1:
                        game.soundBank.PlayCue("cavemanDeath", listener, emitter);
                        break;
                    case 2:
                        game.soundBank.PlayCue("cavemanDeath2", listener, emitter);
                        break;
                    case 3:
                        game.soundBank.PlayCue("cavemanDeath3", listener, emitter);
                        break;
                    case 4:
                        game.soundBank.PlayCue("cavemanDeath4", listener, emitter);
                        break;
                }
            }
            // The frame resets to 0 so the death animation starts from its first frame.
            ectype.currentFrame = 0;
            game.thePlayer.EnemiesKilled += 1;
            // Achievement checks use IDs matching AchievementManager.Achievements: 0 for a kill
            // while the player is airborne, 6 for player health above 0 and at most 10, 2 when
            // attacksTaken is exactly 1, and 1 from the 100th kill on. The dictionary indexer
            // throws if the XML lacks an ID.
            if (game.thePlayer.IsOnGround == false)
            {
                game.achManager.achievements[0].Achieve();
            }
            if (game.thePlayer.Health <= 10 && game.thePlayer.Health > 0)
            {
                game.achManager.achievements[6].Achieve();
            }
            if (attacksTaken == 1)
            {
                game.achManager.achievements[2].Achieve();
            }
            if (game.thePlayer.EnemiesKilled >= 100)
            {
                game.achManager.achievements[1].Achieve();
            }
        }
    }
}
