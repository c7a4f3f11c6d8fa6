/*
 * Defines a skull enemy that wakes when in range and turns toward screen point (640, 360) once it
 * is farther than ViewDistance from it. It picks one of three attack animations from its
 * horizontal and vertical distance to that point and strikes on frame 8. UpdateBehaviour handles
 * movement, then turning, then attack choice, and finally rebuilds the four-corner collision box
 * from position. Kill awards experience, plays a positioned bone-break cue, scatters a Gib for
 * each non-null joint texture of the current frame, spawns two stationary Cavemen beside the body,
 * and checks three achievements.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
    public class SkullTeam : Enemy
    {
        #region Constructor
        public SkullTeam(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            // Next(1, 8) returns 1 to 7, so 0.1 to 0.7 is added; this is the step velocity.X gains
            // on each walking update.
            acceleration = initialSpeed + randomizer.Next(1, 8) / 10f;
            // This first box is 128 square at pos plus worldRef; each UpdateBehaviour call
            // replaces it with a 288 by 192 box at position.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(128, 0);
            collision[2] = collision[0] + new Vector2(128, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
            AdjustStats(game);
            // The Ectype supplies currentAnimation and currentFrame, which both UpdateBehaviour
            // and Kill read, so it must be built before either runs.
            ectype = new Ectype(game, game.theMenagerie.SkullTeam, this);
        }
        #endregion Constructor
        #region Behaviours
        // Update Enemy Behaviour
        protected override void UpdateBehaviour()
        {
            isColliding = false;

            #region Direct the Velocity
            if (currentCycle == CurrentCycle.Dormant)
            {
                // worldRef.X appears on both sides and cancels, so this wakes the skull whenever
                // position.X ≥ -viewDistance; with viewDistance 500, any skull at X -500 or more
                // starts chasing at once.
                if (game.worldRef.X <= position.X + game.worldRef.X + viewDistance)
                    currentCycle = CurrentCycle.Chasing;
            }
            else
            {
                // During any attack animation, velocity.X gains no walking step.
                if (ectype.currentAnimation != (int)CurrentAnimation.ForwardAttack && ectype.currentAnimation != (int)CurrentAnimation.UpwardAttack && ectype.currentAnimation != (int)CurrentAnimation.DoubleAttack)
                {

                    if (currentDirection == Direction.Left)
                    {
                        flipped = SpriteEffects.FlipHorizontally;
                        // velocity.X is not capped here, so each update adds one more step while
                        // walking left.
                        velocity.X -= acceleration;
                    }
                    else if (currentDirection == Direction.Right)
                    {
                        flipped = SpriteEffects.None;
                        velocity.X += acceleration;
                    }
                }

            }
            // Turning comes after moving, so a new direction takes effect on the next update. With
            // ViewDistance 200, screen X 900 turns left, 300 turns right, and anything from 440 to
            // 840 is also set to Left.
            if (position.X + game.worldRef.X > 640 + ViewDistance)
            {
                currentDirection = Direction.Left;

            }
            else if (position.X + game.worldRef.X < 640 - ViewDistance)
            {
                currentDirection = Direction.Right;
            }
            else
                currentDirection = Direction.Left;
            #endregion
            #region AttackSystem
            // dx and dy are the screen offsets from (640, 360), and branch order settles overlaps:
            // with attackDistance 200 and attackHeight 100, dx 50 dy 30 gives ForwardAttack, dx 50
            // dy 80 UpwardAttack, dx 150 dy 80 DoubleAttack, and dx 150 dy 120 none.
            if (Math.Abs(position.X + game.worldRef.X - 640) < attackDistance && Math.Abs(position.Y + game.worldRef.Y - 360) < attackHeight / 2)
            {
                // Zeroing here overrides the walking step added above, so the skull stands still
                // in any attack zone.
                velocity.X = 0;
                // An attack that is already playing is kept, so moving between zones never swaps
                // one attack for another mid-animation.
                if (ectype.currentAnimation != (int)CurrentAnimation.ForwardAttack && ectype.currentAnimation != (int)CurrentAnimation.UpwardAttack && ectype.currentAnimation != (int)CurrentAnimation.DoubleAttack)
                {
                    ectype.currentAnimation = (int)CurrentAnimation.ForwardAttack;
                    ectype.currentFrame = 0;
                }
                // The hit lands on frame 8; AttackPlayer runs on every update whose current frame
                // is 8.
                if (ectype.currentFrame == 8)
                    AttackPlayer();


            }
            else if (Math.Abs(position.X + game.worldRef.X - 640) < attackDistance / 2 && Math.Abs(position.Y + game.worldRef.Y - 360) < attackHeight)
            {
                velocity.X = 0;
                if (ectype.currentAnimation != (int)CurrentAnimation.ForwardAttack && ectype.currentAnimation != (int)CurrentAnimation.UpwardAttack && ectype.currentAnimation != (int)CurrentAnimation.DoubleAttack)
                {
                    // Chosen when dx is under half of attackDistance but dy is up to a full
                    // attackHeight.
                    ectype.currentAnimation = (int)CurrentAnimation.UpwardAttack;
                    ectype.currentFrame = 0;
                }
                if (ectype.currentFrame == 8)
                    AttackPlayer();
            }
            else if (Math.Abs(position.X + game.worldRef.X - 640) < attackDistance && Math.Abs(position.X + game.worldRef.X - 640) > attackDistance / 2 && Math.Abs(position.Y + game.worldRef.Y - 360) < attackHeight && Math.Abs(position.Y + game.worldRef.Y - 360) > attackHeight / 2)
            {
                // Reached only when dx is between half and all of attackDistance and dy is between
                // half and all of attackHeight; closer cases were taken above.
                velocity.X = 0;
                if (ectype.currentAnimation != (int)CurrentAnimation.ForwardAttack && ectype.currentAnimation != (int)CurrentAnimation.UpwardAttack && ectype.currentAnimation != (int)CurrentAnimation.DoubleAttack)
                {
                    ectype.currentAnimation = (int)CurrentAnimation.DoubleAttack;
                    ectype.currentFrame = 0;
                }
                if (ectype.currentFrame == 8)
                    AttackPlayer();
            }
            else
            {
                // Walk is restored only once the frame is back at 0, so an attack in progress is
                // not cut off when the target leaves range.
                if (ectype.currentAnimation != (int)CurrentAnimation.Walk && ectype.currentFrame == 0)
                {
                    ectype.currentFrame = 0;
                    ectype.currentAnimation = (int)CurrentAnimation.Walk;
                }
            }
            #endregion
            #region Collision
            // The corners run clockwise from the top-left at position, forming a 288 by 192
            // rectangle.
            collision[0] = position;
            collision[1] = collision[0] + new Vector2(288, 0);
            collision[2] = collision[0] + new Vector2(288, 192);
            collision[3] = collision[0] + new Vector2(0, 192);
            #endregion
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Uses game.thePlayer throughout, so a player must exist when this runs; destroyList
        /// gathers enemies for the caller to remove.
        /// </summary>
        public override void Kill(ref List<Enemy> destroyList)
        {
            //======================================================================================
            //set up attributes for EXPbar
            game.thePlayer.ExperienceHolder = this.experiencePoints;
            // CurrentExperience adds this kill's points to the running total, while
            // ExperienceHolder above is overwritten with this kill's points alone.
            game.thePlayer.CurrentExperience += this.experiencePoints;
            game.thePlayer.StillDrawingExp = true;
            //======================================================================================
            isDead = true;
            // At or below -10 health the death is explosive: health 5 hit for 20 reaches -15 and
            // explodes, while a hit for 12 leaves -7 and does not.
            if (this.health <= -10f)
            {
                exploding = true;
            }
            // isDead was just set, so this tests exploding alone.
            if (exploding && isDead)
            {
               
                
                // With the listener at (640, 360) and the emitter at the skull's screen position,
                // the cue's placement follows the skull's offset from that point.
                AudioListener p = new AudioListener();
                p.Position = new Vector3(640, 360, 0);
                AudioEmitter a = new AudioEmitter();
                a.Position = new Vector3(this.position + game.worldRef, 0);
                game.soundBank.PlayCue("boneBreak", p, a);

                // Exploding adds its set of gibs here. The loop after this if/else adds the set
                // for any other death.
                for (int i = 0; this.ectype.jointSpriteGroupList.Count > i; i++)
                {
                    // The current frame's jointInfoList is indexed with the same i, so it needs at
                    // least as many entries as jointSpriteGroupList.
                    if (this.ectype.jointSpriteGroupList[i].texture1 != null)
                    {

                        // The start point is position plus the joint's offset in the frame, with X
                        // negated. Next() % 25 gives 0 to 24, so velocity X is -12 to 12 and Y is
                        // -25 to -1, never positive.
                        game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture1,
                                                 position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                               .jointInfoList[i].position.X,
                                                                                ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                               .jointInfoList[i].position.Y),
                                                 new Vector2((ectype.archetype.random.Next() % 25) - 12, (ectype.archetype.random.Next() % 25) - 25),
                                                 this.ectype.archetype.random, this.game));
                    }
                    if (this.ectype.jointSpriteGroupList[i].texture2 != null)
                    {

                        game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture2,
                                                 position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                               .jointInfoList[i].position.X,
                                                                                ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                               .jointInfoList[i].position.Y),
                                                 new Vector2((ectype.archetype.random.Next() % 25) - 12, (ectype.archetype.random.Next() % 25) - 25),
                                                 this.ectype.archetype.random, this.game));
                    }
                    if (this.ectype.jointSpriteGroupList[i].texture3 != null)
                    {

                        game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture3,
                                                 position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                               .jointInfoList[i].position.X,
                                                                                ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                               .jointInfoList[i].position.Y),
                                                 new Vector2((ectype.archetype.random.Next() % 25) - 12, (ectype.archetype.random.Next() % 25) - 25),
                                                 this.ectype.archetype.random, this.game));
                    }
                }
                destroyList.Add(this);
            }
            else
            {
                AudioListener p = new AudioListener();
                p.Position = new Vector3(640, 360, 0);
                AudioEmitter a = new AudioEmitter();
                a.Position = new Vector3(this.position + game.worldRef, 0);
                game.soundBank.PlayCue("boneBreak", p, a);
            }

            // Runs when the skull did not explode, one gib per non-null texture on each joint.
            for (int i = 0; !exploding && this.ectype.jointSpriteGroupList.Count > i; i++)
            {
                if (this.ectype.jointSpriteGroupList[i].texture1 != null)
                {

                    // Built the same way as the explosive gibs above.
                    game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture1,
                                             position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                           .jointInfoList[i].position.X,
                                                                            ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                           .jointInfoList[i].position.Y),
                                             new Vector2((ectype.archetype.random.Next() % 25) - 12, (ectype.archetype.random.Next() % 25) - 25),
                                             this.ectype.archetype.random, this.game));
                }
                if (this.ectype.jointSpriteGroupList[i].texture2 != null)
                {

                    game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture2,
                                             position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                           .jointInfoList[i].position.X,
                                                                            ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                           .jointInfoList[i].position.Y),
                                             new Vector2((ectype.archetype.random.Next() % 25) - 12, (ectype.archetype.random.Next() % 25) - 25),
                                             this.ectype.archetype.random, this.game));
                }
                if (this.ectype.jointSpriteGroupList[i].texture3 != null)
                {

                    game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture3,
                                             position + new Vector2(-ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                           .jointInfoList[i].position.X,
                                                                            ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame]
                                                                                                                           .jointInfoList[i].position.Y),
                                             new Vector2((ectype.archetype.random.Next() % 25) - 12, (ectype.archetype.random.Next() % 25) - 25),
                                             this.ectype.archetype.random, this.game));
                }
            }
            // Two stationary Cavemen go straight into game.enemyList, 32 units either side of the
            // skull, and share DinoSplode.random.
            game.enemyList.Add(new Caveman(new Vector2(position.X + 32, position.Y), CurrentCycle.Stationary, DinoSplode.random, game, EnemyType.Caveman));
            game.enemyList.Add(new Caveman(new Vector2(position.X - 32, position.Y), CurrentCycle.Stationary, DinoSplode.random, game, EnemyType.Caveman));
            destroyList.Add(this);
            // EnemiesKilled counts this kill whether or not it exploded.
            game.thePlayer.EnemiesKilled += 1;
            // achievements[0] is earned when the kill happens while the player is off the ground.
            if (!game.thePlayer.IsOnGround)
            {
                game.achManager.achievements[0].Achieve();
            }
            // achievements[6] needs player Health above 0 and at most 10.
            if (game.thePlayer.Health <= 10 && game.thePlayer.Health > 0)
            {
                game.achManager.achievements[6].Achieve();
            }
            // achievements[2] needs attacksTaken to be exactly 1 when Kill runs.
            if (this.attacksTaken == 1)
            {
                game.achManager.achievements[2].Achieve();
            }
        }

        #endregion

        /// <summary>
        /// Cast to int, these values index archetype.animationList through ectype.currentAnimation,
        /// so their order must match that archetype's animations.
        /// </summary>
        public enum CurrentAnimation
        {
            Base = 0,
            Idle = 1,
            /// <summary>
            /// This class sets only Walk and the three attack values.
            /// </summary>
            Walk = 2,
            ForwardAttack = 3,
            UpwardAttack = 4,
            DoubleAttack = 5,
            PrepareToCharge = 6,
            Charge = 7,
            IdleToWalk = 8
        }
    }
}
