/*
 * Babi is a chasing boss that idles until the player gets more than 400 units to its right, then
 * runs after the player. Catching up sets the player's Heat to 100000 and sends Babi back to a
 * home x, which moves forward as the player passes set points. Its health starts at
 * float.MaxValue, so ordinary damage leaves it unchanged through float rounding, until the player
 * passes world x 31796 with Babi beyond 31296; that paralyzes it at health 1. Update runs status
 * effects, UpdateBehaviour and the animation step, then an integration step that caps how far Babi
 * moves per frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace SplodeFramework
{
    public class Babi : Enemy
    {
        private ProjectileAttack currentAttack;

        float initialHealth;

        int babiSoundCounter = 0;

        bool isChasing = false;
        bool paralyzed = false;
        bool positionChecked = false;

        BossBar bossBar;
        Vector2 initialPosition = new Vector2();

        public Babi(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, EnemyType.Babi)
        {
            currentAttack = new AimedRocket(game);
            currentDirection = Direction.Left;
            flipped = SpriteEffects.None;
            health = float.MaxValue;
            damage = 10;
            viewDistance = 60;
            attackDistance = 128;
            attackHeight = 128;
            jumpHeight = .2f;
            jumpLength = 10;
            initialSpeed = 0.6f;
            this.TheStrength = Strength.Ice;
            this.theWeakness = Weakness.Fire;
            willCollide = false;
            velocity.X = 0;
            velocity.Y = 0;
            // Babi is worth the player's ExperienceBeforeLevelling value, or a flat 100 when the
            // game has no player yet.
            if (game.thePlayer != null)
                experiencePoints = game.thePlayer.ExperienceBeforeLevelling;
            else
                experiencePoints = 100;

            ectype = new Ectype(game, game.theMenagerie.Babi, this);
            ectype.currentAnimation = 1;
            ectype.currentFrame = 0;

            // The starting health is passed to BossBar as its maximum.
            initialHealth = health;

            //pos is top left
            collision[0] = pos + game.worldRef;
            // Corners run clockwise from the top left in screen space (pos plus worldRef), giving
            // a 128 by 256 box.
            collision[1] = collision[0] + new Vector2(128, 0);
            collision[2] = collision[0] + new Vector2(128, 256);
            collision[3] = collision[0] + new Vector2(0, 256);


            // The bar is also published on game.bossBar, which UpdateBehaviour feeds each frame
            // and Kill clears.
            bossBar = new BossBar("Babi the Baboon", new Vector2(1100, 50), 280, 16, initialHealth, game);
            game.bossBar = bossBar;
        }

        public override void AttackPlayer()
        {
            base.AttackPlayer();
        }

        public override void Draw()
        {
            base.Draw();
        }

        public override void Kill(ref List<Enemy> destroyList)
        {
            // Activates every gate in game.gateList and removes the boss bar before the shared
            // Kill logic runs.
            for (int i = 0; i < game.gateList.Count; i++)
            {
                game.gateList[i].Activate();
            }
            game.bossBar = null;
            base.Kill(ref destroyList);
        }

        protected override void UpdateBehaviour()
        {
            if (game.bossBar != null)
                game.bossBar.Update(health);

            // The sprite is flipped on every frame, regardless of the SpriteEffects.None set in
            // the constructor.
            flipped = SpriteEffects.FlipHorizontally;

            babiSoundCounter++;

            // The stomp cue fires on frames 44 and 119 of whichever animation is playing.
            if(ectype.currentFrame == 44 ||
                ectype.currentFrame == (44 + 75))
            {
                game.soundBank.PlayCue("footStomp2");
            }

            // After 2000 updates one of two calls plays: Next(1, 10) returns 1 to 9, so babi1
            // plays for 1 to 5 (five chances in nine) and babi2 for 6 to 9; the counter restarts
            // either way.
            if(babiSoundCounter >= 2000)
            {
                Random random = new Random();
                int i = random.Next(1, 10);
                if (i <= 5)
                {
                    game.soundBank.PlayCue("babi1");
                    babiSoundCounter = 0;
                }
                else
                {
                    game.soundBank.PlayCue("babi2");
                    babiSoundCounter = 0;
                }
            }
            if (!paralyzed)
            {
                // The home position is recorded on the first unparalyzed update rather than in the
                // constructor, so it is wherever Babi stands when behaviour first runs.
                if (!positionChecked)
                {
                    initialPosition = position;
                    positionChecked = true;
                }
                // The player is measured at screen point (640, 360), so Babi's screen position
                // within 128 units of it while chasing counts as reaching the player; the chase
                // ends and Babi snaps back to its home position.
                if (Vector2.Distance(new Vector2(640, 360), position + game.worldRef) < 128 && isChasing)
                {
                    game.thePlayer.Heat = 100000f;
                    isChasing = false;
                    position = initialPosition;
                }

                // A dead player also ends the chase and returns Babi home, so the next attempt
                // starts from there.
                if (game.thePlayer.IsDead)
                {
                    isChasing = false;
                    position = initialPosition;
                }

                // The chase starts once the player's world x (screen x minus worldRef.X) exceeds
                // Babi's by more than 400; for example, Babi at 19396 starts chasing when the
                // player passes 19796.
                if (game.thePlayer.Position.X - game.worldRef.X > position.X + 400 && !isChasing && !game.thePlayer.IsDead)
                {
                    isChasing = true;
                    game.soundBank.PlayCue("babiEntrance");
                    game.soundBank.PlayCue("footStomp");
                }
                // Near the end of the level the boss stops for good: health 1 makes it killable,
                // and the paralyzed branch below takes over from the next frame.
                if (game.thePlayer.Position.X - game.worldRef.X > (31796) && position.X > (31296))
                {
                    paralyzed = true;
                    health = 1;
                }
                // Passing world x 27648 or 20096 moves the home position to 700 units behind that
                // mark (26948 or 19396); the later mark is tested first, so it wins.
                if (game.thePlayer.Position.X - game.worldRef.X > 27648 && !game.thePlayer.IsDead)
                {
                    initialPosition.X = 26948;
                }
                else if (game.thePlayer.Position.X - game.worldRef.X > 20096 && !game.thePlayer.IsDead)
                {
                    initialPosition.X = 19396;
                }

                if (isChasing)
                {
                    ectype.currentAnimation = 1;
                    // Speed depends on the gap: if Babi is less than 700 behind the player it
                    // creeps at 0.8, otherwise it runs at 3.0. For example, with the player at
                    // 10000, Babi at 9400 creeps and Babi at 9000 runs. When far behind and more
                    // than 640 past the left screen edge, it is instead pinned 800 units left of
                    // the screen.
                    if (game.thePlayer.Position.X - game.worldRef.X - 700 < position.X)
                    {
                        velocity.X = 0.8f;
                    }
                    else if ((position.X + game.worldRef.X) < -640)
                    {
                        position.X = -800 - game.worldRef.X;
                    }
                    else
                    {
                        velocity.X = 3.0f;
                    }
                    // Overtaking the player's world x also sets Heat to 100000, without the reset
                    // done on the distance check.
                    if (position.X > game.thePlayer.Position.X - game.worldRef.X)
                    {
                        game.thePlayer.Heat = 100000.0f;
                    }
                }
                else
                {
                    ectype.currentAnimation = 0;
                }
            }
            else //if paralyzed
            {
                // While paralyzed, a player whose world x is below Babi's x plus 50 loses 7.5 of X
                // velocity each frame.
                if (paralyzed &&
                    position.X + 50 > game.thePlayer.Position.X - game.worldRef.X)
                {
                    game.thePlayer.velocity.X -= 7.5f;
                }
            }

            // Each colour channel that is not 255 is raised by 3 per frame, fading any tint back
            // toward white.
            if (ectype.colour.G != 255)
                ectype.colour.G += 3;

            if (ectype.colour.B != 255)
                ectype.colour.B += 3;

            if (ectype.colour.R != 255)
                ectype.colour.R += 3;
        }

        /// <summary>
        /// Rebuilds the screen-space 128 by 256 box from the current position, the same shape the
        /// constructor uses.
        /// </summary>
        public void UpdateCollision()
        {
            //pos is top left
            collision[0] = position + game.worldRef;
            collision[1] = collision[0] + new Vector2(128, 0);
            collision[2] = collision[0] + new Vector2(128, 256);
            collision[3] = collision[0] + new Vector2(0, 256);
        }

        public override void Update(Vector2 aRef)
        {
            // A dead Babi drops poison and freeze, clears their counters and resets its tint to
            // white, but still runs behaviour and animation before returning ahead of the physics.
            if (isDead == true)
            {
                poisoned = false;
                frozen = false;
                poisonedCounter = 0;
                poisonSmokeCounter = 0;
                ectype.colour = new Color(255, 255, 255);
            }

            // Slow wears off after 40 updates.
            if (slowed)
            {
                slowCounter++;
                if(slowCounter >= 40)
                {
                    slowed = false;
                    slowCounter = 0;
                }
            }

            UpdateBehaviour();
            ectype.NextFrame();
            if (isDead == true)
                return;


            #region physics

            // Integration computes new = k*pos - (k-1)*prev + velocity, which is pos + (k-1)*(pos
            // - prev) + velocity, so k-1 is the share of last frame's motion that is kept. X uses
            // k = 2*friction; Y uses k = 2, keeping all vertical motion.
            float normalFriction = 2f * friction;
            float normalGravity = 2.0f;
            Vector2 maximumDistanceFromRef = new Vector2(75, 50);

            Vector2 tempNewPosition = new Vector2(0, 0);
            Vector2 distanceFromRef = new Vector2();


            if (frozen)
            {
                frozenCounter++;
                // Freeze lasts as many updates as the player's FreezingDuration.
                if (frozenCounter >= game.thePlayer.FreezingDuration)
                {
                    frozen = false;
                    frozenCounter = 0;
                }
            }

            if (poisoned)
            {
                // Poison runs 600 updates. The counter is incremented before the test, so damage
                // lands on counts 1-80, 180-200, 300-320, 420-440 and 540-560, 164 ticks in all,
                // with an acid smoke puff every 10 damage ticks.
                poisonedCounter++;
                if (poisonedCounter <= 600 && !isDead)
                {
                    if (poisonedCounter >= 0 && poisonedCounter <= 80 ||
                        poisonedCounter >= 180 && poisonedCounter <= 200 ||
                        poisonedCounter >= 300 && poisonedCounter <= 320 ||
                        poisonedCounter >= 420 && poisonedCounter <= 440 ||
                        poisonedCounter >= 540 && poisonedCounter <= 560)
                    {
                        health -= game.thePlayer.AcidDOTDamage;
                        poisonSmokeCounter++;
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

            // tempNewPosition is the displacement this step would produce, measured from the
            // current position.
            tempNewPosition.X = (normalFriction * position.X) - ((normalFriction - 1) * prevPosition.X) + Velocity.X - position.X;
            tempNewPosition.Y = (normalGravity * position.Y) - ((normalGravity - 1) * prevPosition.Y) + Velocity.Y - position.Y;

            //Check Y
            if (tempNewPosition.Y > maximumDistanceFromRef.Y)
            {
                // Displacement is clamped to 50 either way in Y and 75 in X by subtracting the
                // excess; for example, a Y step of 80 becomes 80 - (80 - 50) = 50.
                distanceFromRef.Y = (normalGravity * position.Y) - ((normalGravity - 1) * prevPosition.Y) + Velocity.Y - (tempNewPosition.Y - maximumDistanceFromRef.Y);
            }
            else if (tempNewPosition.Y < -maximumDistanceFromRef.Y)
            {
                distanceFromRef.Y = (normalGravity * position.Y) - ((normalGravity - 1) * prevPosition.Y) + Velocity.Y - (tempNewPosition.Y + maximumDistanceFromRef.Y);
            }
            else
            {
                distanceFromRef.Y = (normalGravity * position.Y) - ((normalGravity - 1) * prevPosition.Y) + Velocity.Y;
            }

            //Check X
            if (tempNewPosition.X > maximumDistanceFromRef.X)
            {
                distanceFromRef.X = (normalFriction * position.X) - ((normalFriction - 1) * prevPosition.X) + Velocity.X - (tempNewPosition.X - maximumDistanceFromRef.X);
            }
            else if (tempNewPosition.X < -maximumDistanceFromRef.X)
            {
                distanceFromRef.X = (normalFriction * position.X) - ((normalFriction - 1) * prevPosition.X) + Velocity.X - (tempNewPosition.X + maximumDistanceFromRef.X);
            }
            else
            {
                distanceFromRef.X = (normalFriction * position.X) - ((normalFriction - 1) * prevPosition.X) + Velocity.X;
            }



            // prevPosition must take the old position before position is overwritten, or the next
            // step would see no motion; velocity is zeroed so each frame's push is applied once.
            prevPosition = position;
            position = distanceFromRef;
            velocity.X = 0;
            velocity.Y = 0;

            // The box is rebuilt in world coordinates (no worldRef), starting 48 units above
            // position, 256 wide and 128 tall.
            collision[0] = position - new Vector2(0, 48);
            collision[1] = collision[0] + new Vector2(256, 0);
            collision[2] = collision[0] + new Vector2(256, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
        }
    }
    #endregion
}
