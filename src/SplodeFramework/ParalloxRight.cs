/*
 * An enemy with no movement of its own: its velocity is zeroed every update, and each update runs
 * a timer-driven animation state machine on its ectype. Two timers grow by random amounts and pick
 * either a melee attack or an elemental special. A melee attack is animation 2 or 3 and hits the
 * player at most once on overlap. The special is animation 4, firing fire or lightning projectiles
 * at the player, then animation 5, then back to 1. Update applies poison damage, runs
 * UpdateBehaviour, advances the frame and only then rebuilds the 256-square collision box from
 * joint 2, so behaviour checks see the box from the previous update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class ParalloxRight : Enemy
    {
        ProjectileAttack currentAttack;
        ProjectileAttack lightningAttack;
        ProjectileAttack fireAttack;
        Element currentElement;
        /// <summary>
        /// Threshold attackTimer must pass; it gains 1 to 9 per update, so on average about 185
        /// updates (925 / 5) pass between attacks.
        /// </summary>
        short attackSpeed = 925;
        /// <summary>
        /// Threshold for elementalTimer, reached after about 700 updates at the average gain of 5.
        /// </summary>
        short elementalSpeed = 3500;
        /// <summary>
        /// Number of projectiles fired in one special before it switches to animation 5.
        /// </summary>
        short specialTimeMax = 110;
        float travelSpeed = 11;
        float initialHealth;
        int attackTimer;
        int elementalTimer;
        /// <summary>
        /// True from the moment a special is chosen until its last projectile; while false, Update
        /// forces the tint back to white.
        /// </summary>
        bool usingSpecial;
        int specialTimer;
        /// <summary>
        /// Persists across specials; the lightning branch explains when the cue plays.
        /// </summary>
        short lightningCounter = 0;
        /// <summary>
        /// Limits each melee attack to one hit; it is cleared only when attackTimer starts a new
        /// attack.
        /// </summary>
        bool alreadyHit;

        public Random randomizer = new Random();

        public ParalloxRight(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, EnemyType.ParalloxRight)
        {
            currentAttack = new FireBall(game);
            lightningAttack = new LightningBall(game);
            fireAttack = new FireBall(game);
            currentDirection = Direction.Left;
            flipped = SpriteEffects.FlipHorizontally;
            health = 550;
            damage = 10;
            viewDistance = 60;
            attackDistance = 128;
            attackHeight = 128;
            jumpHeight = 0.2f;
            jumpLength = 10;
            initialSpeed = 0.6f;
            TheStrength = Strength.Ice;
            theWeakness = Weakness.Fire; 
            if (game.thePlayer != null)
            {
                // The reward matches the player's ExperienceBeforeLevelling, falling back to 100
                // when no player exists yet.
                experiencePoints = game.thePlayer.ExperienceBeforeLevelling;
            }
            else
            {
                experiencePoints = 100;
            }            

            initialHealth = health;

            ectype = new Ectype(game, game.theMenagerie.ParalloxArm, this);
            ectype.currentAnimation = 1;
            ectype.currentFrame = 0;

            // The initial box is 128 wide by 256 tall from pos plus worldRef; once the enemy is
            // activated, Update replaces it with a 256 square.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(1f * 128, 0);
            collision[2] = collision[0] + new Vector2(1f * 128, 1f * 256);
            collision[3] = collision[0] + new Vector2(0, 1f * 256);
 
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
            // Counts this death on whichever enemy is first in game.enemyList, before the base
            // class handles the kill.
            game.enemyList[0].armsKilled++;
            base.Kill(ref destroyList);
        }

        protected override void UpdateBehaviour()
        {
            // Frame 59 of animation 2 shakes the camera, and it is also the only frame on which
            // that attack can hit below.
            if (ectype.currentAnimation == 2 && ectype.currentFrame == 59)
            {
                game.CameraShake(20);
            }
            // Animation 4 fires one projectile, and adds one to specialTimer, on every update in
            // which it shows frame 59.
            if (ectype.currentAnimation == 4 && ectype.currentFrame == 59)
            {
                Random r = new Random();
                specialTimer++;
                if (currentElement == Element.Fire)
                {
                    // Aims from this enemy's screen position at the player's cameraLockedPosition;
                    // normalising gives a unit direction, which a random speed of 6 to 9 then
                    // scales.
                    Vector2 dir = game.thePlayer.cameraLockedPosition - (position + game.worldRef);
                    dir.Normalize();
                    travelSpeed = randomizer.Next(6, 10);
                    dir *= travelSpeed;
                    // offset ends as 1 to 29 and is added as (-offset, +offset), pushing the shot
                    // left and down equally; scale runs from 0.1 to just under 1.1.
                    int offset = r.Next(1, 30);
                    offset = r.Next(1, 30);
                    offset = r.Next(1, 30);
                    offset = r.Next(1, 30);
                    double scale = randomizer.NextDouble() + 0.1;
                    // Shots start 242 pixels above position.
                    Projectile theProjectile = fireAttack.CreateProjectile(position + new Vector2(0, -242), (float)scale, dir + new Vector2(-offset, offset), damage / 12);
                    theProjectile.tag = 0;
                    game.enemyProjectileList.Add(theProjectile);
                }
                else if (currentElement == Element.Lightning)
                {
                    // The cue plays when the counter reads 10 before it increments: on the 11th
                    // lightning shot, then every 10th shot after that (21st, 31st), counting
                    // across specials.
                    if (lightningCounter == 10)
                    {
                        game.soundBank.PlayCue("lightningParralox");
                        lightningCounter = 0;
                    }
                    lightningCounter++;
                    Vector2 dir = game.thePlayer.cameraLockedPosition - (position + game.worldRef);
                    dir.Normalize();
                    // Lightning travels at 5 to 14, and its offset of 1 to 19 is added on both
                    // axes, so these shots drift right and down.
                    travelSpeed = randomizer.Next(5, 15);
                    dir *= travelSpeed;
                    int offset = r.Next(1, 20);
                    offset = r.Next(1, 20);
                    offset = r.Next(1, 20);
                    offset = r.Next(1, 20);
                    double scale = randomizer.NextDouble() + 0.1;
                    Projectile theProjectile = lightningAttack.CreateProjectile(position + new Vector2(0, -242), (float)scale, dir + new Vector2(offset, offset), damage / 10);
                    game.enemyProjectileList.Add(theProjectile);
                }
                // After 110 shots the special ends: animation 5 starts and usingSpecial clears, so
                // the next Update restores the white tint.
                if (specialTimer >= specialTimeMax)
                {
                    ectype.currentAnimation = 5;
                    ectype.currentFrame = 0;
                    specialTimer = 0;
                    usingSpecial = false;
                }
            }
            // Animation 5 hands back to animation 1 at frame 59, which lets both timers run again.
            if (ectype.currentAnimation == 5 && ectype.currentFrame == 59)
            {
                ectype.currentAnimation = 1;
                ectype.currentFrame = 0;
            }

            // A hit needs overlap at the right moment: frame 59 of animation 2, or frames 25 to 30
            // of animation 3; alreadyHit stops that multi-frame window from hitting more than
            // once.
            if (game.CheckCollision(collision, game.thePlayer.Collision, 0, true).Overlap != 0 && ectype.currentAnimation == 2 && ectype.currentFrame == 59 && alreadyHit == false)
            {
                AttackPlayer();
                alreadyHit = true;
            }
            else if (game.CheckCollision(collision, game.thePlayer.Collision, 0, true).Overlap != 0 && ectype.currentAnimation == 3 && ectype.currentFrame >= 25 && ectype.currentFrame <= 30 && alreadyHit == false)
            {
                AttackPlayer();
                alreadyHit = true;
            }

            int trySpeed = randomizer.Next(1, 10);
            trySpeed = randomizer.Next(1, 10);
            trySpeed = randomizer.Next(1, 10);
            trySpeed = randomizer.Next(1, 10);
            // Both timers freeze during animations 4 and 5, so no attack or new special can start
            // while a special is running.
            if (ectype.currentAnimation != 4 && ectype.currentAnimation != 5)
            {
                elementalTimer += trySpeed;
            }

            // The special is checked first and zeroes attackTimer. Animation 4 then blocks the
            // attackTimer increment below, so a special and a melee attack never start in the same
            // update.
            if (elementalTimer > elementalSpeed)
            {
                usingSpecial = true;
                
                // Next(1, 10) yields 1 to 9, so 1 to 4 choose fire (4 in 9) and 5 to 9 choose
                // lightning (5 in 9).
                int chance = randomizer.Next(1, 10);
                chance = randomizer.Next(1, 10);
                chance = randomizer.Next(1, 10);
                chance = randomizer.Next(1, 10);
                if (chance < 5)
                {
                    game.soundBank.PlayCue("flameThrower");
                    currentElement = Element.Fire;
                    ectype.colour = Color.Red;
                    ectype.currentAnimation = 4;
                    ectype.currentFrame = 0;                    
                    
                    elementalTimer = 0;
                    attackTimer = 0;
                }
                else
                {                    
                    currentElement = Element.Lightning;
                    ectype.colour = Color.Yellow;
                    ectype.currentAnimation = 4;
                    ectype.currentFrame = 0;
                    
                    elementalTimer = 0;
                    attackTimer = 0;
                }
            }            

            int trySpeedAgain = randomizer.Next(1, 10);
            trySpeedAgain = randomizer.Next(1, 10);
            trySpeedAgain = randomizer.Next(1, 10);
            trySpeedAgain = randomizer.Next(1, 10);
            if (ectype.currentAnimation != 4 && ectype.currentAnimation != 5)
            {
                attackTimer += trySpeedAgain;
            }

            if (attackTimer > attackSpeed)
            {
                alreadyHit = false;
                int chance = randomizer.Next(1, 10);
                chance = randomizer.Next(1, 10);
                chance = randomizer.Next(1, 10);
                chance = randomizer.Next(1, 10);
                // 1 to 3 (3 in 9) choose animation 2, the camera-shaking attack; 4 to 9 choose
                // animation 3.
                if (chance < 4)
                {
                    ectype.currentAnimation = 2;
                    ectype.currentFrame = 0;
                    attackTimer = 0;
                }
                else
                {
                    ectype.currentAnimation = 3;
                    ectype.currentFrame = 0;
                    attackTimer = 0;
                }
            }
        }

        /// <summary>
        /// Builds a 256-square box anchored at position plus worldRef, without the joint offset
        /// that Update uses.
        /// </summary>
        public void UpdateCollision()
        {
            collision[0] = position + game.worldRef;
            collision[1] = collision[0] + new Vector2(1f * 256, 0);
            collision[2] = collision[0] + new Vector2(1f * 256, 1f * 256);
            collision[3] = collision[0] + new Vector2(0, 1f * 256);
        }

        public override void Update(Vector2 aRef)
        {           
            if (!usingSpecial)
            {
                ectype.colour = new Color(255, 255, 255);
            }

            if (isDead == true)
            {
                poisoned = false;
                frozen = false;
                poisonedCounter = 0;
                poisonSmokeCounter = 0;
                ectype.colour = new Color(255, 255, 255);
            }
            
            // An inactive enemy stops here, after the dead-state cleanup but before poison,
            // behaviour and animation.
            if (activated == false)
            {
                return;
            }
            if (poisoned == true)
            {
                // poisonedCounter runs from 1 to 600; damage of AcidDOTDamage / 7 applies in five
                // windows (1-80, 180-200, 300-320, 420-440, 540-560), 164 updates in all.
                poisonedCounter++;
                if (poisonedCounter <= 600 && isDead == false)
                {
                    if (poisonedCounter >= 0 && poisonedCounter <= 80 || poisonedCounter >= 180 && poisonedCounter <= 200 || poisonedCounter >= 300 && poisonedCounter <= 320 ||
                        poisonedCounter >= 420 && poisonedCounter <= 440 || poisonedCounter >= 540 && poisonedCounter <= 560)
                    {
                        health -= game.thePlayer.AcidDOTDamage / 7f;
                        poisonSmokeCounter++;
                        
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
            ectype.NextFrame();
            if (isDead == true)
            {
                return;
            }
            // Nothing in this class moves the enemy; only its collision box follows the animation.
            velocity.X = 0;
            velocity.Y = 0;
            // The worldRef terms cancel, leaving the parent's position plus joint 2's position in
            // the current frame, moved 64 up and 64 left; the 256-square box extends from there.
            collision[0] = ectype.parent.position + game.worldRef +
                (ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[2].position - game.worldRef) +
                new Vector2(-(1f * 64), -(1f * 64));

            collision[1] = collision[0] + new Vector2(1f * 256, 0);
            collision[2] = collision[0] + new Vector2(1f * 256, 1f * 256);
            collision[3] = collision[0] + new Vector2(0, 1f * 256);
        }
    }
}
