/*
 * Yeti enemy AI. While alive it jumps after any collision, moves toward screen x 640, and plays
 * one of two attack animations when near the screen point (640, 360), hitting the player on frame
 * 30. The animation indices written to ectype match positions in CurrentAnimation: 2 Walk, 3
 * Attack1, 4 Attack2, 5 Death. Kill awards experience, plays a positioned death cue, counts the
 * kill and checks achievements.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class Yeti : Enemy
    {
        public enum CurrentAnimation { Base, Idle, Walk, Attack1, Attack2, Death };

        #region Initializers
        public Yeti(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            // randomizer.Next(8, 15) yields 8 to 14, so 0.8 to 1.4 is added; 11, for example,
            // gives initialSpeed + 1.1.
            acceleration = initialSpeed + (((float)randomizer.Next(8, 15)) / 10f);

            // A 64 by 128 box starting at pos shifted by worldRef. UpdateBehaviour rebuilds it
            // from position on every live update.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);

            AdjustStats(game);

            // game.theMenagerie must already exist, because its Yeti archetype is read here.
            ectype = new Ectype(game, game.theMenagerie.Yeti, this);
        }
        #endregion

        protected override void UpdateBehaviour()
        {
            if (isDead == false)
            {

                // A collision seen since the last update schedules a jump. The flag is cleared, so
                // another jump needs a new collision.
                if (isColliding == true)
                    isJumping = true;
                isColliding = false;
                #region Enemy Cycle Check
                if (currentCycle == CurrentCycle.Apathetic)
                {
                    // worldRef.X appears on both sides and cancels, so this holds once position.X
                    // >= -viewDistance. With viewDistance 300, for example, chasing starts at
                    // position.X -300.
                    if (game.worldRef.X <= this.position.X + game.worldRef.X + viewDistance)
                    {
                        currentCycle = CurrentCycle.Chasing;
                    }
                }
                else
                {
                    // No walking acceleration is applied while animation 3 or 4, an attack, is
                    // playing.
                    if (!(ectype.currentAnimation == 3 || ectype.currentAnimation == 4))
                    {
                        if (currentDirection == Direction.Left)
                        {
                            this.flipped = SpriteEffects.FlipHorizontally;
                            velocity.X -= acceleration;
                        }
                        else if (currentDirection == Direction.Right)
                        {
                            this.flipped = SpriteEffects.None;
                            velocity.X += acceleration;
                        }
                    }
                }
                #endregion

                #region Jump AI
                if (IsJumping == true)
                {
                    isJumping = false;
                    isColliding = false;
                    EnemyJump();
                }
                #endregion

                #region Screen Position Check
                // Steers relative to screen x 640. With ViewDistance 200, x 900 turns left, x 300
                // turns right, and anything in between defaults to left.
                if (position.X + game.worldRef.X > 640 + ViewDistance)
                {
                    this.currentDirection = Enemy.Direction.Left;
                }
                else if (position.X + game.worldRef.X < 640 - ViewDistance)
                {
                    this.currentDirection = Enemy.Direction.Right;
                }
                else
                {
                    this.currentDirection = Enemy.Direction.Left;
                }

                // Within attackDistance horizontally and attackHeight vertically of (640, 360),
                // the yeti stops, starts an attack if none is running, and strikes when the frame
                // counter reaches 30.
                if (Math.Abs(this.position.X + game.worldRef.X - 640) < attackDistance && Math.Abs(this.position.Y + game.worldRef.Y - 360) < attackHeight)
                {
                    this.velocity.X = 0;
                    if (!(ectype.currentAnimation == 3 || ectype.currentAnimation == 4))
                    {
                        if (ectype.archetype.random.Next(2) == 0)
                            ectype.currentAnimation = 3;
                        else
                            ectype.currentAnimation = 4;
                        // Starts the chosen attack at frame 0, so frame 30 is reached from the
                        // beginning.
                        ectype.currentFrame = 0;

                    }

                    if (ectype.currentFrame == 30)
                    {
                        this.AttackPlayer();
                        game.soundBank.PlayCue("hit");
                    }
                }
                else if (ectype.currentAnimation != 2 && ectype.currentFrame == 0)
                {
                    // The switch back to walking happens only when the frame counter is 0.
                    this.ectype.currentFrame = 0;
                    this.ectype.currentAnimation = 2;
                }
                #endregion

                // The box is 64 by 128, with its top 48 above position.
                collision[0] = this.position - new Vector2(0, 48);
                collision[1] = collision[0] + new Vector2(64, 0);
                collision[2] = collision[0] + new Vector2(64, 128);
                collision[3] = collision[0] + new Vector2(0, 128);
            }
            else
            {
                // A dead yeti holds animation 5, Death.
                ectype.currentAnimation = 5;
            }

        }

        public override void Kill(ref List<Enemy> destroyList)
        {
            isDead = true;

            // ExperienceHolder keeps this kill's award apart from the running total.
            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;

            AudioListener soundListener = new AudioListener();
            soundListener.Position = new Vector3(640, 360, 0);

            AudioEmitter soundEmitter = new AudioEmitter();
            // The emitter is at the yeti's screen position and the listener at (640, 360), so the
            // cue is placed relative to that point.
            soundEmitter.Position = new Vector3(this.position + game.worldRef, 0);

            Random soundRandomizer = new Random();
            // Next(1, 4) returns 1, 2 or 3. Cases 2 and 3 both play yetiDeath2, so that cue is
            // chosen two times in three.
            int soundOption = soundRandomizer.Next(1, 4);

            switch (soundOption)
            {
                case 1:
                    game.soundBank.PlayCue("yetiDeath", soundListener, soundEmitter);
                    break;

                case 2:
                    game.soundBank.PlayCue("yetiDeath2", soundListener, soundEmitter);
                    break;
                case 3:
                    game.soundBank.PlayCue("yetiDeath2", soundListener, soundEmitter);
                    break;
            }

            // Incremented before the 100-kill check below, so the hundredth kill itself meets that
            // check.
            game.thePlayer.EnemiesKilled++;

            // Restarts the frame counter so the death animation begins at its first frame.
            ectype.currentFrame = 0;

            // Achievements:
            if (!game.thePlayer.IsOnGround)
                game.achManager.achievements[0].Achieve();

            // Requires the player to still be alive with 10 or less health.
            if (game.thePlayer.Health <= 10 && game.thePlayer.Health > 0)
                game.achManager.achievements[6].Achieve();

            if (attacksTaken == 1)
                game.achManager.achievements[2].Achieve();

            if (game.thePlayer.EnemiesKilled >= 100)
                game.achManager.achievements[1].Achieve();
        }
    }
}
