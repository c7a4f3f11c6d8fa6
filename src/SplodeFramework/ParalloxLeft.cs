/*
 * Drives an enemy that, on each active update, applies poison damage, runs UpdateBehaviour,
 * advances the Ectype animation and then moves its 256-square collision box to follow joint 2 of
 * the current frame. UpdateBehaviour works as a state machine keyed on ectype.currentAnimation and
 * currentFrame. Two randomly growing timers start either a contact swing (animation 2) or a
 * barrage of ice or acid projectiles aimed at the player (animation 4), and the barrage returns to
 * animation 1 through animation 5. The alreadyHit flag is cleared only when a new swing starts, so
 * contact damage lands at most once per swing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class ParalloxLeft : Enemy
    {
        #region Fields

        ProjectileAttack iceAttack;
        ProjectileAttack acidAttack;
        /// <summary>
        /// Picked each time elementalTimer passes elementalSpeed; decides whether the animation 4
        /// barrage spawns ice or acid projectiles.
        /// </summary>
        Element currentElement;
        float initialHealth;
        Vector2 directionVector = new Vector2(0, 0);
        float travelSpeed = 11;

        /// <summary>
        /// Grows by a random 1 to 9 per update outside animations 4 and 5; passing 1225 starts a
        /// swing, after at least 137 updates (137 × 9 = 1233) and about 245 on average.
        /// </summary>
        int attackTimer;
        short attackSpeed = 1225;

        /// <summary>
        /// Grows the same way; passing 2500 starts a barrage, after at least 278 updates (278 × 9 =
        /// 2502) and about 500 on average.
        /// </summary>
        int elementalTimer;
        short elementalSpeed = 2500;

        /// <summary>
        /// Counts updates that find animation 4 on frame 59, each of which spawns one projectile;
        /// at 110 the barrage ends.
        /// </summary>
        int specialTimer;
        short specialTimeMax = 110;

        /// <summary>
        /// Let the ice and acid cues play once per ten projectiles of that element rather than on
        /// every shot.
        /// </summary>
        int acidCounter;
        int iceCounter;
        /// <summary>
        /// True from the start of a barrage until specialTimer reaches its limit; while true,
        /// Update keeps the green or blue tint.
        /// </summary>
        bool usingSpecial;
        /// <summary>
        /// Set when a swing lands and cleared only when attackTimer starts the next swing.
        /// </summary>
        bool alreadyHit;

        public Random randomizer = new Random();
        #endregion

        #region Constructor

        public ParalloxLeft(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, Enemy.EnemyType.ParalloxLeft)
        {
            this.currentDirection = Direction.Left;

            this.iceAttack = new IceBall(game);
            this.acidAttack = new AcidBall(game);

            this.health = 500;
            this.damage = 10;

            this.viewDistance = 60;
            this.attackDistance = 128;
            this.attackHeight = 128;
            this.jumpHeight = 0.2f;
            this.jumpLength = 10;
            this.initialSpeed = 0.6f;

            this.TheStrength = Strength.Fire;
            this.theWeakness = Weakness.Ice;

            //if there are no players, god knows why, we need an exp to assign him
            if (game.thePlayer != null)
            {
                // Defeating this enemy is worth the player's ExperienceBeforeLevelling value at
                // spawn time, or 100 with no player.
                this.experiencePoints = game.thePlayer.ExperienceBeforeLevelling;
            }
            else this.experiencePoints = 100;

            initialHealth = health;

            this.ectype = new Ectype(game, game.theMenagerie.ParalloxArm, this);
            this.ectype.currentAnimation = 1;
            this.ectype.currentFrame = 0;
            // Initial 128 by 256 box at screen position pos + worldRef; every active update
            // replaces it with the joint-based box built in Update.
            this.collision[0] = pos + game.worldRef;
            this.collision[1] = collision[0] + new Vector2(128, 0);
            this.collision[2] = collision[0] + new Vector2(128, 256);
            this.collision[3] = collision[0] + new Vector2(0, 256);
        }

        #endregion

        #region Methods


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
            // Adds to the armsKilled count of whichever enemy sits at index 0 of game.enemyList,
            // then runs the normal kill handling.
            game.enemyList[0].armsKilled++;
            base.Kill(ref destroyList);
        }

        protected override void UpdateBehaviour()
        {
            //camera shake for attack
            if (ectype.currentAnimation == 2 && ectype.currentFrame == 59)
            {
                // Fires on the same frame 59 of animation 2 at which the contact hit below is
                // checked, so the shake and the hit coincide.
                game.CameraShake(20);
            }

            //special attacks 
            if (ectype.currentAnimation == 4 && ectype.currentFrame == 59)
            {
                Random r = new Random();
                // One projectile is spawned per counted update, so a barrage holds 110
                // projectiles.
                specialTimer++;
                                                                                //ice projectile
                if (currentElement == Element.Ice)
                {
                    // The counter starts at 0, so the cue first plays on the 11th ice shot; after
                    // the reset and increment it is 1, and the cue plays again every 10th shot.
                    if (iceCounter == 10)
                    {
                        game.soundBank.PlayCue("iceParralox");
                        iceCounter = 0;
                    }
                    iceCounter++;
                    // Aim is computed in screen space: the player's camera-locked position minus
                    // this enemy's position shifted by worldRef.
                    Vector2 difference = game.thePlayer.cameraLockedPosition - (position + game.worldRef); //work out the player is this way a little etc
                    difference.Normalize();
                    // Next(1, 3) gives a speed of 1 or 2. The later (offset, offset) of 1 to 9 on
                    // both axes often outweighs this aim.
                    travelSpeed = randomizer.Next(1, 3);
                    difference *= travelSpeed;

                    int offset = r.Next(1, 10);
                    offset = r.Next(1, 10);
                    offset = r.Next(1, 10);
                    offset = r.Next(1, 10);
                    // NextDouble gives 0 up to but not including 1, so projectile scale runs from
                    // 0.1 to just under 1.1.
                    double scale = randomizer.NextDouble() + 0.1;
                    // Spawns 262 above and 20 right of position; damage is 10 / 10 = 1 by integer
                    // division.
                    Projectile p = iceAttack.CreateProjectile(position + new Vector2(20,-262), (float)scale, difference + new Vector2(offset,offset), damage / 10); //add direction etc to projectile
                    game.enemyProjectileList.Add(p);
                }
                                                                                //acid projectile
                else if (currentElement == Element.Acid)
                {
                    if (acidCounter == 10)
                    {
                        game.soundBank.PlayCue("acidParralox");
                        acidCounter = 0;
                    }
                    acidCounter++;
                    Vector2 difference = game.thePlayer.cameraLockedPosition - (position + game.worldRef); //work out the player is this way a little etc
                    difference.Normalize(); //normalize
                    // Next(5, 8) gives 5, 6 or 7, so acid shots fly much faster than ice shots of
                    // speed 1 or 2.
                    travelSpeed = randomizer.Next(5, 8); //generate speed
                    difference *= travelSpeed; //multiply by speed

                    // Only the last of the four draws is kept: 1 to 19, added equally to x and y,
                    // skewing every acid shot toward +x and +y.
                    int offset = r.Next(1, 20);
                    offset = r.Next(1, 20);
                    offset = r.Next(1, 20);
                    offset = r.Next(1, 20); //random numbers to randomize shot a little
                    double scale = randomizer.NextDouble() + 0.1; //random scale on projectile
                    Projectile p = acidAttack.CreateProjectile(position + new Vector2(20, -262), (float)scale, difference + new Vector2(offset, offset), damage / 10); //add to manager
                    game.enemyProjectileList.Add(p);
                }

                // Ends the barrage through animation 5; usingSpecial going false lets Update
                // restore the white tint.
                if (specialTimer >= specialTimeMax)
                {
                    ectype.currentAnimation = 5;
                    ectype.currentFrame = 0;
                    specialTimer = 0;
                    usingSpecial = false;
                }
            }

            // The closing animation 5 hands back to animation 1 on its frame 59.
            if (ectype.currentAnimation == 5 && ectype.currentFrame == 59)
            {
                ectype.currentAnimation = 1;
                ectype.currentFrame = 0;
            }
                                                                                //attack player with arm
            if (game.CheckCollision(this.collision, game.thePlayer.Collision, 0, true).Overlap != 0 && ectype.currentAnimation == 2 && ectype.currentFrame == 59 && alreadyHit == false)
            {
                // A hit needs overlapping boxes while the swing is on frame 59; setting alreadyHit
                // stops the same swing from hitting twice.
                AttackPlayer();
                alreadyHit = true;
            }
            else if (game.CheckCollision(this.collision, game.thePlayer.Collision, 0, true).Overlap != 0 && ectype.currentAnimation == 3 && ectype.currentFrame >= 25 && ectype.currentFrame <= 30 && alreadyHit == false)
            {
                // Animation 3 has a wider hit window of frames 25 to 30, and the alreadyHit flag
                // still limits it to a single hit.
                AttackPlayer();
                alreadyHit = true;
            }

                                                                                          //attack randomly
            int r1 = randomizer.Next(1, 10);
            // Only the last draw, 1 to 9, reaches elementalTimer.
            r1 = randomizer.Next(1, 10);
            r1 = randomizer.Next(1, 10);
            r1 = randomizer.Next(1, 10);
            // Both timers are frozen during animations 4 and 5, so no swing or new barrage can
            // interrupt a barrage.
            if (ectype.currentAnimation != 4 && ectype.currentAnimation != 5)
            {
                elementalTimer += r1;
            }

            if (elementalTimer > elementalSpeed) //special attack (ice or acid) or regular attack - speed 2500
            {
                usingSpecial = true;
                int r2 = randomizer.Next(1, 10);
                r2 = randomizer.Next(1, 10);
                r2 = randomizer.Next(1, 10);
                r2 = randomizer.Next(1, 10);
                // Values 1 to 4 (4 of 9) pick acid and 5 to 9 (5 of 9) pick ice; each branch also
                // resets attackTimer, and the animation-4 check below then keeps it at 0 in this
                // update.
                if (r2 < 5)
                {
                    currentElement = Element.Acid;
                    ectype.colour = Color.Green;
                    ectype.currentAnimation = 4;
                    ectype.currentFrame = 0;
                    this.elementalTimer = 0;
                    this.attackTimer = 0;
                }
                else
                {
                    currentElement = Element.Ice;
                    ectype.colour = Color.Blue;
                    ectype.currentAnimation = 4;
                    ectype.currentFrame = 0;
                    this.elementalTimer = 0;
                    this.attackTimer = 0;
                }
            }
            int r3 = randomizer.Next(1, 10);
            r3 = randomizer.Next(1, 10);
            r3 = randomizer.Next(1, 10);
            r3 = randomizer.Next(1, 10);
            if (ectype.currentAnimation != 4 && ectype.currentAnimation != 5)
            {
                attackTimer += r3;
            }

            if (attackTimer > attackSpeed) //normal attack - attack speed 1225
            {
                // Starting a new swing is the only place the one-hit-per-swing flag is cleared.
                alreadyHit = false;

                int r4 = this.randomizer.Next(1, 10);
                r4 = this.randomizer.Next(1, 10);
                r4 = this.randomizer.Next(1, 10);
                r4 = this.randomizer.Next(1, 10);
                // Next(1, 10) returns 1 to 9, so this branch is taken every time attackTimer
                // passes 1225.
                if (r4 > 0)
                {
                    ectype.currentAnimation = 2;
                    ectype.currentFrame = 0;
                    attackTimer = 0;
                }
            }
        }

        public void UpdateCollision()
        {
            // Rebuilds the box as a 256-square at position + worldRef, not anchored to the
            // animation joint as Update's box is.
            this.collision[0] = this.position + game.worldRef;
            this.collision[1] = this.collision[0] + new Vector2(256, 0);
            this.collision[2] = this.collision[0] + new Vector2(256, 256);
            this.collision[3] = this.collision[0] + new Vector2(0, 256);
        }

        public override void Update(Vector2 aRef)
        {
            // Outside a barrage the tint returns to white each update, clearing the green or blue
            // set when the barrage began.
            if (usingSpecial == false)
            {
                ectype.colour = new Color(255, 255, 255);
            }

            // A dead enemy drops poison and freeze state and its tint; this runs before the
            // activation check, so inactive enemies are cleared too.
            if (isDead == true)
            {
                poisoned = false;
                frozen = false;
                poisonedCounter = 0;
                poisonSmokeCounter = 0;

                ectype.colour = new Color(255, 255, 255);
            }

            if (activated == false)
            {
                return;
            }

            if (this.poisoned)
            {
                // The counter is incremented before it is checked, so the first update of poison
                // sees 1.
                this.poisonedCounter++;

                if (poisonedCounter <= 600 && isDead == false)
                {
                    // Damage applies on each update inside five windows: 1–80, 180–200, 300–320,
                    // 420–440 and 540–560, which adds up to 164 damaging updates per 600-update
                    // poisoning.
                    if (poisonedCounter >= 0 && poisonedCounter <= 80 || poisonedCounter >= 180 && poisonedCounter <= 200 || poisonedCounter >= 300 && poisonedCounter <= 320 || poisonedCounter >= 420 && poisonedCounter <= 440 || poisonedCounter >= 540 && poisonedCounter <= 560)
                    {
                        // Each damaging update removes the player's AcidDOTDamage divided by 7,
                        // and the enemy is killed as soon as health reaches 0 or below.
                        health -= game.thePlayer.AcidDOTDamage / 7;
                        poisonSmokeCounter++;
                        if (health <= 0)
                        {
                            Kill(ref game.destroyList);
                        }
                    }

                    // At 600 the poison wears off and the counter restarts, ready for a fresh
                    // poisoning.
                    if (poisonedCounter == 600)
                    {
                        this.poisoned = false;
                        poisonedCounter = 0;
                    }
                }
            }

            // Behaviour runs before NextFrame, so its frame checks see the frame shown on the
            // previous update.
            UpdateBehaviour();

            ectype.NextFrame();

            if (isDead == true)
            {
                return;
            }
            // This enemy's shown code never moves it, so any velocity is cleared each update.
            this.velocity.X = 0;
            this.velocity.Y = 0;

            // worldRef is added and then subtracted, so the corner is the parent position plus
            // joint 2's stored position for this frame, moved 198 left and 64 up; the box is 256
            // square.
            this.collision[0] = ectype.parent.position + game.worldRef + ((ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[2].position - game.worldRef)) - new Vector2(198, 64);
            this.collision[1] = collision[0] + new Vector2(256, 0);

            this.collision[2] = collision[0] + new Vector2(256, 256);

            this.collision[3] = collision[0] + new Vector2(0, 256);
        }


        #endregion
    }
}
