/*
 * The abstract base that enemy subclasses extend, covering per-frame status effects, movement,
 * collision box placement, drawing, death with gib spawning, contact damage to the player, and
 * per-level stat tables. Each frame a caller runs Update, which first fades any hit tint and
 * clears effects on the dead. It then ticks the slow, freeze and poison timers, calls the
 * subclass's UpdateBehaviour and the animation step, and moves the enemy from its current and
 * previous positions plus a one-frame velocity impulse. Subclasses drive motion by adding to
 * velocity before the integration step, and velocity is cleared after every step. Combat stats
 * start at zero and are filled in only by AdjustStats, keyed on the game's art set and the enemy
 * type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// The base Enemy class contains data 
    /// that all different enemies will need
    /// </summary>
    public abstract class Enemy
    {
        #region Enums...

        /// <summary>
        /// Facing of the enemy. SwitchDirection toggles only between Left and Right, so a value of
        /// Unknown (999) is left unchanged by it.
        /// </summary>
        public enum Direction
        {
            Left, Right, Unknown = 999
        }

        /// <summary>
        /// Kind of enemy, stored in theType. Update gives Leela, ScourgeRobotron, NukLuk and Yeti
        /// larger collision boxes, Kill counts a SkullTeam as three kills, and AdjustStats picks
        /// its stat row by this value.
        /// </summary>
        public enum EnemyType
        {
            Caveman, Yeti, AttackSwarm, SlowSwarm, FieryCaveman, Mutant, RangedCaveman, SkullTeam,
            Leela, Babi, Sphinctor, Parallox, ParalloxRight, ParalloxLeft, NukLuk, ScourgeRobotron,
        }
        #endregion

        #region Instance variables...

        //This is the game
        public DinoSplode game;
        /// <summary>
        /// Animated sprite instance for this enemy. Update tints it through its colour field and
        /// advances it with NextFrame, Draw renders it, and Kill reads its joint sprite groups and
        /// current animation frame to place gibs.
        /// </summary>
        public Ectype ectype;
        public short armsKilled;
        /// <summary>
        /// Frames spent fading a non-white tint back toward white. Update forces pure white and
        /// resets this when it reaches 50.
        /// </summary>
        public int colourCounter;

        //This is the direction of the enemy at any given moment
        protected Direction currentDirection;
        public bool willCollide = true;

        /// <summary>
        /// position and prevPosition together carry motion. Each step's movement is derived from
        /// their difference, so setting prevPosition equal to position cancels any carried
        /// movement.
        /// </summary>
        public Vector2 position;
        protected Vector2 prevPosition;
        /// <summary>
        /// A one-frame impulse rather than a lasting speed. Gravity and subclass behaviour add to
        /// it, and Update zeroes it after each integration step.
        /// </summary>
        protected Vector2 velocity;

        protected float acceleration;
        protected Weakness theWeakness;
        protected Strength theStrength;
        
        //This is how many experience points the player receives for killing it
        protected int experiencePoints;

        /// <summary>
        /// The four corners of the collision box, clockwise from the top-left. Update rebuilds them
        /// from position after every movement step.
        /// </summary>
        protected Vector2[] collision;
        protected Vector2 edge = new Vector2(0, 0);
        protected Vector2 axis = new Vector2(0, 0);
        protected Vector2 vert = new Vector2(0, 0);
        protected Vector2 overlapAxis = new Vector2(0, 0);

        protected bool isColliding;
        protected bool d;
        
        protected bool isOnGround;
        protected bool isJumping;
        protected bool slowed;
        /// <summary>
        /// Frames the slow effect has lasted. Update clears slowed when this reaches 40.
        /// </summary>
        public int slowCounter;
        protected bool frozen;
        /// <summary>
        /// Frames the enemy has been frozen. Update ends the freeze when this reaches the player's
        /// FreezingDuration.
        /// </summary>
        public int frozenCounter;
        protected bool poisoned;
        /// <summary>
        /// Position within the 600-frame poison cycle. Damage is dealt only while this sits inside
        /// set windows of the cycle.
        /// </summary>
        public int poisonedCounter = 1;
        /// <summary>
        /// Counts damaging poison frames. Every tenth one spawns an acid smoke puff and resets the
        /// count.
        /// </summary>
        public int poisonSmokeCounter;
        protected bool prevIsOnGround;
        protected float initialSpeed;
        public bool isDead;
        protected bool exploding;
        protected int stepCounter;
        
        /// <summary>
        /// The enemy's type... 
        /// </summary>
        public EnemyType theType;

        protected SpriteEffects flipped;
        /// <summary>
        /// Update doubles this into the horizontal carry-over factor. With the constructor's 0.925
        /// that factor is 1.85, which keeps 85% of each frame's horizontal motion.
        /// </summary>
        protected float friction;
        public CurrentCycle currentCycle;
        protected short viewDistance; 
        protected short attackDistance;
        protected short attackHeight;
        protected float jumpHeight;
        protected short jumpLength;
        protected short damage;
        protected float health;

        protected Vector2 groundPosition;

        protected int attacksTaken;

        /// <summary>
        /// Subclass behaviour hook. Update calls it once per frame for any activated enemy, dead or
        /// alive, before the animation step, gravity and integration, so any velocity it adds is
        /// applied in that same frame.
        /// </summary>
        protected abstract void UpdateBehaviour();
        public bool attached;
        protected Vector2 attachedOffset = new Vector2();
        
        /// <summary>
        /// Until this is true, Update does nothing beyond the tint fade and dead-enemy cleanup.
        /// Within this class, only IsOnScreen sets it.
        /// </summary>
        public bool activated; 

        public int shakeCounter;
        public Vector2 center;

        #endregion

        #region Properties...
        
        public Direction CurrentDirection
        {
            get { return currentDirection; }
            set { currentDirection = value; }
        }
        public Vector2 PreviousPosition
        {
            get { return prevPosition; }
            set { prevPosition = value; }
        }
        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }
        public float Acceleration
        {
            get { return acceleration; }
            set { acceleration = value; }
        }
        public Weakness TheWeakness
        {
            get { return theWeakness; }
            set { theWeakness = value; }
        }
        public Strength TheStrength
        {
            get { return theStrength; }
            set { theStrength = value; }
        }
        public int ExperiencePoints
        {
            get { return experiencePoints; }
            set { experiencePoints = value; }
        }
        public Vector2[] Collision
        {
            get { return collision; }
            set { collision = value; }
        }
        public bool IsColliding
        {
            get { return isColliding; }
            set { isColliding = value; }
        }
        public bool IsChasing
        {
            get { return d; }
            set { d = value; }
        }
        public bool IsOnGround
        {
            get { return isOnGround; }
            set { isOnGround = value; }
        }
        public bool IsJumping
        {
            get { return isJumping; }
            set { isJumping = value; }
        }
        public bool Slowed
        {
            get { return slowed; }
            set { slowed = value; }
        }
        public bool Frozen
        {
            get { return frozen; }
            set { frozen = value; }
        }
        public bool Poisoned
        {
            get { return poisoned; }
            set { poisoned = value; }
        }
        public bool PrevIsOnGround
        {
            get { return prevIsOnGround; }
            set { prevIsOnGround = value; }
        }
        public float InitialSpeed
        {
            get { return initialSpeed; }
            set { initialSpeed = value; }
        }
        public bool Exploding
        {
            get { return exploding; }
            set { exploding = value; }
        }
        public int StepCounter
        {
            get { return stepCounter; }
            set { stepCounter = value; }
        }
        public SpriteEffects Flipped
        {
            get { return flipped; }
            set { flipped = value; }
        }
        public float Friction
        {
            get { return friction; }
            set { friction = value; }
        }
        public short ViewDistance
        {
            get { return viewDistance; }
            set { viewDistance = value; }
        }
        public short AttackDistance
        {
            get { return attackDistance; }
            set { attackDistance = value; }
        }
        public short AttackHeight
        {
            get { return attackHeight; }
            set { attackHeight = value; }
        }
        public float JumpHeight
        {
            get { return jumpHeight; }
            set { jumpHeight = value; }
        }
        public short JumpLength
        {
            get { return jumpLength; }
            set { jumpLength = value; }
        }
        public short Damage
        {
            get { return damage; }
            set { damage = value; }
        }
        public float Health
        {
            get { return health; }
            set { health = value; }
        }
        public Vector2 GroundPosition
        {
            get { return groundPosition; }
            set { groundPosition = value; }
        }
        public int AttacksTaken
        {
            get { return attacksTaken; }
            set { attacksTaken = value; }
        }

        #endregion

        #region Constructor...

        /// <summary>
        /// Sets neutral defaults only. Health, damage, ranges, jump and speed values stay zero
        /// until AdjustStats is called, and the constructor does not call it.
        /// </summary>
        public Enemy(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, EnemyType theType)
        {
            this.game = game;
            this.theType = theType;

            position = pos;
            currentCycle = enemyCycle;
            currentDirection = Direction.Left;
            flipped = SpriteEffects.None;
            // Matching prevPosition to position means the first integration step carries no
            // motion.
            prevPosition = position;
            velocity = new Vector2(0, 0);
            isColliding = false;
            isJumping = false;

            flipped = SpriteEffects.None;
            IsOnGround = true;
            PrevIsOnGround = false;     
            health = 0;
            damage = 0;
            viewDistance = 0;
            attackDistance = 0;
            attackHeight = 0;

            jumpHeight = 0;
            jumpLength = 0;

            attacksTaken = 0;
            InitialSpeed = 0;
            acceleration = 0;

            // The source of the horizontal carry-over factor used in Update (2 × 0.925 = 1.85).
            friction = .925f;

            TheWeakness = Weakness.Nothing;
            theStrength = Strength.Nothing;

            isDead = false;

            // Allocated once here and refilled in place by every Update that reaches the
            // integration step.
            collision = new Vector2[4];
        }

        #endregion

        /// <summary>
        /// This function does all the behaviour 
        /// for the enemy
        /// </summary>
        public virtual void Update(Vector2 aRef)
        {
            // Hit tint fade. While the colour is not white, each channel below 255 rises by 5 per
            // frame and the frame count grows. A channel starting at 0 would need 51 steps to
            // reach 255, so the snap to white at count 50 finishes the fade. This runs before the
            // activation check, so inactive enemies still fade.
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
                ectype.colour = new Color(255, 255, 255);
                colourCounter = 0;
            }
            
            // Dead enemies have poison and freeze cleared and their tint forced to white on every
            // frame, so no status effect outlives them.
            if (isDead) 
            {
                poisoned = false;
                frozen = false;
                poisonedCounter = 0;
                poisonSmokeCounter = 0;
                ectype.colour = new Color(255, 255, 255);
            }

            // Inactive enemies stop here, with no timers, behaviour, animation or movement.
            if (!activated)
            {
                return;
            }
            
            // Slowing lasts 40 frames and then clears itself.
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

                if (frozenCounter >= game.thePlayer.FreezingDuration)
                {
                    frozen = false;
                    frozenCounter = 0;
                }
            }

            // Poison runs a 600-frame cycle and then turns itself off. Damage lands only while the
            // counter is in one of five inclusive windows: 0–80, then the 21-frame pulses 180–200,
            // 300–320, 420–440 and 540–560. Each frame in a window costs AcidDOTDamage/7 health.
            // For example, with AcidDOTDamage 14, that is 2 per frame, or 42 over one 21-frame
            // pulse.
            if (poisoned)
            {
                poisonedCounter++;

                if (poisonedCounter <= 600 && !isDead)
                {
                    if ((poisonedCounter >= 0 && poisonedCounter <= 80) ||
                        (poisonedCounter >= 180 && poisonedCounter <= 200) ||
                        (poisonedCounter >= 300 && poisonedCounter <= 320) ||
                        (poisonedCounter >= 420 && poisonedCounter <= 440) ||
                        (poisonedCounter >= 540 && poisonedCounter <= 560))                       
                    {
                        health -= game.thePlayer.AcidDOTDamage/7f;
                        
                        poisonSmokeCounter++;

                        // Tints the enemy green only on damaging frames. Between windows, the fade
                        // at the top of Update brings the colour back toward white.
                        ectype.colour.G = 240;

                        if (ectype.colour.R != 0)
                            ectype.colour.R = 0;
                        if (ectype.colour.B != 0)
                            ectype.colour.B = 0;

                       
                        
                        // One acid smoke puff per ten damaging frames, placed 30 right and 60
                        // above the enemy's position.
                        if (poisonSmokeCounter == 10)
                        {
                            game.theParticleManager.acidSmoke.AddParticles(position + new Vector2(30, -60));
                            poisonSmokeCounter = 0;
                        }

                        // Kill sets isDead, so the !isDead test above stops further poison ticks,
                        // and the rest of this Update takes the dead path after the behaviour and
                        // animation calls.
                        if (health <= 0)
                        {
                            Kill(ref game.destroyList);
                        }
                    }

                    // At the end of the cycle the poison clears and the counter returns to 0 for
                    // the next application.
                    if (poisonedCounter == 600)
                    {
                        poisoned = false;
                        poisonedCounter = 0;
                    }
                }
            }

            // These calls run for dead enemies too, so a death animation keeps advancing; only
            // movement is skipped for the dead below.
            UpdateBehaviour();
            ectype.NextFrame();

            // A dead enemy is pinned in place: the impulse is cleared and prevPosition is matched
            // so no motion carries over.
            if (isDead)
            {
                Velocity = Vector2.Zero;
                prevPosition = position;
                return;
            }

            // Gravity is added to the vertical impulse only during gameplay, using the low-gravity
            // constant when that mode is on.
            if (game.gameState == GameState.Gameplay)
            {
                if (!game.lowGrav)
                {
                    velocity.Y += DinoSplode.GRAVITY;
                }
                else
                {
                    velocity.Y += DinoSplode.LOWGRAVITY;
                }
            }

            // Horizontal carry-over comes from friction, while the vertical factor of 2 keeps all
            // vertical motion with no damping, so jumps and falls keep their speed apart from
            // gravity.
            float drag = (2 * friction);
            float elasticity = 2;

            // Caps on the per-frame step: 75 horizontally and 50 vertically.
            Vector2 maxVelocity = new Vector2(75, 50);
            Vector2 newPosition = new Vector2(0, 0);
            Vector2 displacement = new Vector2();

            // Freezing scales down only this frame's horizontal impulse, not the motion carried
            // from prevPosition. The scale eases from 1/5 back to full over 80 frames in 20-frame
            // bands, and freezing takes precedence over slowing.
            if (frozen)
            {

                if (frozenCounter < 20)
                {
                    velocity.X = velocity.X / 5;
                }
                else if (frozenCounter < 40)
                {
                    velocity.X = velocity.X / 4;
                }
                else if (frozenCounter < 60)
                {
                    velocity.X = velocity.X / 3;
                }
                else if (frozenCounter < 80)
                {
                    velocity.X = velocity.X / 2;
                }
            }
            else if (slowed)
            {
                // Slowing eases the horizontal impulse from 1/4 back to full over its 40 frames in
                // 10-frame bands, and the last band leaves it unchanged.
                if (slowCounter < 10)
                {
                    velocity.X = velocity.X / 4;
                }
                else if (slowCounter < 20)
                {
                    velocity.X = velocity.X / 3;
                }
                else if (slowCounter < 30)
                {
                    velocity.X = velocity.X / 2;
                }
                else if (slowCounter < 40)
                {
                    velocity.X = velocity.X / 1;
                }
            }

            // displacement is this frame's step, meaning the new position minus the current one.
            displacement.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X - position.X;
            // With the factor 2, this reduces to (position − prevPosition) + velocity. For
            // example, Y 100, previous Y 95 and impulse 1 give a step of 6.
            displacement.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y - position.Y;

            // Clamping subtracts the excess from the unclamped result, which leaves the new Y
            // exactly 50 from the current Y. For example, a step of 62 has an excess of 12, so the
            // enemy moves only 50.
            if (displacement.Y > maxVelocity.Y)
            {
                newPosition.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y - (displacement.Y - maxVelocity.Y);
            }
            else if (displacement.Y < -maxVelocity.Y)
            {
                newPosition.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y - (displacement.Y + maxVelocity.Y);
            }
            else
            {
                newPosition.Y = elasticity * position.Y - (elasticity - 1) * prevPosition.Y + Velocity.Y;
            }

            // Horizontal integration with the 1.85 factor. For example, X 100, previous X 90 and
            // no impulse give 185 − 76.5 = 108.5, a step of 8.5, which is 85% of the previous 10.
            // Steps beyond ±75 are clamped the same way as vertical ones.
            if (displacement.X > maxVelocity.X)
            {
                newPosition.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X - (displacement.X - maxVelocity.X);
            }
            else if (displacement.X < -maxVelocity.X)
            {
                newPosition.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X - (displacement.X + maxVelocity.X);
            }
            else
            {
                newPosition.X = drag * position.X - (drag - 1) * prevPosition.X + Velocity.X;
            }

            // Shift the positions and clear the impulse, so next frame's gravity and behaviour
            // start from zero.
            prevPosition = position;
            position = newPosition;
            velocity.X = 0;
            velocity.Y = 0;

            // Default box: 64 wide and 128 tall, reaching from 48 above the position to 80 below
            // it.
            collision[0] = position + new Vector2(0, -48);
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
            
            // Larger types replace the default. Leela, NukLuk and Yeti use 128 by 280, from 220
            // above to 60 below the position, while ScourgeRobotron uses 320 by 240, starting 128
            // left of and 160 above the position.
            if (theType == EnemyType.Leela)
            {
                collision[0] = position + new Vector2(0, -220);
                collision[1] = collision[0] + new Vector2(128, 0);
                collision[2] = collision[0] + new Vector2(128, 280);
                collision[3] = collision[0] + new Vector2(0, 280);
            }
            else if (theType == EnemyType.ScourgeRobotron)
            {
                collision[0] = position + new Vector2(-128, -160);
                collision[1] = collision[0] + new Vector2(320, 0);
                collision[2] = collision[0] + new Vector2(320, 240);
                collision[3] = collision[0] + new Vector2(0, 240);
            }
            else if (theType == EnemyType.NukLuk || theType == EnemyType.Yeti)
            {
                collision[0] = position + new Vector2(0, -220);
                collision[1] = collision[0] + new Vector2(128, 0);
                collision[2] = collision[0] + new Vector2(128, 280);
                collision[3] = collision[0] + new Vector2(0, 280);
            }
        }

        /// <summary>
        /// A function that determines if the enemy is on the screen or not
        /// </summary>
        public void IsOnScreen()
        {
            // worldRef converts a world X into a screen X. This only ever sets activated to true,
            // so an enemy that has scrolled into view stays activated as far as this method is
            // concerned.
            if (position.X + game.worldRef.X > 0 && position.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH)
            {
                activated = true;
            }
        }

        /// <summary>
        /// Simply applys the collision to the enemy
        /// </summary>
        /// <param name="info"></param>
        public void ApplyCollision(CollisionInfo info)
        {
            // Pushes the enemy out along the collision axis by the overlap. Only a push with a
            // horizontal component sets isColliding, so a purely vertical push such as floor
            // contact does not. An overlap of zero changes nothing.
            if (info.Overlap != 0)
            {
                position.X += info.Overlap * info.Axis.X;
                position.Y += info.Overlap * info.Axis.Y;                  

                if (info.Axis.X != 0)
                {
                    isColliding = true;
                }
            }
        }

        /// <summary>
        /// This function draws the enemy
        /// </summary>
        public virtual void Draw()
        {
            // Opens and closes its own SpriteBatch pass, so it has to be called outside any other
            // Begin/End pair. Sprites are drawn only when the screen X is between -256 and 1536,
            // offset by (40, 80) from the position.
            game.SpriteBatch.Begin();

            if (position.X + game.worldRef.X > -256 && position.X + game.worldRef.X < 1536)
            {
                ectype.Draw(position + game.worldRef + new Vector2(40, 80), flipped);
            }

            game.SpriteBatch.End();
        }

        /// <summary>
        /// Determines whether the enemy is near the visible area
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        {
            // Treats anything within one full screen width beyond either edge as visible. This is
            // a wider band than the one IsOnScreen uses to activate enemies.
            if (position.X + game.worldRef.X > -DinoSplode.SCREEN_WIDTH && position.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH * 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This function switches the direction that the enemy is moving...
        /// </summary>
        public void SwitchDirection()
        {
            // Unknown is matched by neither branch and is left as it is.
            if (currentDirection == Direction.Left)
            {
                currentDirection = Direction.Right;
            }
            else if (currentDirection == Direction.Right)
            {
                currentDirection = Direction.Left;
            }

        }

        /// <summary>
        /// This function forces the enemy to jump.
        /// </summary>
        public void EnemyJump()
        {
            // Negative Y is upward, since gravity adds positive Y. This overwrites any vertical
            // impulse already queued, and it takes effect at the next integration, after which the
            // undamped vertical carry-over keeps the enemy rising until gravity cancels it.
            velocity.Y = -jumpHeight;
            IsJumping = false;
            isColliding = false;
        }

        /// <summary>
        /// Kills the enemy...
        /// </summary>
        /// <param name="destroyList"></param>
        public virtual void Kill(ref List<Enemy> destroyList)
        {
            // Dead enemies skip physics in Update. Zeroing the impulse and matching prevPosition
            // stops any motion from carrying over.
            isDead = true;
                    
            Velocity = Vector2.Zero;
            prevPosition = position;

            // ExperienceHolder receives only this kill's amount, while CurrentExperience
            // accumulates it.
            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;

            //Play the kill sound
            game.soundBank.PlayCue("squish");

            // Each joint sprite group yields up to three gibs, one per non-null texture. Each gib
            // is placed at the joint's offset in the current animation frame, with its X mirrored.
            // Because Next() is never negative, the launch velocity is −12 to 12 horizontally and
            // −25 to −1 vertically, which is always upward. The index i is also used in the
            // current frame's jointInfoList.
            for (int i = 0; i < ectype.jointSpriteGroupList.Count; i++)
            {
                if (ectype.jointSpriteGroupList[i].texture1 != null)
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture1,
                                             position + new Vector2(-(ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i]).position.X, (ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i]).position.Y),
                                             new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25),
                                             ectype.archetype.random, game));

                if (ectype.jointSpriteGroupList[i].texture2 != null)
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture2,
                                             position + new Vector2(-(ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i]).position.X, (ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i]).position.Y),
                                             new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25),
                                             ectype.archetype.random, game));

                if (ectype.jointSpriteGroupList[i].texture3 != null)
                    game.gibList.Add(new Gib(ectype.jointSpriteGroupList[i].texture3,
                                             position + new Vector2(-(ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i]).position.X, (ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i]).position.Y),
                                             new Vector2(ectype.archetype.random.Next() % 25 - 12, ectype.archetype.random.Next() % 25 - 25),
                                             ectype.archetype.random, game));
            }

            // Queues this enemy on the list it is given. The poison path in Update passes
            // game.destroyList.
            destroyList.Add(this);

            game.thePlayer.EnemiesKilled += 1;

            //to compensate for the extra widgets given in for the skull teams
            if (theType == EnemyType.SkullTeam)
            {
                game.thePlayer.EnemiesKilled += 2;
            }
        }

        /// <summary>
        /// Subtracts the enemy's attack damage from the players health
        /// </summary>
        public virtual void AttackPlayer()
        {
            // Takes this enemy's damage from the player's health. The red tint is applied only
            // when the player is pure white, so a hit during an existing tint does not restart it.
            game.TimedVibration(4, 1.0f, 0);

            //because the enemy collided against the player
            game.thePlayer.Health -= damage;

            if (game.thePlayer.theColour.G == 255 && game.thePlayer.theColour.R == 255 && game.thePlayer.theColour.B == 255)
            {
                game.thePlayer.theColour.R = 255;
                game.thePlayer.theColour.G = 0;
                game.thePlayer.theColour.B = 0;
            }
        }

        /// <summary>
        /// First checks the current level, then the type, and sets the
        /// stats accordingly...
        /// </summary>
        /// <param name="game"></param>
        public void AdjustStats(DinoSplode game)
        {
            // Any enemy whose art set and type have no row here keeps 5 experience points and the
            // stats it already had, which are zero from the constructor unless set elsewhere. The
            // art set blocks are independent, but artSet holds one value, so at most one block
            // applies.
            experiencePoints = 5;

            #region Arctic Enemy Strengths...

            if (game.artSet == ArtSet.arctic)
            {
                // This arctic row is chosen by the object's class (is Caveman) rather than by
                // theType, unlike every other row in this method.
                if (this is Caveman)
                {
                    health = 25;
                    damage = 8;
                    viewDistance = 60;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .6f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 5;
                }
                else if (theType == EnemyType.RangedCaveman)
                {
                    health = 25;
                    damage = 3;
                    viewDistance = 60;
                    attackDistance = 700;
                    attackHeight = 640;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 6;
                }
                else if (theType == EnemyType.Yeti)
                {
                    health = 85;
                    damage = 10;
                    viewDistance = 25;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 12;
                }
            }
            
            #endregion

            #region Jungle Enemy Strengths...

            // Jungle rows. Compared with the arctic rows, cavemen get more health, and the swarms
            // and SkullTeam appear.
            if (game.artSet == ArtSet.jungle)
            {
                if (theType == EnemyType.Caveman)
                {
                    health = 65;
                    damage = 8;
                    viewDistance = 60;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .6f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Ice;

                    experiencePoints = 6;
                }
                else if (theType == EnemyType.RangedCaveman)
                {
                    health = 45;
                    damage = 8;
                    viewDistance = 100;
                    attackDistance = 700;
                    attackHeight = 640;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .7f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Ice;

                    experiencePoints = 8;
                }
                else if (theType == EnemyType.AttackSwarm)
                {
                    health = 10;
                    damage = 3;
                    viewDistance = 60;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .7f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 3;
                }
                else if (theType == EnemyType.SlowSwarm)
                {
                    health = 10;
                    damage = 3;
                    viewDistance = 60;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .7f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 3;
                }
                else if (theType == EnemyType.Yeti)
                {
                    health = 85;
                    damage = 10;
                    viewDistance = 75;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .1f;
                    jumpLength = 5;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 12;
                }
                else if (theType == EnemyType.SkullTeam)
                {
                    health = 45;
                    damage = 8;
                    viewDistance = 75;
                    attackDistance = 256;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    InitialSpeed = .5f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Ice;

                    experiencePoints = 15;
                }
            }
            #endregion

            #region Desert Enemy Attributes...

            // Desert rows add FieryCaveman, which is low in health but has the longest view
            // distance of this block.
            if (game.artSet == ArtSet.desert)
            {
                if (theType == EnemyType.Caveman)
                {
                    health = 65;
                    damage = 8;
                    viewDistance = 75;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .3f;
                    jumpLength = 15;
                    InitialSpeed = .7f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Ice;

                    experiencePoints = 8;
                }
                else if (theType == EnemyType.RangedCaveman)
                {
                    health = 45;
                    damage = 8;
                    viewDistance = 75;
                    attackDistance = 700;
                    attackHeight = 640;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    InitialSpeed = .6f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Ice;

                    experiencePoints = 9;
                }
                else if (theType == EnemyType.FieryCaveman)
                {
                    health = 10;
                    damage = 3;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .1f;
                    jumpLength = 5;
                    initialSpeed = .8f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Acid;

                    experiencePoints = 8;
                }
                else if (theType == EnemyType.AttackSwarm)
                {
                    health = 10;
                    damage = 3;
                    viewDistance = 75;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 4;
                }
                else if (theType == EnemyType.SlowSwarm)
                {
                    health = 10;
                    damage = 3;
                    viewDistance = 75;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .7f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 4;
                }
                else if (theType == EnemyType.SkullTeam)
                {
                    health = 45;
                    damage = 8;
                    viewDistance = 75;
                    attackDistance = 256;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    InitialSpeed = .5f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Ice;

                    experiencePoints = 15;
                }
            }

            #endregion

            #region Mountain Enemy Attributes...

            // Mountain rows mirror the arctic ones with higher health. Yeti gives 10 experience
            // points here instead of 12.
            if (game.artSet == ArtSet.mountain)
            {
                if (theType == EnemyType.Caveman)
                {
                    health = 45;
                    damage = 8;
                    viewDistance = 60;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .7f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 6;
                }
                else if (theType == EnemyType.RangedCaveman)
                {
                    health = 45;
                    damage = 8;
                    viewDistance = 60;
                    attackDistance = 700;
                    attackHeight = 640;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .6f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 7;
                }
                else if (theType == EnemyType.Yeti)
                {
                    health = 85;
                    damage = 10;
                    viewDistance = 60;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 10;
                }
                else if (theType == EnemyType.SkullTeam)
                {
                    health = 45;
                    damage = 8;
                    viewDistance = 75;
                    attackDistance = 256;
                    attackHeight = 128;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    InitialSpeed = .5f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Ice;

                    experiencePoints = 15;
                }
            }

            #endregion

            #region Lab Enemy Attributes...

            // Lab rows give most enemies more damage and experience than earlier art sets, and add
            // the Mutant.
            if (game.artSet == ArtSet.lab)
            {
                if (theType == EnemyType.AttackSwarm)
                {
                    health = 25;
                    damage = 6;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .8f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Lightning;

                    experiencePoints = 6;
                }
                else if (theType == EnemyType.SlowSwarm)
                {
                    health = 25;
                    damage = 6;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .7f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Lightning;

                    experiencePoints = 6;
                }
                // This starts a second if chain after the swarm checks. Because theType holds a
                // single value, at most one branch in the block still applies.
                if (theType == EnemyType.Caveman)
                {
                    health = 65;
                    damage = 10;
                    viewDistance = 75;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .7f;
                    TheStrength = Strength.Acid;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 10;
                }
                else if (theType == EnemyType.RangedCaveman)
                {
                    health = 65;
                    damage = 10;
                    viewDistance = 75;
                    attackDistance = 700;
                    attackHeight = 640;
                    jumpHeight = .2f;
                    jumpLength = 10;
                    initialSpeed = .6f;
                    TheStrength = Strength.Acid;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 12;
                }
                else if (theType == EnemyType.Yeti)
                {
                    health = 85;
                    damage = 12;
                    viewDistance = 75;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .8f;
                    TheStrength = Strength.Acid;
                    theWeakness = Weakness.Lightning;

                    experiencePoints = 18;
                }
                else if (theType == EnemyType.SkullTeam)
                {
                    health = 65;
                    damage = 10;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .5f;
                    jumpLength = 30;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 16;
                }
                else if (theType == EnemyType.FieryCaveman)
                {
                    health = 10;
                    damage = 3;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .1f;
                    jumpLength = 5;
                    initialSpeed = .8f;
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Acid;

                    experiencePoints = 8;
                }
                else if (theType == EnemyType.Mutant)
                {
                    health = 85;
                    damage = 12;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .5f;
                    jumpLength = 30;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 24;
                }
            }

            #endregion
            
            #region Moon Enemy Strengths...

            // Moon rows cover only Caveman, SkullTeam and Mutant. Any other type keeps the default
            // 5 experience points and its existing stats.
            if (game.artSet == ArtSet.moon)
            {
                if (theType == EnemyType.Caveman)
                {
                    health = 65;
                    damage = 10;
                    viewDistance = 75;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .4f;
                    jumpLength = 20;
                    initialSpeed = .7f;                    
                    TheStrength = Strength.Fire;
                    theWeakness = Weakness.Lightning;

                    experiencePoints = 10;
                }
                else if (theType == EnemyType.SkullTeam)
                {
                    health = 65;
                    damage = 10;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .5f;
                    jumpLength = 30;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 15;
                }
                else if (theType == EnemyType.Mutant)
                {
                    health = 85;
                    damage = 12;
                    viewDistance = 100;
                    attackDistance = 128;
                    attackHeight = 128;
                    jumpHeight = .5f;
                    jumpLength = 30;
                    initialSpeed = .8f;
                    TheStrength = Strength.Ice;
                    theWeakness = Weakness.Fire;

                    experiencePoints = 24;
                }
            }

            #endregion

        }
    }
}
