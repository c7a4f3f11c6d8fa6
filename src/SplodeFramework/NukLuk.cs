/*
 * Runs the Nuk-Luk boss fight. The boss paces between three spots around its starting X (left,
 * middle and right). At each spot it waits, then plays a throw that rains 20 icicles and fires ice
 * breath toward the centre: one shot from a side spot, or one each way from the middle. Update
 * handles tint recovery, status timers and animation pacing, then calls UpdateBehaviour.
 * UpdateBehaviour drives the flags isMoving, isAttacking, adjustingDirection and usingSpecial,
 * feeds health to the boss bar, knocks back a touching player, and speeds everything up at four
 * health thresholds. Kill opens the first gate, drops the bar and hands the death itself to
 * KillNuk.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class NukLuk : Enemy
    {
        #region Fields
        /// <summary>
        /// This is the spot being walked to or stood at. Starting at Right means the first pick
        /// goes to Left two times in three and to Middle otherwise.
        /// </summary>
        private HeadingToLocation theLocation = HeadingToLocation.Right;
        private Vector2 initialPosition = new Vector2();
        /// <summary>
        /// Pixels moved per update toward xWanted, and also the tolerance used for arriving there.
        /// </summary>
        private float travelSpeed = 4.5f;
        private BossBar bossBar;
        private ProjectileAttack currentAttack, icicleAttack;
        private System.Random randomizer;
        private HeadingToLocation prevLocation;
        private float initialHealth;
        private float xWanted;
        /// <summary>
        /// Counts updates since the last spot choice; a new move is requested when it reaches
        /// moveSpeed.
        /// </summary>
        private short movementCounter;
        private short moveSpeed = 300;
        /// <summary>
        /// Counts updates spent at a spot; the throw starts when it reaches attackingQuickness.
        /// </summary>
        private short attackCounter;
        private float attackingQuickness = 200;
        /// <summary>
        /// Speed given to the ice breath projectiles.
        /// </summary>
        private float attackSpeed = 16.0f;
        private bool isMoving, isAttacking, adjustingDirection;
        private bool usingSpecial;
        /// <summary>
        /// Horizontal knockback added to the player's velocity on a stomp hit.
        /// </summary>
        private int forceStrength = 1000;
        /// <summary>
        /// Counts updates while the throw plays, so that animation advances only every second
        /// update.
        /// </summary>
        private short specialCounter;
        #endregion

        /// <summary>
        /// NukLuk's moves on the Yeti archetype it is drawn with (see Yeti.CurrentAnimation):
        /// moving between spots walks, the stance at a spot strikes, the throw is the second
        /// attack and the flail is the death.
        /// </summary>
        public enum CurrentAnimation { Idle = 1, IdleToWalk = 2, Walk = 3, Throw = 4, Flail = 5 }

        #region Prerequisites
        public NukLuk(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, EnemyType.NukLuk)
        {
            currentDirection = Direction.Left;
            currentAttack = new IceBreath(game);
            icicleAttack = new Icicle(game);
            ectype = new Ectype(game, game.theMenagerie.Yeti, this);
            // The boss has its own Random for spot choice and icicle spread, separate from the one
            // passed to the base.
            randomizer = new Random();
            currentDirection = Direction.Left;

            // Use initial health 
            health = 600;
            damage = 10;
            viewDistance = 60;
            attackDistance = 128;
            attackHeight = 128;
            jumpHeight = 0.2f;
            jumpLength = 10;

            initialSpeed = .6f;

            TheStrength = Strength.Ice;
            theWeakness = Weakness.Fire;

            // With a player present, the boss is worth ExperienceBeforeLevelling; without one it
            // falls back to 100.
            if (game.thePlayer != null)
                experiencePoints = game.thePlayer.ExperienceBeforeLevelling;
            else
                experiencePoints = 100;

            initialHealth = health;

            // This 256-square box lasts only until the first Update, which rebuilds a 168 by 280
            // box.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(256, 0);
            collision[2] = collision[0] + new Vector2(256, 256);
            collision[3] = collision[0] + new Vector2(0, 256);
            position.Y += 50;

            // Only X is kept. The three spots are 350 pixels left of it, on it, and 310 pixels
            // right of it.
            initialPosition.X = position.X;

            // The bar's maximum is the starting health of 600, so it reads full at first. Storing
            // it on game lets UpdateBehaviour push health into it each update until Kill clears
            // it.
            bossBar = new BossBar("Nuk-Luk", new Vector2(1100, 50), 280, 16, initialHealth, game);
            game.bossBar = bossBar;
        }
        #endregion

        #region Functionality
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
            // There must be at least one gate in gateList, or this line throws.
            game.gateList[0].Activate();
            game.bossBar = null;
            game.LerpCamera();
            KillNuk(ref game.destroyList);

            AudioListener listener = new AudioListener();
            listener.Position = new Vector3(640, 360, 0);
            AudioEmitter emitter = new AudioEmitter();
            emitter.Position = new Vector3(position + game.worldRef, 0);
            Random randomizer = new Random();
            // Next(1, 3) returns 1 or 2, picking either death cry with equal chance.
            int randomNumber = randomizer.Next(1, 3);
            switch (randomNumber)
            {
                case 1:
                    game.soundBank.PlayCue("yetiDeath", listener, emitter);
                    break;
                case 2:

                    game.soundBank.PlayCue("yetiDeath2", listener, emitter);
                    break;
            }
        }

        /// <summary>
        /// The order of steps matters: contact and stomp first, then the attack timer and throw,
        /// then choosing a spot, then walking. A spot reached in this update therefore starts
        /// counting its attack from the next update.
        /// </summary>
        protected override void UpdateBehaviour()
        {
            // Update Boss Bar
            if (game.bossBar != null)
                game.bossBar.Update(health);

            if (!isDead)
            {
                // While touching, the player is pushed 2.5 in the direction the boss faces each
                // update.
                if (game.CheckCollision(collision, game.thePlayer.Collision, 0, true).Overlap != 0)
                {
                    if (Flipped == SpriteEffects.FlipHorizontally)
                        game.thePlayer.velocity.X += 2.5f;
                    else if (Flipped == SpriteEffects.None)
                        game.thePlayer.velocity.X -= 2.5f;

                    // Frames 30 to 35 of the Walk animation are the stomp. It only hurts a player
                    // whose green channel is above 200. Zeroing green and blue after a hit tints
                    // the player red and blocks further stomp hits until green is raised above 200
                    // again.
                    if (ectype.currentFrame >= 30 && ectype.currentFrame <= 35 && ectype.currentAnimation == (int)CurrentAnimation.Walk)
                    {
                        if (game.thePlayer.theColour.G > 200)
                        {
                            if (Flipped == SpriteEffects.FlipHorizontally)
                                game.thePlayer.velocity.X += forceStrength;
                            else if (Flipped == SpriteEffects.None)
                                game.thePlayer.velocity.X -= forceStrength;
                            AttackPlayer();
                            game.soundBank.PlayCue("hit");
                            game.thePlayer.theColour.G = 0;
                            game.thePlayer.theColour.B = 0;
                        }
                    }
                }

                // A new spot is requested only while the boss is not attacking, once
                // movementCounter reaches moveSpeed.
                if (isAttacking == false)
                {
                    if (movementCounter >= moveSpeed)
                    {
                        adjustingDirection = true;
                        movementCounter = 0;
                        isMoving = true;
                    }
                }
                else if (isAttacking == true)
                {
                    attackCounter++;

                    // usingSpecial keeps the throw from restarting every update after the limit is
                    // passed. It also freezes movement and spot choice below until the release.
                    if (attackCounter >= attackingQuickness && !usingSpecial)
                    {
                        ectype.currentAnimation = (int)CurrentAnimation.Throw;
                        ectype.currentFrame = 0;
                        usingSpecial = true;
                    }

                    // Frame 35 of the throw is the release, and every projectile for this attack
                    // is made here at once.
                    if (ectype.currentAnimation == (int)CurrentAnimation.Throw && ectype.currentFrame == 35)
                    {
                        for (int i = 0; i < 20; i++)
                        {
                            // Next(-600, 600) gives -600 to 599, so icicles spread over 1200
                            // pixels around the boss. They start 420 pixels above it and fall
                            // straight down at 8 to 11.
                            int randomStart = randomizer.Next(-600, 600);
                            Projectile attack = icicleAttack.CreateProjectile(new Vector2(position.X + randomStart, position.Y + (-420)), 1.0f, new Vector2(0, randomizer.Next(8, 12)), damage);
                            game.enemyProjectileList.Add(attack);
                        }

                        usingSpecial = false;

                        // This is just for normal attack velocity, cone is mid.
                        Vector2 velocity = new Vector2();
                        Vector2 cone = new Vector2();
                        // From the left spot the breath goes right, and from the right spot it
                        // goes left. From the middle, velocity points left and cone points right,
                        // giving one shot each way.
                        if (theLocation == HeadingToLocation.Left)
                            velocity.X = attackSpeed;
                        else if (theLocation == HeadingToLocation.Middle)
                        {
                            velocity.X = -attackSpeed;
                            cone.X = attackSpeed;
                        }
                        else if (theLocation == HeadingToLocation.Right)
                            velocity.X = -attackSpeed;
                        velocity.Y = 0;
                        cone.Y = 0;
                        // Normalising and then scaling keeps the speed at exactly attackSpeed, so
                        // (-16, 0) becomes (-1, 0) and then (-16, 0) again.
                        velocity.Normalize();
                        velocity *= attackSpeed;

                        // Each breath shot starts 30 pixels below the boss's position at scale 3
                        // and carries the boss's damage.
                        Projectile attack1 = currentAttack.CreateProjectile(position + new Vector2(0, 30), 3.0f, velocity, damage);
                        attack1.tag = 72;
                        game.enemyProjectileList.Add(attack1);
                        if (theLocation == HeadingToLocation.Middle)
                        {
                            cone.Normalize();
                            cone *= attackSpeed;
                            Projectile attack2 = currentAttack.CreateProjectile(position + new Vector2(0, 30), 3.0f, cone, damage);
                            attack2.tag = 72;
                            game.enemyProjectileList.Add(attack2);
                        }

                        game.soundBank.PlayCue("footStomp");
                        // After the shots the boss goes straight back to moving with
                        // adjustingDirection set, so its next spot is chosen later in this same
                        // update.
                        isAttacking = false;
                        isMoving = true;
                        adjustingDirection = true;
                        attackCounter = 0;
                        movementCounter = 0;
                        ectype.currentAnimation = (int)CurrentAnimation.Idle;
                    }
                }

                // The new spot always differs from the current one, because a pick that repeats it
                // is turned into another spot. Next(1, 4) gives 1 to 3, so from Middle a 2 rerolls
                // to Left or Right, while a 1 gives Left and a 3 gives Right.
                if (adjustingDirection && !usingSpecial)
                {
                    prevLocation = theLocation;
                    ectype.currentAnimation = (int)CurrentAnimation.IdleToWalk;
                    int randomLocation = randomizer.Next(1, 4);
                    if (randomLocation == 1)
                    {
                        if (theLocation != HeadingToLocation.Left)
                            theLocation = HeadingToLocation.Left;
                        else
                            theLocation = HeadingToLocation.Right;
                    }
                    if (randomLocation == 2)
                    {
                        if (theLocation != HeadingToLocation.Middle)
                            theLocation = HeadingToLocation.Middle;
                        else
                        {
                            // Next(1, 3) is 1 or 2, so a reroll from the middle goes left or right
                            // with equal chance.
                            int randomizeAgain = randomizer.Next(1, 3);
                            if (randomizeAgain <= 1)
                                theLocation = HeadingToLocation.Left;
                            else if (randomizeAgain >= 2)
                                theLocation = HeadingToLocation.Right;
                        }
                    }
                    if (randomLocation == 3)
                    {
                        if (theLocation != HeadingToLocation.Right)
                            theLocation = HeadingToLocation.Right;
                        else
                            theLocation = HeadingToLocation.Left;
                    }

                    // The boss faces its way of travel. At the middle that depends on which side
                    // it came from.
                    if (theLocation == HeadingToLocation.Left)
                    {
                        flipped = SpriteEffects.FlipHorizontally;
                        xWanted = initialPosition.X - 350;
                    }
                    else if (theLocation == HeadingToLocation.Middle)
                    {
                        xWanted = initialPosition.X;
                        if (prevLocation == HeadingToLocation.Left)
                            flipped = SpriteEffects.None;
                        else if (prevLocation == HeadingToLocation.Right)
                            flipped = SpriteEffects.FlipHorizontally;
                    }
                    else if (theLocation == HeadingToLocation.Right)
                    {
                        flipped = SpriteEffects.None;
                        xWanted = initialPosition.X + 310;
                    }
                    // prevLocation is overwritten with the new spot, so outside this block it
                    // holds the current spot.
                    prevLocation = theLocation;
                    adjustingDirection = false;
                    movementCounter = 0;
                }

                // This counts every live update, including those spent attacking, and is reset
                // whenever a spot is chosen.
                movementCounter++;

                // The boss arrives when within travelSpeed of xWanted, so it does not overshoot
                // back and forth. For example, going from 1000 toward 1002 at 4.5 lands on 1004.5,
                // which is inside 997.5 to 1006.5, so it has arrived.
                if (isMoving && !usingSpecial)
                {
                    if (xWanted < position.X)
                        position.X -= travelSpeed;
                    else if (xWanted > position.X)
                        position.X += travelSpeed;

                    if (position.X <= xWanted + travelSpeed && position.X >= xWanted - travelSpeed)
                    {
                        // On arrival the Walk animation starts (its frames 30 to 35 are the stomp
                        // above) and the attack timer begins. At a side spot the boss turns to
                        // face the middle.
                        ectype.currentAnimation = (int)CurrentAnimation.Walk;
                        isAttacking = true;
                        if (theLocation == HeadingToLocation.Left)
                            flipped = SpriteEffects.None;
                        else if (theLocation == HeadingToLocation.Right)
                            flipped = SpriteEffects.FlipHorizontally;
                    }
                }

                // Each later check lowers the threshold and overwrites the values, so the lowest
                // threshold passed wins. With 600 starting health the steps begin below 480, 396,
                // 240 and 120. Nothing here sets the values back.
                if (health < initialHealth * .8f)
                {
                    travelSpeed = 4.8f;
                    moveSpeed = 260;
                    attackingQuickness = 190;
                    attackSpeed = 17;
                    forceStrength = 1200;
                }
                if (health < initialHealth * .66f)
                {
                    travelSpeed = 5;
                    moveSpeed = 250;
                    attackingQuickness = 180;
                    attackSpeed = 18;
                    forceStrength = 1400;
                }
                if (health < initialHealth * .4f)
                {
                    travelSpeed = 5.4f;
                    moveSpeed = 240;
                    attackingQuickness = 170;
                    attackSpeed = 19;
                    forceStrength = 1600;
                }
                if (health < initialHealth * .2f)
                {
                    travelSpeed = 5.7f;
                    moveSpeed = 220;
                    attackingQuickness = 150;
                    attackSpeed = 20;
                    forceStrength = 1800;
                }
            }
        }

        /// <summary>
        /// Builds a 512-pixel square box at the world-offset position.
        /// </summary>
        public void UpdateCollision()
        {
            collision[0] = position + game.worldRef;
            collision[1] = collision[0] + new Vector2(512, 0);
            collision[2] = collision[0] + new Vector2(512, 512);
            collision[3] = collision[0] + new Vector2(0, 512);
        }

        public void KillNuk(ref List<Enemy> destroyList)
        {
            // The boss stops and starts its Flail death animation from frame 0. Clearing isMoving
            // and isAttacking, together with the isDead check in UpdateBehaviour, ends all further
            // movement and attacks.
            isDead = true;
            Velocity = Vector2.Zero;
            prevPosition = position;
            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;
            ectype.currentAnimation = (int)CurrentAnimation.Flail;
            ectype.currentFrame = 0;

            AudioListener listener = new AudioListener();
            listener.Position = new Vector3(640, 360, 0);
            AudioEmitter emitter = new AudioEmitter();
            emitter.Position = new Vector3(position + game.worldRef, 0);
            isMoving = false;
            isAttacking = false;
            isDead = true;
            game.thePlayer.EnemiesKilled++;
        }

        public override void Update(Vector2 aRef)
        {
            // Colour stuff
            if (ectype.colour != new Color(255, 255, 255))
            {
                colourCounter++;
                if (ectype.colour.R != 255)
                    ectype.colour.R += 5;
                if (ectype.colour.B != 255)
                    ectype.colour.B += 5;
                if (ectype.colour.G != 255)
                    ectype.colour.G += 5;
            }
            if (colourCounter == 50)
            {
                ectype.colour = new Color(255, 255, 255); // Set back if bad things didnt happen in time
                colourCounter = 0;
            }

            if (isDead)
            {
                // A dead boss loses poison, freeze and its tint on every update.
                poisoned = false;
                frozen = false;
                poisonedCounter = 0;
                poisonSmokeCounter = 0;
                ectype.colour = new Color(255, 255, 255);
            }

            // Slow Counter
            if (slowed == true)
            {
                // Slow wears off after 40 updates.
                slowCounter++;
                if (slowCounter >= 40)
                {
                    slowed = false;
                    slowCounter = 0;
                }
            }

            UpdateBehaviour();
            // While the throw plays, a frame advances only when specialCounter reaches 2, so the
            // throw runs at half speed. At other times the animation advances one frame per
            // update.
            if (usingSpecial)
                specialCounter++;
            else
                ectype.NextFrame();

            if (specialCounter == 2)
            {
                ectype.NextFrame();
                specialCounter = 0;
            }

            if (!isDead)
            {
                // The box is 168 wide and 280 tall, with its top 220 above position. It is rebuilt
                // only while the boss is alive, so a dead boss keeps its last box.
                collision[0] = position - new Vector2(0, 220);
                collision[1] = collision[0] + new Vector2(168, 0);
                collision[2] = collision[0] + new Vector2(168, 280);
                collision[3] = collision[0] + new Vector2(0, 280);
            }
        }
        #endregion
    }
}
