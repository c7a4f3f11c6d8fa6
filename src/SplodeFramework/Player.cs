/*
 * Simulates, controls and draws the player dinosaur of a side-scroller in which the player
 * normally stays at the screen centre and the world scrolls under it. Each Update turns keyboard
 * and gamepad input, gravity and medium effects into a per-frame impulse and integrates it with a
 * damped Verlet step. That step moves game.worldRef, or the player's own screen position
 * cameraLockedPosition while the camera is locked, and then the impulse and ground flag are
 * cleared. ApplyCollision pushes the world out of overlaps between Updates and sets the ground
 * flag that the next Update reads for jumping and animation. Update also turns shop counters into
 * attack damage, fires projectiles into game.projectileList, tracks heat, health, experience and
 * levels, plays the explosion and ragdoll on death, and keeps tutorial prompts in
 * game.instructionList. Draw renders the current frame or the ragdoll, and Reset restores one
 * life's state while keeping level and shop progress.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SplodeFramework
{
    /// <summary>
    /// The properties here add no checks, so any value assigned from outside is used as is by
    /// Update, Draw and ApplyCollision.
    /// </summary>
    public class Player : GameObject
    {
        // Position 
        private Vector2 position;
        /// <summary>
        /// Screen position of the player while cameraLocked is true. Update sets it to the screen
        /// centre (640,360) on the frame the lock turns on, integrates it in place of worldRef
        /// while locked, and keeps its X within 0 to 1280.
        /// </summary>
        public Vector2 cameraLockedPosition = new Vector2();
        /// <summary>
        /// Previous point for the Verlet-style step: the last game.worldRef while the camera is
        /// free, or the last cameraLockedPosition while it is locked. The gap between it and the
        /// current point is the motion carried into the next frame, so any code that moves the
        /// player directly also overwrites it to avoid a sudden burst of speed.
        /// </summary>
        private Vector2 prevPosition;

        // Bounding info
        public bool cameraLocked, prevLocked;
        /// <summary>
        /// Scratch projection bounds for IsShadowed: max1 and min1 hold a shadow's extent along the
        /// axis under test, max2 and min2 the player's shrunk box.
        /// </summary>
        private float max1, min1, max2, min2;
        private Vector2 edge = new Vector2(0, 0);
        /// <summary>
        /// Also scratch for IsShadowed, together with vert below: the axis being tested and the
        /// corner being projected onto it.
        /// </summary>
        private Vector2 axis = new Vector2(0, 0);
        private Vector2 vert = new Vector2(0, 0);
        private Vector2 overlapAxis = new Vector2(0, 0);

        // Velocity
        public Vector2 velocity;
        public Vector2 velLimit;

        // Positional info
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 PreviousPosition
        {
            get { return prevPosition; }
            set { prevPosition = value; }
        }

        /// <summary>
        /// velocity is a per-frame impulse, not a lasting speed: input, jumps, gravity and medium
        /// effects add to it during Update, the integration step adds it once to the displacement,
        /// and a living player's Update zeroes it before returning. Lasting motion lives in the gap
        /// between the current point and prevPosition.
        /// </summary>
        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }


        // Objects Util
        public bool inSand, inWater;
        private bool colliding = true;
        /// <summary>
        /// Both stored values feed the Lerping branch of Update, which eases worldRef until the
        /// locked screen position is back at the centre; that branch shows the arithmetic.
        /// </summary>
        public Vector2 storedref = new Vector2(); // Stored value, prev worldref value
        public Vector2 storedcamera = new Vector2(); // Stored value, prev camera value

        /// <summary>
        /// Frames left before another attack may fire. Update lowers it by one per frame, a shot is
        /// only created when it is 0, and a shot reloads it from currentAttack.Cooldown.
        /// </summary>
        private int coolDown;

        public int CoolDown
        {
            get { return coolDown; }
            set { coolDown = value; }
        }


        // Miscellaneous Util
        private bool slowed = false;
        /// <summary>
        /// Frames since the slow effect began. Update raises it while slowed and clears both at 40,
        /// and the slow step in movement divides the horizontal impulse by less as it grows.
        /// </summary>
        public int slowCounter;

        public bool Slowed
        {
            get { return slowed; }
            set { slowed = value; }
        }

        /// <summary>
        /// Four corners of the player's hit box in screen coordinates, stored clockwise from
        /// top-left. A living Update rebuilds them from Position every frame, and IsShadowed and
        /// the burning effect read them.
        /// </summary>
        private Vector2[] collision;
        private bool isColliding = false;
        private bool isFlying;
        private bool sploding;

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

        public bool IsFlying
        {
            get { return isFlying; }
            set { isFlying = value; }
        }

        public bool Sploding
        {
            get { return sploding; }
            set { sploding = value; }
        }

        /// <summary>
        /// Point recorded on the frame of the explosion, in the same space as projectiles and
        /// particles (a screen point minus worldRef), 64 right of and 76 below where the explosion
        /// particles were spawned.
        /// </summary>
        private Vector2 splodeSpot;

        public Vector2 SplodeSpot
        {
            get { return splodeSpot; }
            set { splodeSpot = value; }
        }

        /// <summary>
        /// Heat drives most of the danger. Above 7000 the pad vibrates and the coolant prompt
        /// appears, firing speed rises in tiers from 1500 up to 9000, and at 10000 or more the
        /// player explodes. Water outside shadow removes 55 per frame, a pill 3333 and a fireball
        /// 1000, and levelling up sets it to 0.
        /// </summary>
        private float heat;

        public float Heat
        {
            get { return heat; }
            set { heat = value; }
        }

        private bool stillDrawingExp;

        public bool StillDrawingExp
        {
            get { return stillDrawingExp; }
            set { stillDrawingExp = value; }
        }

        private int experienceCounter, experienceHolder;

        public int ExperienceCounter
        {
            get { return experienceCounter; }
            set { experienceCounter = value; }
        }

        public int ExperienceHolder
        {
            get { return experienceHolder; }
            set { experienceHolder = value; }
        }

        /// <summary>
        /// Experience within the current level. Update adds bonusExperience to it and levels up
        /// once it reaches experienceBeforeLevelling, carrying the surplus over.
        /// </summary>
        private int currentExperience;
        /// <summary>
        /// Experience needed for the next level: 25 at level 1, then level*28 minus one sixth of
        /// that, rounded down by integer division.
        /// </summary>
        private int experienceBeforeLevelling;
        private int currentLevel;

        public int CurrentExperience
        {
            get { return currentExperience; }
            set { currentExperience = value; }
        }

        public int ExperienceBeforeLevelling
        {
            get { return experienceBeforeLevelling; }
            set { experienceBeforeLevelling = value; }
        }

        public int CurrentLevel
        {
            get { return currentLevel; }
            set { currentLevel = value; }
        }

        /// <summary>
        /// maxHealth grows by 5 per level, and the low-health heartbeat thresholds are 30% and 15%
        /// of it.
        /// </summary>
        private float health, maxHealth;
        private bool spikeDeath;
        private bool isDead;
        private bool isEating;
        /// <summary>
        /// Set true by ApplyCollision when an overlap has a vertical part, and cleared near the end
        /// of each living Update, so it reports contact found since the last Update. The jump check
        /// also accepts prevIsOnGround.
        /// </summary>
        private bool isOnGround;
        private bool prevIsOnGround;

        public float Health
        {
            get { return health; }
            set { health = value; }
        }

        public float MaxHealth
        {
            get { return maxHealth; }
            set { maxHealth = value; }
        }

        public bool SpikeDeath
        {
            get { return spikeDeath; }
            set { spikeDeath = value; }
        }

        public bool IsDead
        {
            get { return isDead; }
            set { isDead = value; }
        }

        public bool IsEating
        {
            get { return isEating; }
            set { isEating = value; }
        }

        public bool IsOnGround
        {
            get { return isOnGround; }
            set { isOnGround = value; }
        }

        public bool PrevIsOnGround
        {
            get { return prevIsOnGround; }
            set { prevIsOnGround = value; }
        }

        // Launching - flipped is Xna enum which tells the player which direction it's facing
        private SpriteEffects flipped;
        /// <summary>
        /// Ragdoll shown after death. The constructor and Reset build a placeholder, and Update
        /// replaces it with a launched one while its iterations value is 0.
        /// </summary>
        private Ragdoll deadDino;
        /// <summary>
        /// Multiplier on the horizontal carry factor while on the ground. It is 0.925 after
        /// construction or Reset, 1.0 after a flat collision and 0.95 after a recognised slope, and
        /// a lower value sheds horizontal momentum faster.
        /// </summary>
        private float friction;

        public SpriteEffects Flipped
        {
            get { return flipped; }
            set { flipped = value; }
        }

        public Ragdoll DeadDino
        {
            get { return deadDino; }
            set { deadDino = value; }
        }

        public float Friction
        {
            get { return friction; }
            set { friction = value; }
        }

        /// <summary>
        /// Number of the strip set ChangeCostume loads next; it cycles through 1 to 4.
        /// </summary>
        private ushort costume;

        public ushort Costume
        {
            get { return costume; }
            set { costume = value; }
        }

        private short enemiesKilled;

        public short EnemiesKilled
        {
            get { return enemiesKilled; }
            set { enemiesKilled = value; }
        }
        
        /// <summary>
        /// Pills held; the coolant input does nothing while this is 0.
        /// </summary>
        private short coolantCount;

        public short CoolantCount
        {
            get { return coolantCount; }
            set { coolantCount = value; }
        }


        // Bonus Experience Util
        public int bonusExperience;


        // Skill Damage Util
        private int lightningOrbs;
        /// <summary>
        /// Update recomputes the orb count, freezing duration, damage-over-time and the four damage
        /// values below from their shop counters at the start of every frame. Assigning them
        /// directly therefore only lasts until the next Update; the counters hold the real
        /// progress.
        /// </summary>
        private int freezingDuration;
        private int acidDOTDamage;
        private int fireDamage;
        private int iceDamage;
        private int acidDamage;
        private int lightningDamage;
        /// <summary>
        /// Capped at 4.5 each Update and raised by 0.1 per level.
        /// </summary>
        private float heatResistanceCounter;
        private short fireDamageCounter;
        private short iceDamageCounter;
        private short acidDamageCounter;
        private short lightningDamageCounter;

        public int LightningOrbs
        {
            get { return lightningOrbs; }
            set { lightningOrbs = value; }
        }

        public int FreezingDuration
        {
            get { return freezingDuration; }
            set { freezingDuration = value; }
        }

        public int AcidDOTDamage
        {
            get { return acidDOTDamage; }
            set { acidDOTDamage = value; }
        }

        public int FireDamage
        {
            get { return fireDamage; }
            set { fireDamage = value; }
        }

        public int IceDamage
        {
            get { return iceDamage; }
            set { iceDamage = value; }
        }

        public int AcidDamage
        {
            get { return acidDamage; }
            set { acidDamage = value; }
        }

        public int LightningDamage
        {
            get { return lightningDamage; }
            set { lightningDamage = value; }
        }

        public float HeatResistanceCounter
        {
            get { return heatResistanceCounter; }
            set { heatResistanceCounter = value; }
        }

        public short FireDamageCounter
        {
            get { return fireDamageCounter; }
            set { fireDamageCounter = value; }
        }

        public short IceDamageCounter
        {
            get { return iceDamageCounter; }
            set { iceDamageCounter = value; }
        }

        public short AcidDamageCounter
        {
            get { return acidDamageCounter; }
            set { acidDamageCounter = value; }
        }

        public short LightningDamageCounter
        {
            get { return lightningDamageCounter; }
            set { lightningDamageCounter = value; }
        }


        // Visual Util
        private int heartbeatCounter;
        /// <summary>
        /// Only its size is used here, to size the hit box: width minus 78 by height minus 19.
        /// </summary>
        private Texture2D texture;

        /// <summary>
        /// Sprite tint. Other code can lower green and blue, and Update raises each by 15 per frame
        /// until it reaches 255, so any such tint fades back to white. While dead, green and blue
        /// below 255 keep the fire effect going.
        /// </summary>
        public Color theColour;
        /// <summary>
        /// Attack created by the fire input. While it is null, Update gives the attack menu its
        /// frame update.
        /// </summary>
        public ProjectileAttack currentAttack;

        /// <summary>
        /// True from a shot until the breathing strip reaches its last frame. While true it
        /// overrides the movement-based animation choice.
        /// </summary>
        private bool fireBreathing;
        /// <summary>
        /// One-way tutorial flags: each turns true once and stops its prompt from being added
        /// again, since neither Update nor Reset ever sets them back to false.
        /// </summary>
        private bool movedStick, hasShot;
        private bool pillUsed;

        // Particle System Util
        private ExplosionEmberParticleSystem explosionEmber;
        private ExplosionFlameParticleSystem explosionFlame;
        private ExplosionFlashParticleSystem explosionFlash;
        private ExplosionShockParticleSystem explosionShock;
        private ExplosionSmokeParticleSystem explosionSmoke;
        private ExplosionSparkParticleSystem explosionSpark;
        private ExplosionTrailParticleSystem explosionTrail;
        private WalkDustParticleSystem walkDust;
        private BloodParticleSystem blood;
        
        // Animation Util
        private int counter;
        /// <summary>
        /// The strip Update advances and Draw shows.
        /// </summary>
        private CurrentAnimation currentAnimation;
        /// <summary>
        /// While true, Update eases the world reference back after a camera lock instead of
        /// integrating the locked position.
        /// </summary>
        public bool Lerping;

        public CurrentAnimation CurrentAnimation
        {
            get { return currentAnimation; }
            set { currentAnimation = value; }
        }

        /// <summary>
        /// Each strip holds 128 by 83 frames side by side; Draw cuts frame CurrentFrame at x =
        /// CurrentFrame*128.
        /// </summary>
        private Animation Walk, Idle, Jump, IdleToWalk, Breathing;

        /// <summary>
        /// Builds a living player at pos with full health, no heat and level 1, loads its textures
        /// and strips, and keeps references to the shared particle systems. prevPosition starts at
        /// worldRef so the first integration step carries no motion.
        /// </summary>
        public Player(Vector2 pos, DinoSplode game)
            : base(game)
        {
            // Define Player Position and Attributes
            isDead = false;
            isFlying = false;
            Position = pos;
            prevPosition = game.worldRef;
            Velocity = new Vector2(0, 0);
            isColliding = false;
            flipped = SpriteEffects.None;

            // Load Texture/Animation
            theColour = Color.White;
            currentAnimation = CurrentAnimation.IDLE;
            texture = game.Content.Load<Texture2D>("char");
            health = 100;
            maxHealth = 100;
            heat = 0;
            costume = 2;
            sploding = false;
            splodeSpot = Vector2.Zero;
            CoolDown = 0;
            coolantCount = 0;

            // Shop Counters - Global
            stillDrawingExp = false;
            // Shop counters start at 0. The first Update turns that into 6 orbs, a freezing
            // duration of 100 and damage-over-time of 1, replacing the start values set below.
            fireDamageCounter = 0;
            iceDamageCounter = 0;
            acidDamageCounter = 0;
            lightningDamageCounter = 0;
            heatResistanceCounter = 0;
            lightningOrbs = 6;
            freezingDuration = 100;
            acidDOTDamage = 10;

            // Level data
            currentExperience = 0;
            // Level 1 needs 25 experience; later thresholds come from the level-up formula in
            // Update.
            experienceBeforeLevelling = 25;
            currentLevel = 1;

            // Collision
            collision = new Vector2[4];
            // Hit box corners: the top-left is 25 left of and 26 above Position, and the box is
            // the texture less 78 wide and less 19 tall. Update and Reset rebuild it with the same
            // offsets, so a change to the box's shape must be made in all three places.
            collision[0] = new Vector2(position.X - 25, position.Y - 26);
            collision[1] = new Vector2(collision[0].X + (texture.Width - 78), (collision[0].Y));
            collision[2] = new Vector2(collision[0].X + (texture.Width - 78), collision[0].Y + (texture.Height - 19));
            collision[3] = new Vector2(collision[0].X, collision[0].Y + (texture.Height - 19));


            // Load particle systems

            /* Load references of particle engines. They are all now in separate variables, as in each
             * level.cs (level details file), only the explosion engine is ever viewed differently
             * through the use of level art. Since the other details are the same regardless of art,
             * we shouldn't have a problem storing references. */
            explosionEmber = game.theParticleManager.explosionEmber;
            explosionFlame = game.theParticleManager.explosionFlame;
            explosionFlash = game.theParticleManager.explosionFlash;
            explosionShock = game.theParticleManager.explosionShock;
            explosionSmoke = game.theParticleManager.explosionSmoke;
            explosionSpark = game.theParticleManager.explosionSpark;
            explosionTrail = game.theParticleManager.explosionTrail;
            walkDust = game.theParticleManager.walkDust;
            blood = game.theParticleManager.blood;

            // Load Animations
            Walk = new Animation(game.Content.Load<Texture2D>("Animations/walkStrip1"), true, 15, 60);
            Idle = new Animation(game.Content.Load<Texture2D>("Animations/idleStrip1"), true, 15, 30);
            Jump = new Animation(game.Content.Load<Texture2D>("Animations/jumpStrip1"), false, 6, 60);
            IdleToWalk = new Animation(game.Content.Load<Texture2D>("Animations/idle2walkStrip1"), false, 10, 60);
            Breathing = new Animation(game.Content.Load<Texture2D>("Animations/deadStrip1"), false, 6, 15);
            IsOnGround = false;
            PrevIsOnGround = false;
            SpikeDeath = false;
            // Placeholder so Update and Draw have a ragdoll to test before the first death.
            deadDino = new DinoRagdoll(0, 0, Vector2.Zero, 0, false, 0, game);
            // Default ground friction; ApplyCollision raises it to 1.0 or 0.95 on contact.
            friction = 0.925f;
        }


        #region Update and Draw Info

        /// <summary>
        /// Advances the player by one frame. Hit box, vibration, input, firing, physics, animation
        /// and the death check run only while alive. The explosion, ragdoll, levelling and prompt
        /// handling run after them every frame. Press edges compare the live keyboard and pad state
        /// against game.prevKey and game.prevPad.
        /// </summary>
        public override void Update()
        {
            // Cool down while in water and out of the shadows
            if (game.thePlayer.inWater && !game.thePlayer.IsShadowed())
            {
                game.thePlayer.Heat -= 55;
            }

            #region Shop Counter Calculation
            // top level!
            if (currentLevel == 20)
            {
                // stop getting xp
                currentExperience = 0;
                experienceBeforeLevelling = 1337;
            }

            // cap resitance
            if (heatResistanceCounter > 4.5f)
            {
                heatResistanceCounter = 4.5f;
            }

            // Fire Damage calculation
            fireDamage = fireDamageCounter / 6;

            // Ice Splash Damage! + Freezing Time
            iceDamage = iceDamageCounter / 6;
            // 100 plus 5 per ice counter, so 4 counters give 120.
            freezingDuration = 100 + (iceDamageCounter * 5);

            // Acid DOT & Acid Damage
            acidDamage = acidDamageCounter / 6;
            // Damage over time never drops below 1: counters 0 to 11 all give 1, 12 to 17 give 2,
            // and 18 gives 3.
            if (acidDamageCounter / 6 <= 1)
            {
                acidDOTDamage = 1;
            }
            else
            { 
                acidDOTDamage = acidDamageCounter / 6;
            }

            // Lightning Strike Damage
            lightningDamage = lightningDamageCounter / 7;
            // Lightning damage rises one step per 7 counters, and the orb count starts at 6 and
            // gains one per 4 counters, so a counter of 9 fires 8 orbs.
            lightningOrbs = 6 + (lightningDamageCounter / 4);
            #endregion

            #region LowHealth
            // heartbeatCounter cycles faster at lower health. Between 15% and 30% of maxHealth it
            // wraps to 0 after 51, a 52-frame cycle; at or below 15% it wraps after 26, a 27-frame
            // cycle. With maxHealth 100, health 25 uses the slow cycle and 10 the fast one, and
            // above 30 the counter is left as it is.
            if (!isDead)
            {
                if (health <= maxHealth * 0.3f && health > maxHealth * 0.15f)
                {
                    if (heartbeatCounter > 50)
                    {
                        heartbeatCounter = 0;
                    }
                    else
                        heartbeatCounter++;
                }
                else if (health <= maxHealth * 0.15f)
                {
                    if (heartbeatCounter > 25)
                    {
                        heartbeatCounter = 0;
                    }
                    else
                        heartbeatCounter++;
                }

            }
            #endregion

            #region Cam locked stuff
            // Cam lock matches position
            if (prevLocked == false && cameraLocked == true)
            {
                // On the first frame of a lock the player is placed at the screen centre and
                // prevPosition is matched to it, so the locked integration starts from rest.
                cameraLockedPosition = new Vector2(640, 360);
                prevPosition = cameraLockedPosition;
            }

            // Lerping from stored position after level end
            if (Lerping == true)
            {
                // Lerp(a, worldRef, 0.9) keeps 90% of the current value, moving worldRef a tenth
                // of the way toward a = storedref - (storedcamera - 640) each frame.
                // cameraLockedPosition is worldRef shifted by the stored pair, so its X is 640
                // once worldRef reaches a. With storedref.X = -2000 and storedcamera.X = 900, a is
                // -2260 and the locked X falls from 900 toward 640. Between 630 and 650 the lock
                // is released and prevPosition is synced, so no motion carries over.
                game.worldRef.X = MathHelper.Lerp(storedref.X - (storedcamera.X - 640), game.worldRef.X, 0.9f);
                game.worldRef.Y = MathHelper.Lerp(storedref.Y - (storedcamera.Y - 360), game.worldRef.Y, 0.9f);
                cameraLockedPosition = (game.worldRef - storedref) + storedcamera;
                if ((game.worldRef.X - storedref.X) + (storedcamera.X) > 630 && (game.worldRef.X - storedref.X) + (storedcamera.X) < 650)
                {
                    cameraLocked = false;
                    prevPosition = game.worldRef;
                    Lerping = false;
                }
            }


            // Remembered so the lock-on step above runs only on the frame cameraLocked turns true.
            prevLocked = cameraLocked;
            #endregion

            #region Stuff that was in the middle
            // decrement slow timing
            if (slowed == true)
            {
                // The slow effect lasts 40 frames, counted from when slowCounter was last 0.
                slowCounter++;
                if (slowCounter >= 40)
                {
                    slowed = false;
                    slowCounter = 0;
                }
            }


            if (currentAttack == null)
            {
                game.attackMenu.Update();
            }

            // visual updates
            if (theColour.G != 255)
            {
                // Green and blue climb 15 per frame toward 255, so from 0 they take 17 frames. Red
                // is not touched here.
                theColour.G += 15;
            }
            else
            {
                theColour.G = 255;
            }

            if (theColour.B != 255)
            {
                theColour.B += 15;
            }
            else
            {
                theColour.B = 255;
            }

            // fire after cooldown
            if (coolDown > 0)
            {
                // Counts down toward the next allowed shot and never goes below 0 here.
                coolDown--;
            }
            #endregion


            // Everything from here to the explosion check runs only for a living player, so a dead
            // player neither moves nor reads input.
            if (!isDead)
            {
                // Bounding updates
                collision[0] = new Vector2(position.X - 25, position.Y - 26);
                // The box follows Position every frame, so IsShadowed and the water cooling at the
                // top of the next Update see the current placement.
                collision[1] = new Vector2(collision[0].X + (texture.Width - 78), (collision[0].Y));
                collision[2] = new Vector2(collision[0].X + (texture.Width - 78), collision[0].Y + (texture.Height - 19));
                collision[3] = new Vector2(collision[0].X, collision[0].Y + (texture.Height - 19));




                #region Shake if too hot
                // Vibration grows with heat above 7000: (heat - 7000) / 12000 gives about 0.083 at
                // 8000 and 0.25 at 10000 on the left motor. At or below 7000 the pad is stopped
                // only when no timed vibration is running, so effects started through
                // game.TimedVibration are not cut short.
                if (heat > 7000)
                {
                    if (game.useVibration)
                        GamePad.SetVibration(game.controllerIndex, (heat - 7000) / 12000, 0);

                }
                else if (game.vibTimer == 0)
                {
                    GamePad.SetVibration(game.controllerIndex, 0, 0);
                }
                #endregion

                #region Player controls
                // player controls do not work while using shop interface, && dinosaur rolls in lowGrav
                if (!game.attackMenu.Drawing && game.fakeDino.xSpeed == 0)
                {

                    #region Coolant Pills
                    // press right shoulder button, or X on the keyboard
                    if ((Keyboard.GetState().IsKeyDown(Keys.X) && game.prevKey.IsKeyUp(Keys.X) ||
                        (GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.RightShoulder)) &&
                        game.prevPad.Buttons.RightShoulder == ButtonState.Released) && coolantCount > 0)
                    {
                        // decrement, reduce heat
                        coolantCount--;
                        // Accepts a fresh press of X or of the right shoulder, and only while a
                        // pill is held. Three pills remove 9999 heat, just under the 10000
                        // explosion threshold.
                        heat -= 3333;

                        game.soundBank.PlayCue("gulpSteam]");
                        // once pressed, disable coolant int display
                        pillUsed = true;
                    }
                    #endregion



                    if (Keyboard.GetState().IsKeyDown(Keys.D) ||
                        GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X > 0 ||
                        GamePad.GetState(game.controllerIndex).DPad.Right == ButtonState.Pressed)
                    {
                        flipped = SpriteEffects.None;
                        // The stick's X is subtracted because the world reference moves opposite
                        // to the player; the key and the D-pad push as the stick at full tilt.
                        // Speed is capped at 5 in each direction.
                        velocity.X -= 3.25f * (GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X > 0 ? GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X : 1);
                        // With the stick at 0.5 the impulse is 3.25 * 0.5 = 1.625 subtracted; the
                        // key or D-pad alone subtracts the full 3.25.
                        if (velocity.X < -5f / 1f)
                        {
                            velocity.X = -5f / 1f;
                        }
                    }

                    if (Keyboard.GetState().IsKeyDown(Keys.A) ||
                        GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X < 0 ||
                        GamePad.GetState(game.controllerIndex).DPad.Left == ButtonState.Pressed)
                    {
                        flipped = SpriteEffects.FlipHorizontally;
                        // Moving left mirrors the right case. A negative stick X makes the product
                        // negative, so subtracting it adds to velocity, and the key or D-pad uses
                        // -1 for a full +3.25. With both keys held the two impulses cancel, and
                        // the sprite faces left because that facing is set last.
                        velocity.X -= 3.25f * (GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X < 0 ? GamePad.GetState(game.controllerIndex).ThumbSticks.Left.X : -1);
                        if (velocity.X > 5f / 1f)
                        {
                            velocity.X = 5f / 1f;
                        }
                    }

                    // Needs a fresh press of W or the A button. On the ground, from either flag,
                    // and outside sand the full 25 applies. Otherwise sand gives 10, water 22 and
                    // flying 25, checked in that order. The impulse is added once; the integration
                    // step then carries it and gravity wears it down.
                    if ((Keyboard.GetState().IsKeyDown(Keys.W) && !game.prevKey.IsKeyDown(Keys.W)) ||
                        (GamePad.GetState(game.controllerIndex).Buttons.A == ButtonState.Pressed &&
                        game.prevPad.Buttons.A == ButtonState.Released))
                    {

                        // Jump from the ground
                        if ((isOnGround && !inSand) || (prevIsOnGround && !inSand))
                        {
                            // Leave ground - update previous position to avoid velocity hits
                            // only if not cameraLocked!
                            if (!cameraLocked)
                                PreviousPosition = game.worldRef;
                            // Matching prevPosition to the current point drops any carried motion,
                            // so every ground jump starts from the same 25 regardless of how the
                            // player was moving on contact.
                            velocity.Y += 25;
                            game.soundBank.PlayCue("Jump");
                        }

                        // Jump in Sand
                        else if (inSand)
                        {
                            velocity.Y += 10;
                        }

                        // Jump in Water
                        else if (inWater)
                        {
                            velocity.Y += 22;
                        }

                        // Jump in Air
                        else if (isFlying)
                        {
                            velocity.Y += 25;
                            game.soundBank.PlayCue("Jump");
                        }

                    }

                    // shake off attached swarms
                    for (int i = 0; i < game.enemyList.Count; i++)
                    {

                        // Each fresh B press lowers shakeCounter on every attached swarm at once,
                        // and a swarm is killed through game.destroyList when its counter drops
                        // below 1. Only the gamepad button is read here.
                        if (game.enemyList[i].theType == Enemy.EnemyType.AttackSwarm
                            || game.enemyList[i].theType == Enemy.EnemyType.SlowSwarm)
                        {
                            if (game.enemyList[i].attached == true)
                            {
                                if (GamePad.GetState(game.controllerIndex).Buttons.B == ButtonState.Pressed)
                                    if (game.prevPad.Buttons.B == ButtonState.Released)
                                    {
                                        game.enemyList[i].shakeCounter--;
                                        if (game.enemyList[i].shakeCounter < 1) { game.enemyList[i].Kill(ref game.destroyList); }
                                    }

                            }
                        }
                    }




                    // fire a power!
                    if (Keyboard.GetState().IsKeyDown(Keys.Space) && game.prevKey.IsKeyUp(Keys.Space) ||
                        GamePad.GetState(game.controllerIndex).Triggers.Left > game.prevPad.Triggers.Left ||
                        GamePad.GetState(game.controllerIndex).Triggers.Right > game.prevPad.Triggers.Right)
                    {

                        // Fire input is a fresh Space press or either trigger pressed further than
                        // last frame, so a trigger held still does not keep firing. The spawn
                        // point is a screen point minus worldRef. With the camera free it is 64
                        // left or 66 right of centre (576 or 706 against 640) at height 358; when
                        // locked it is the locked screen position itself. distVector gives the
                        // facing direction at 16 units.
                        Vector2 addvector = Vector2.Zero;
                        Vector2 distVector = Vector2.Zero;

                        // facing left
                        if (flipped == SpriteEffects.FlipHorizontally)
                        {
                            if (!cameraLocked)
                            {
                                addvector = (-game.worldRef + new Vector2(576,358));
                            }
                            else
                            {
                                addvector = (cameraLockedPosition - game.worldRef);
                            }
                            distVector.X = -16f;
                        }
                        // facing right
                        else
                        {
                            if (!cameraLocked)
                            {
                                addvector = (-game.worldRef + new Vector2(706, 358));
                            }
                            else
                            {
                                addvector = (cameraLockedPosition - game.worldRef);
                            }
                            distVector.X = 16f;
                        }

                        // Input can arrive during cooldown; the shot is only created once coolDown
                        // has reached 0, and otherwise the spawn point above goes unused.
                        if (coolDown == 0)
                        {
                            CoolDown = currentAttack.Cooldown;

                            // Determine speed of projectile

                            float randSpeed;

                            // Hotter dinosaurs shoot faster. The first matching tier wins and each
                            // test is strictly greater, so heat 6000 gives 1.2 and heat of exactly
                            // 1500 still gives 0.75.
                            if (Heat > 9000)
                            {
                                randSpeed = 1.5f;
                            }
                            else if (Heat > 7000)
                            {
                                randSpeed = 1.35f;
                            }
                            else if (Heat > 5000)
                            {
                                randSpeed = 1.2f;
                            }
                            else if (Heat > 3000)
                            {
                                randSpeed = 1.05f;
                            }
                            else if (Heat > 1500)
                            {
                                randSpeed = 0.9f;
                            }
                            else
                            {
                                randSpeed = 0.75f;
                            }

                            // Acheive boiling over
                            if (Heat > 9500)
                            {
                                // Awarded on any shot fired above 9500 heat.
                                game.achManager.achievements[7].Achieve();
                            }

                            // Fire a powah!
                            if (currentAttack.type == ProjectileAttackType.Lightning)
                            {
                                game.soundBank.PlayCue("shotgunLightning");
                                Vector2 distanceVector = Vector2.Zero;

                                // Lightning fires lightningOrbs projectiles in a fan. The
                                // direction (1, r - 0.5), with r in [0, 1), is normalised and
                                // scaled to length 20, keeping each shot within about 26.6 degrees
                                // of horizontal (atan 0.5), and facing left mirrors X. Each spawns
                                // 0 to 63 units left of the spawn point and uses a fixed 0.2 in
                                // place of the heat-based speed.
                                for (int i = 0; i < lightningOrbs; i++)
                                {
                                    distanceVector = new Vector2(1, (float)DinoSplode.random.NextDouble() - 0.5f);
                                    distanceVector.Normalize();
                                    distanceVector *= 20;

                                    if (flipped == SpriteEffects.FlipHorizontally)
                                    {
                                        distanceVector.X *= -1;
                                    }

                                        
                                    Projectile proj2 = currentAttack.CreateProjectile(addvector + new Vector2(-DinoSplode.random.Next(0, 64), 0), 0.2f, distanceVector, (int)currentAttack.power + lightningDamage);
                                    proj2.fromPlayer = true;
                            
                                    fireBreathing = true;
                                    game.projectileList.Add(proj2);
                                }
                            }
                            else if (currentAttack.type == ProjectileAttackType.IceBreath)
                            {
                                game.soundBank.PlayCue("iceBreath");
                                // Ice, acid and fire differ only in sound cue, bonus damage and,
                                // for fire, heat change; each spawns one projectile at the
                                // heat-based speed.
                                Projectile proj2 = currentAttack.CreateProjectile(addvector, randSpeed, distVector, (int)currentAttack.power + iceDamage);
                                proj2.fromPlayer = true;
                                fireBreathing = true;
                                game.projectileList.Add(proj2);
                            }
                            else if (currentAttack.type == ProjectileAttackType.AcidStream)
                            {
                                game.soundBank.PlayCue("acidFiring");
                                Projectile proj2 = currentAttack.CreateProjectile(addvector, randSpeed, distVector, (int)currentAttack.power + acidDamage);
                                proj2.fromPlayer = true;
                                fireBreathing = true;
                                game.projectileList.Add(proj2);
                            }
                            else if (currentAttack.type == ProjectileAttackType.FireBall)
                            {
                                game.soundBank.PlayCue("fire");
                                Projectile proj2 = currentAttack.CreateProjectile(addvector, randSpeed, distVector, (int)currentAttack.power + fireDamage);
                                proj2.fromPlayer = true;
                                fireBreathing = true;
                                // A fireball vents 1000 heat, floored at 0, which matches the
                                // prompt text about reducing heat.
                                Heat -= 1000;
                                if (Heat < 0)
                                {
                                    Heat = 0;
                                }
                                game.projectileList.Add(proj2);
                            }


                            



                            // Restarts the breathing strip so every shot plays it from the first
                            // frame.
                            Breathing.CurrentFrame = 0;
                        }


                    }



                }
                #endregion


                // Slow movement in mediums
                if (inSand)
                {
                    // Sand and water replace normal gravity with pulls of 0.6 and 0.96, and water
                    // also cuts this frame's horizontal impulse by a third, so 3.25 becomes about
                    // 2.17.
                    velocity.Y -= 0.6f;
                } // Friction
                else if (inWater)
                {
                    velocity.Y -= 0.96f;
                    velocity.X /= 1.5f;
                }
                else
                {
                    if (game.lowGrav)
                    {
                        velocity.Y -= DinoSplode.LOWGRAVITY;
                    }
                    else
                        velocity.Y -= DinoSplode.GRAVITY;
                }

                // Specific attack slow
                if (slowed == true)
                {
                    // These checks are not exclusive, so the divisors stack. Below 10 the impulse
                    // is divided by 4*3*2 = 24, turning 3.25 into about 0.135; from 10 to 19 it is
                    // divided by 6, from 20 to 29 by 2, and from 30 on it is unchanged.
                    if (slowCounter < 10)
                    {
                        velocity.X /= 4;
                    }
                    if (slowCounter < 20)
                    {
                        velocity.X /= 3;
                    }
                    if (slowCounter < 30)
                    {
                        velocity.X /= 2;
                    }
                    if (slowCounter < 40)
                    {
                        velocity.X /= 1;
                    }
                }

                // Integration scheme

                float positionScheme, velocityScheme;
                // For a factor s the next point is s*current - (s-1)*previous + velocity: the
                // current point plus (s-1) times last frame's displacement plus the impulse. So s
                // = 2 keeps all of the last motion and s = 1 keeps none. positionScheme is used
                // for X and velocityScheme for Y. With s = 1.8, current 100 and previous 90, the
                // next X is 180 - 72 = 108 plus the impulse, so 8 of the last 10 units carry over.
                if (inSand)
                {
                    positionScheme = 1.0f;
                    velocityScheme = 1.6f;
                }
                else if (inWater)
                {
                    positionScheme = 1.9f; // Specify Integration Scheme
                    velocityScheme = 1.8f;
                }
                else if (isOnGround)
                {
                    // On the ground the horizontal carry is 1.7 times friction minus 1: about 57%
                    // with the default 0.925, 70% after a flat collision (1.0), and 61.5% after a
                    // recognised slope (0.95).
                    positionScheme = 1.7f * friction; // Simulates surface friction
                    velocityScheme = 2.0f;
                }
                else
                {
                    positionScheme = 1.8f; // Slow horizontal speed
                    velocityScheme = 2.0f;
                }

                // The medium flags are used up here, so whatever detects sand or water must set
                // them again before the next Update, or the player is treated as in air or on the
                // ground.
                inSand = false;
                inWater = false;

                // Per-frame displacement limits: X within 75 either way. Y runs from -50 to +30
                // with the camera free and within 50 either way when locked.
                Vector2 maxScheme = new Vector2(75,50);
                Vector2 maxScheme2 = new Vector2(75,30);
                Vector2 target = new Vector2(0, 0); // Calc new worldRef position first, then do collision resolution
                Vector2 newPosition = default(Vector2);

                // With the camera free, game.worldRef is the integrated point and the player stays
                // at the screen centre. newPosition is the displacement (next minus current), used
                // only to test the limits; when one is exceeded, the excess is taken off the
                // target. A Y displacement of 40 is 10 over the limit of 30, so the target becomes
                // current + 30.
                if (cameraLocked == false)
                {
                    // Calc new position
                    newPosition.X =  (positionScheme) * (game.worldRef.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X - game.worldRef.X;
                    newPosition.Y =  (velocityScheme) * (game.worldRef.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y - game.worldRef.Y;

                    // Set bounds for velocity and clamp it
                    if (newPosition.Y > maxScheme2.Y)
                    {
                        target.Y = velocityScheme * (game.worldRef.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y - (newPosition.Y - maxScheme2.Y);
                    }
                    else if (newPosition.Y < -maxScheme.Y)
                    {
                        target.Y = velocityScheme * (game.worldRef.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y - (newPosition.Y + maxScheme.Y);
                    }
                    else
                    {
                        target.Y = velocityScheme * (game.worldRef.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y;
                    }

                    // Set bounds for pos and clamp it
                    if (newPosition.X > maxScheme.X)
                    {
                        target.X = positionScheme * (game.worldRef.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X - (newPosition.X - maxScheme.X);
                    }
                    else if (newPosition.X < -maxScheme.X)
                    {
                        target.X = positionScheme * (game.worldRef.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X - (newPosition.X + maxScheme.X);
                    }
                    else
                    {
                        target.X = positionScheme * (game.worldRef.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X;
                    }

                    // The old worldRef must become the previous point before the new one is
                    // stored; in the other order the next frame would see no carried motion.
                    prevPosition = game.worldRef;
                    game.worldRef = target;
                }
                else if (Lerping == false)
                {
                    // Calc new position
                    Velocity *= -1;
                    newPosition.X = (positionScheme) * (this.cameraLockedPosition.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X - cameraLockedPosition.X;
                    newPosition.Y = (velocityScheme) * (this.cameraLockedPosition.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y - cameraLockedPosition.Y;

                    // Set bounds for velocity and clamp it
                    if (newPosition.Y > maxScheme.Y)
                    {
                        target.Y = velocityScheme * (this.cameraLockedPosition.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y - (newPosition.Y - maxScheme.Y);
                    }
                    else if (newPosition.Y < -maxScheme.Y)
                    {
                        target.Y = velocityScheme * (this.cameraLockedPosition.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y - (newPosition.Y + maxScheme.Y);
                    }
                    else
                    {
                        target.Y = velocityScheme * (this.cameraLockedPosition.Y) - ((velocityScheme - 1) * (prevPosition.Y)) + Velocity.Y;
                    }

                    // Set bounds for pos and clamp it
                    if (newPosition.X > maxScheme.X)
                    {
                        target.X = positionScheme * (this.cameraLockedPosition.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X - (newPosition.X - maxScheme.X);
                    }
                    else if (newPosition.X < -maxScheme.X)
                    {
                        target.X = positionScheme * (this.cameraLockedPosition.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X - (newPosition.X + maxScheme.X);
                    }
                    else
                    {
                        target.X = positionScheme * (this.cameraLockedPosition.X) - ((positionScheme - 1) * (prevPosition.X)) + Velocity.X;
                    }

                    prevPosition = cameraLockedPosition;
                    this.cameraLockedPosition = target;
                }


                #region Animation Updates and Determination
                // Animation updating
                if (isOnGround == true)
                {
                    // Walking
                    if (Math.Abs(Velocity.X) > 0)
                    {
                        // Walking
                        if (currentAnimation != CurrentAnimation.WALKING && currentAnimation != CurrentAnimation.IDLETOWALK)
                        {
                            // Walking is judged from this frame's impulse alone, so drifting on
                            // carried momentum counts as idle. Starting to walk from any state
                            // except walking or the transition plays the idle-to-walk strip from
                            // its first frame, and the switch below hands over to walking when it
                            // ends.
                            IdleToWalk.CurrentFrame = 0;
                            currentAnimation = CurrentAnimation.IDLETOWALK;
                        }
                        // Create dust when walking
                        walkDust.actionType = WalkDustParticleSystem.ActionType.WALKING;
                        // Walking dust is spawned every frame of ground movement, 36 below the
                        // player's point in world terms.
                        if (cameraLocked == false)
                            walkDust.AddParticles(new Vector2(position.X - game.worldRef.X, position.Y - game.worldRef.Y + 36));
                        else
                            walkDust.AddParticles(new Vector2(-game.worldRef.X + cameraLockedPosition.X, -game.worldRef.Y + cameraLockedPosition.Y + 36));
                    }
                    else
                    {
                        // Idle
                        if (currentAnimation != CurrentAnimation.IDLE)
                        {
                            // The idle strip restarts only when idle is entered, so standing still
                            // keeps it looping.
                            Idle.CurrentFrame = 0;
                        }
                        currentAnimation = CurrentAnimation.IDLE;
                    }
                }
                else
                {
                    // Jumping
                    if (currentAnimation != CurrentAnimation.JUMPING)
                    {
                        // Entering the jump state restarts the strip and emits one dust burst;
                        // staying airborne emits none. It applies to any frame without ground
                        // contact, so walking off a ledge counts too.
                        Jump.CurrentFrame = 0;
                        // Create dust when jumping
                        
                        walkDust.actionType = WalkDustParticleSystem.ActionType.JUMPING;
                        
                        walkDust.AddParticles(new Vector2(position.X - game.worldRef.X + 64, position.Y - game.worldRef.Y + 128));
                    }
                    currentAnimation = CurrentAnimation.JUMPING;
                }

                // Breathing
                if (fireBreathing)
                {
                    // Breathing overrides the choice above until its strip finishes.
                    currentAnimation = CurrentAnimation.BREATHING;
                }
                #endregion

                #region Update Current Animation
                // Update Current Animation
                switch (currentAnimation)
                {
                    case CurrentAnimation.WALKING:
                        Walk.NextFrame();
                        break;
                    case CurrentAnimation.IDLE:
                        Idle.NextFrame();
                        break;
                    case CurrentAnimation.JUMPING:
                        Jump.NextFrame();
                        break;
                    case CurrentAnimation.IDLETOWALK:
                        IdleToWalk.NextFrame();
                        // On its last frame IdleToWalk hands over to Walk, resetting both strips
                        // so the next transition starts from the beginning.
                        if (IdleToWalk.CurrentFrame == IdleToWalk.FrameCount - 1)
                        {
                            IdleToWalk.CurrentFrame = 0;
                            Walk.CurrentFrame = 0;
                            currentAnimation = CurrentAnimation.WALKING;
                        }
                        break;
                    case CurrentAnimation.BREATHING:
                        // fireBreathing is cleared on reaching the last frame, before advancing.
                        // That frame is still drawn, and the next Update picks a movement
                        // animation again.
                        if (Breathing.CurrentFrame == Breathing.FrameCount - 1)
                        {
                            fireBreathing = false;
                        }
                        Breathing.NextFrame();
                        break;
                }
                #endregion

                // The impulse and ground flag last only one frame. Input, gravity and
                // ApplyCollision must supply them again before the next step.
                velocity.X = 0;
                velocity.Y = 0;

                isOnGround = false;

                // The locked screen position is kept within X 0 to 1280 (960 + 320); Y is not
                // limited here.
                if (cameraLocked == true && Lerping == false)
                {
                    if (cameraLockedPosition.X < 0)
                    {
                        cameraLockedPosition.X = 0;
                    }
                    else if (cameraLockedPosition.X > 960 + 320)
                    {
                        cameraLockedPosition.X = 960 + 320;
                    }
                }


                #region Explody Dinosaury
                // Kill player when heat too high / change death menu appearance
                if (heat >= 10000 || health <= 0)
                {
                    // Heat of 10000 or more, or health at or below 0, starts the explosion, which
                    // is handled below in this same Update.
                    sploding = true;
                }
                #endregion

            }


            if (sploding == false)
            {
                // A fresh Z press also starts an explosion, letting the player explode on demand.
                if (Keyboard.GetState().IsKeyDown(Keys.Z) && game.prevKey.IsKeyUp(Keys.Z))
                    sploding = true;
            }
            else
            {
                // Make dino dead
                game.deathCount++;
                // The explosion branch runs once per explosion. It marks the player dead, counts
                // the death, shakes the screen and pad, spawns every explosion particle system at
                // Position - worldRef, records splodeSpot, and then clears sploding so the next
                // frame does not repeat it.
                isDead = true;

                // Then call explode effect

                // Kill player when heat too high / change death menu appearance
                game.TimedVibration(15, 1, 1);
                game.shakeTimer = 20;
                Health = 0;
                game.soundBank.GetCue("mainExplosion");
                game.soundBank.PlayCue("mainExplosion");
                explosionEmber.AddParticles(Position - game.worldRef);
                explosionFlame.AddParticles(Position - game.worldRef);
                explosionFlash.AddParticles(Position - game.worldRef);
                explosionShock.AddParticles(Position - game.worldRef);
                explosionSmoke.AddParticles(Position - game.worldRef);
                explosionSpark.AddParticles(Position - game.worldRef);
                explosionTrail.AddParticles(Position - game.worldRef);

                // Figure out position of Dino so he shows up correct
                splodeSpot = Position - game.worldRef;
                splodeSpot.Y += 76;
                splodeSpot.X += 64;

                // so the game doesn't have to be ready for this (lol)
                Sploding = false;
            }



            // Morph into ragdoll when dead
            if (isDead)
            {
                // A ragdoll whose iterations is 0 is treated as not yet launched. It is replaced
                // by one at the screen centre in world terms (640,360 minus worldRef), and its
                // mass 3 gets a random X speed from -500 to 499 and a Y speed of -300. Blood then
                // comes from masses 1 and 4 every frame while dead.
                if (deadDino.iterations == 0)
                {
                    deadDino = new DinoRagdoll(0, 0, new Vector2(640, 360) - game.worldRef, 0.3f, true, 100, game);
                    deadDino.massArray[3].Velocity.X = (DinoSplode.random.Next()) % 1000 - 500;
                    deadDino.massArray[3].Velocity.Y = -300;
                }
                deadDino.Update();
                blood.AddParticles(deadDino.massArray[1].Position);
                blood.AddParticles(deadDino.massArray[4].Position);

                // burning
                if (theColour.G != 255 && theColour.B != 255)
                {
                    // While dead, fire particles keep coming from the hit box's top-left corner as
                    // long as green and blue both differ from 255; the fade above stops the effect
                    // once both reach it.
                    game.theParticleManager.fire.AddParticles(collision[0]);
                }
            }


            #region Artificial bonus experience
            // Give more experience for killing some enemies
            if (bonusExperience > 0)
            {
                // bonusExperience is a one-frame mailbox: other code adds to it, and here it is
                // folded into currentExperience and zeroed.
                currentExperience += bonusExperience;
                bonusExperience = 0;
            }
            #endregion

            #region Determine player leveling
            // Level updating
            if (currentExperience >= experienceBeforeLevelling)
            {
                // Only one level is gained per Update. Surplus experience is kept and, if it still
                // meets the new threshold, triggers another level on the next frame. Going from
                // level 2 to 3 with 50 of 47 needed leaves 3 experience, and the new threshold is
                // 3*28 = 84 minus 84/6 = 14, which is 70.
                int overFlow = currentExperience - experienceBeforeLevelling;
                if (overFlow <= 0)
                {
                    overFlow = 0;
                }
                currentLevel++;

                // do a quick firework display
                for (int i = 0; i < 10; i++)
                {
                    // Ten flashes at screen point (128,100), turned into world terms by
                    // subtracting worldRef.
                    game.theParticleManager.explosionFlash.AddParticles(-game.worldRef + new Vector2(128, 100));
                }

                // HUD Updating
                game.mainInterface.currentLevel = (currentLevel).ToString();

                // Sound assets
                game.soundBank.PlayCue("lightningStrike");
                // Stat increases
                heatResistanceCounter += 0.1f;
                // Levelling fully heals to the new maximum and clears heat.
                maxHealth += 5;
                health = maxHealth;
                heat = 0;

                // shop
                fireDamageCounter++;
                // Every level also adds one to each shop counter, and the top of the next Update
                // turns that into damage.
                iceDamageCounter++;
                lightningDamageCounter++;
                acidDamageCounter++;

                currentExperience = overFlow;
                experienceBeforeLevelling = currentLevel * 28; // default 28
                int penalty = experienceBeforeLevelling / 6;
                experienceBeforeLevelling -= penalty;
            }
            #endregion

            #region More Swarm Instruction Adder

            // check if you're being sucked by a swarm
            bool forceAdd = false;
            // The B prompt follows whether any swarm is attached. With none, the first B
            // instruction is removed. With one, a B instruction is added unless the list already
            // holds one. The add loop checks each entry for B before testing whether it is the
            // last, so it adds at most one per frame.
            for (int i = 0; i < game.enemyList.Count; i++)
            {
                if (game.enemyList[i].theType == Enemy.EnemyType.AttackSwarm
                    || game.enemyList[i].theType == Enemy.EnemyType.SlowSwarm)
                {
                    if (game.enemyList[i].attached == true)
                    {
                        forceAdd = true;
                        break;
                    }
                }
            }

            if (forceAdd == false)
            {
                // remove prompt if no swarm was found

                for (int i = 0; i < game.instructionList.Count; i++)
                {
                    if (game.instructionList[i].buttonType == ButtonUsed.B)
                    {
                        // Awful, throws out for loop, but there shouldnt be anymore
                        // B instructions left
                        game.instructionList.RemoveAt(i);
                        break;
                    }
                }
            }
            else if (game.instructionList.Count > 0)
            {
                // add prompt if swarm found
                for (int i = 0; i < game.instructionList.Count; i++)
                {
                    if (game.instructionList[i].buttonType == ButtonUsed.B) { break; }

                    if (i == game.instructionList.Count - 1)
                    {
                        // Reached only when the scan hits the last entry without having found a B
                        // instruction.
                        game.instructionList.Add(new Instruction("Tap B to shake off swarms", ButtonUsed.B, InstructionType.Press, game));
                    }
                }

            }
            else
            {
                // Add for the first time
                game.instructionList.Add(new Instruction("Tap B to shake off swarms", ButtonUsed.B, InstructionType.Press, game));
            }
            #endregion

            #region Instruction Adder more generally
            // first attack instruction
            if (game.currentLevel.Powers > 0)
            {
                // cancel instruction if used once
                if (movedStick == false)
                {
                    // Add instruction check
                    if (game.instructionList.Count < 1)
                    {
                        // The prompts below share one pattern. An empty list gets the instruction
                        // directly; otherwise it is added only after a scan reaches the last entry
                        // without finding one for the same button. Once the matching action is
                        // done, the first instruction for that button is removed.
                        game.instructionList.Add(new Instruction("Move right stick to switch attacks", ButtonUsed.RStick, InstructionType.Hold, game));
                    }
                    else
                    {
                        for (int i = 0; i < game.instructionList.Count; i++)
                        {
                            if (game.instructionList[i].buttonType == ButtonUsed.RStick)
                            {
                                break;
                            }
                            else if (game.instructionList[i].buttonType != ButtonUsed.RStick && i == game.instructionList.Count - 1)
                            {
                                game.instructionList.Add(new Instruction("Move right stick to switch attacks", ButtonUsed.RStick, InstructionType.Hold, game));
                            }
                        }
                    }
                }
            }

            // move stick once instruction
            if (GamePad.GetState(game.controllerIndex).ThumbSticks.Right.X != 0 || GamePad.GetState(game.controllerIndex).ThumbSticks.Right.Y != 0)
            {
                // Any right-stick movement marks the attack-switch prompt as learned and removes
                // one RStick instruction, even on levels without powers.
                movedStick = true;

                // Remove instruction since we dont need it
                for (int i = 0; i < game.instructionList.Count; i++)
                {
                    if (game.instructionList[i].buttonType == ButtonUsed.RStick)
                    {
                        game.instructionList.RemoveAt(i);
                        break;
                    }
                }

            }

            // Shooty pea shooter
            if (heat > 0 && hasShot == false)
            {
                // Add instruction check
                if (game.instructionList.Count < 1)
                {
                    // Heat above 0 before any trigger has been pulled shows the attack prompt;
                    // game.sellOut only picks the alternative wording.
                    if (game.sellOut == true) // sell out
                    {
                        game.instructionList.Add(new Instruction("Press a trigger to attack and reduce stink", ButtonUsed.LT, InstructionType.Press, game));
                    }
                    else
                    {
                        game.instructionList.Add(new Instruction("Press a trigger to attack and reduce heat", ButtonUsed.LT, InstructionType.Press, game));
                    }
                }
                else
                {
                    for (int i = 0; i < game.instructionList.Count; i++)
                    {
                        if (game.instructionList[i].buttonType == ButtonUsed.LT)
                        {
                            break;
                        }
                        else if (game.instructionList[i].buttonType != ButtonUsed.LT && i == game.instructionList.Count - 1)
                        {
                            if (game.sellOut == true) // sell out
                            {
                                game.instructionList.Add(new Instruction("Press a trigger to attack and reduce stink", ButtonUsed.LT, InstructionType.Press, game));
                            }
                            else
                            {
                                game.instructionList.Add(new Instruction("Press a trigger to attack and reduce heat", ButtonUsed.LT, InstructionType.Press, game));
                            }
                        }
                    }
                }
            }

            // See if has shot
            // Shooty pea shooter
            if (GamePad.GetState(game.controllerIndex).Triggers.Right > 0 || GamePad.GetState(game.controllerIndex).Triggers.Left > 0)
            {
                // Only the triggers set hasShot, so firing with Space leaves the attack prompt in
                // place.
                hasShot = true;

                // Remove instruction since we dont need it
                for (int i = 0; i < game.instructionList.Count; i++)
                {
                    if (game.instructionList[i].buttonType == ButtonUsed.LT)
                    {
                        game.instructionList.RemoveAt(i);
                        break;
                    }
                }
            }

            // Coolant pill prompt
            if (pillUsed == false && heat > 7000 && !isDead)
            {
                // Add instruction check
                if (game.instructionList.Count < 1)
                {
                    // The pill prompt appears above 7000 heat while alive, until a pill has been
                    // used once.
                    if (game.sellOut == true) // sell out
                    {
                        game.instructionList.Add(new Instruction("Press X to use Old Spice!", ButtonUsed.X, InstructionType.Press, game));
                    }
                    else
                    {
                        game.instructionList.Add(new Instruction("Press X to take a coolant pill", ButtonUsed.X, InstructionType.Press, game));
                    }
                }
                else
                {
                    for (int i = 0; i < game.instructionList.Count; i++)
                    {
                        if (game.instructionList[i].buttonType == ButtonUsed.X)
                        {
                            break;
                        }
                        else if (game.instructionList[i].buttonType != ButtonUsed.X && i == game.instructionList.Count - 1)
                        {
                            if (game.sellOut == true) // sell out
                            {
                                game.instructionList.Add(new Instruction("Press X to use Old Spice!", ButtonUsed.X, InstructionType.Press, game));
                            }
                            else
                            {
                                game.instructionList.Add(new Instruction("Press X to take a coolant pill", ButtonUsed.X, InstructionType.Press, game));
                            }
                        }
                    }
                }
            }

            // See if used pill -> remove prompt
            if (heat < 7000 || isDead)
            {
                // Heat below 7000 or death removes one X prompt; at exactly 7000 the prompt is
                // neither added nor removed.
                for (int i = 0; i < game.instructionList.Count; i++)
                {
                    if (game.instructionList[i].buttonType == ButtonUsed.X)
                    {
                        game.instructionList.RemoveAt(i);
                        break;
                    }
                }
            }
            #endregion

            // Record data for next update
            PrevIsOnGround = isOnGround;
        }

        /// <summary>
        /// Resolves one overlap reported by the collision code. It moves the world reference by
        /// Overlap along Axis, or moves the player's locked screen position the opposite way. Any
        /// axis with a vertical part marks ground contact, including ceilings, and a zero overlap
        /// changes nothing. Update clears isOnGround each frame, so this must run between Updates
        /// for jumping and the ground animations to work.
        /// </summary>
        public void ApplyCollision(CollisionInfo info)
        {
            if (info.Overlap != 0)
            {
                friction = 1.0f;

                if (cameraLocked == false)
                {
                    // Slope handling with the camera free applies when Axis has an X part and a
                    // negative Y part whose sizes match a 1:1 or 1:2 ratio exactly. The push is
                    // then made purely vertical and stretched by 2 or 1.5, with no sideways push,
                    // and friction drops to 0.95. Axis (0.6, -0.6) with overlap 5 moves worldRef.Y
                    // by 5 * -1.2 = -6 and X not at all. Because the test uses exact float
                    // equality, other angles keep the raw axis.
                    if (info.Axis.X != 0 && info.Axis.Y < 0)
                    {
                        if (Math.Abs(info.Axis.X) == Math.Abs(info.Axis.Y))
                        {
                            info.Axis.Y *= 2;
                            info.Axis.X = 0;
                            friction = 0.95f;
                        }
                        else if (Math.Abs(info.Axis.X) * 2 == Math.Abs(info.Axis.Y))
                        {
                            info.Axis.Y *= 1.5f;
                            info.Axis.X = 0;
                            friction = 0.95f;
                        }
                    }
                            


                    game.worldRef.X += info.Overlap * info.Axis.X;
                    game.worldRef.Y += info.Overlap * info.Axis.Y;
                }
                else
                {
                    // The signs are reversed because the player's own screen position moves here,
                    // not the world.
                    cameraLockedPosition.X -= info.Overlap * info.Axis.X;
                    cameraLockedPosition.Y -= info.Overlap * info.Axis.Y;
                }
                if (info.Axis.Y != 0)
                {
                    isOnGround = true;
                }
                // Copies the current ground flag, so once any overlap has set it, both flags stay
                // true until Update clears isOnGround.
                PrevIsOnGround = IsOnGround;

                // Vibrate the controller upon collision, only if there is an overlap
                if (Math.Abs(info.Overlap) > 20 && game.vibTimer == 0)
                {
                    // Overlaps deeper than 20 units rumble the pad briefly, unless a timed
                    // vibration is already running.
                    game.TimedVibration(5, 1, 0);
                }
            }
        }

        /// <summary>
        /// Draws the player inside its own SpriteBatch Begin/End pair: the current animation frame
        /// while alive, otherwise the ragdoll. Each frame is cut from its strip as a 128 by 83
        /// rectangle at CurrentFrame*128 and drawn at 128 by 83. It is placed half the strip's
        /// FrameWidth and FrameHeight up and left of the screen centre when the camera is free, or
        /// of cameraLockedPosition when locked, mirrored by flipped and tinted by theColour.
        /// </summary>
        public override void Draw()
        {
            // If the score state is transitioning and we've gone to the Play state and back,
            // do not draw the player character. We can see the character splodes and then
            // comes back in a low quality state. return out of it we will
            if (game.fakeDino.xSpeed != 0)
                return;

            game.SpriteBatch.Begin();
            #region .
            
            if (!IsDead)
            {
                if (cameraLocked == false)
                {
                    switch (currentAnimation)
                    {
                        case CurrentAnimation.WALKING:
                            game.SpriteBatch.Draw(Walk.Texture, new Rectangle(640 - Walk.FrameWidth / 2,
                                360 - Walk.FrameHeight / 2, 128, 83), new Rectangle(Walk.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.IDLE:
                            game.SpriteBatch.Draw(Idle.Texture, new Rectangle(640 - Idle.FrameWidth / 2,
                                360 - Idle.FrameHeight / 2, 128, 83), new Rectangle(Idle.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.JUMPING:
                            game.SpriteBatch.Draw(Jump.Texture, new Rectangle(640 - Jump.FrameWidth / 2,
                                360 - Jump.FrameHeight / 2, 128, 83), new Rectangle(Jump.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.IDLETOWALK:
                            game.SpriteBatch.Draw(IdleToWalk.Texture, new Rectangle(640 - IdleToWalk.FrameWidth / 2,
                                360 - IdleToWalk.FrameHeight / 2, 128, 83),
                                new Rectangle(IdleToWalk.CurrentFrame * 128, 0, 128, 83), theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.BREATHING:
                            game.SpriteBatch.Draw(Breathing.Texture, new Rectangle(640 - Breathing.FrameWidth / 2,
                                360 - Breathing.FrameHeight / 2, 128, 83), new Rectangle(Breathing.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                    }
                }
                else // Cam Lock Drawing
                {
                    switch (currentAnimation)
                    {
                        case CurrentAnimation.WALKING:
                            game.SpriteBatch.Draw(Walk.Texture, new Rectangle((int)cameraLockedPosition.X - Walk.FrameWidth / 2,
                                (int)cameraLockedPosition.Y - Walk.FrameHeight / 2, 128, 83), new Rectangle(Walk.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.IDLE:
                            game.SpriteBatch.Draw(Idle.Texture, new Rectangle((int)cameraLockedPosition.X - Idle.FrameWidth / 2,
                                (int)cameraLockedPosition.Y - Idle.FrameHeight / 2, 128, 83), new Rectangle(Idle.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.JUMPING:
                            game.SpriteBatch.Draw(Jump.Texture, new Rectangle((int)cameraLockedPosition.X - Jump.FrameWidth / 2,
                                (int)cameraLockedPosition.Y - Jump.FrameHeight / 2, 128, 83), new Rectangle(Jump.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.IDLETOWALK:
                            game.SpriteBatch.Draw(IdleToWalk.Texture, new Rectangle((int)cameraLockedPosition.X - IdleToWalk.FrameWidth / 2,
                                (int)cameraLockedPosition.Y - IdleToWalk.FrameHeight / 2, 128, 83),
                                new Rectangle(IdleToWalk.CurrentFrame * 128, 0, 128, 83), theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                        case CurrentAnimation.BREATHING:
                            game.SpriteBatch.Draw(Breathing.Texture, new Rectangle((int)cameraLockedPosition.X - Breathing.FrameWidth / 2,
                                (int)cameraLockedPosition.Y - Breathing.FrameHeight / 2, 128, 83), new Rectangle(Breathing.CurrentFrame * 128, 0, 128, 83),
                                theColour, 0, Vector2.Zero, flipped, 0);
                            break;
                    }
                }
            }
            else if (deadDino != null)
                deadDino.Draw();

            #endregion
            game.SpriteBatch.End();
        }

        #endregion


        #region Other Functions
        /// <summary>
        /// Returns true when the player's hit box, shrunk by 10 on every side, overlaps any active
        /// shadow area, using a separating-axis test on the Y axis and then the X axis. A shadow's
        /// extent comes from its Area corners 0 and 3 and the player's from hit box corners 0 and
        /// 2, so both are treated as boxes spanned by two points. Touching edges count as overlap
        /// because a gap must be strictly positive. An empty or all-inactive shadow list gives
        /// false.
        /// </summary>
        public bool IsShadowed()
        {
            // collision detection
            float scale = 10; // shrink the player's box so shadow edges are more forgiving
            int v = 0; // counts the axes checked; stays at 2 only when no separating axis is found

            Vector2[] myArea = { new Vector2(collision[0].X, collision[0].Y), new Vector2(collision[1].X, collision[1].Y), new Vector2(collision[2].X, collision[2].Y), new Vector2(collision[3].X, collision[3].Y) };

            if (cameraLocked)
            {
                // When locked, the hit box was still built around the centre, so it is shifted by
                // the locked position's offset from (640,360).
                myArea[0] += cameraLockedPosition - new Vector2(640, 360);
                myArea[1] += cameraLockedPosition - new Vector2(640, 360);
                myArea[2] += cameraLockedPosition - new Vector2(640, 360);
                myArea[3] += cameraLockedPosition - new Vector2(640, 360);
            }

            for (int i = 0; i < game.shadowList.Count; i++)
            {
                if (game.shadowList[i].active)
                {
                    for (v = 0; v < 2; v++)
                    {

                        if (v == 0) { axis.X = 0; axis.Y = 1; }
                        if (v == 1) { axis.X = 1; axis.Y = 0; }



                        // j takes only the values 0 and 3.
                        for (int j = 0; j < 4; j += 3)
                        {
                            // Box 1
                            // Vert simply holds the input point

                            // Calculate projection -> saved in max1
                            vert.X = game.shadowList[i].Area[j].Position.X;
                            vert.Y = game.shadowList[i].Area[j].Position.Y;
                            if (j == 0)
                            {
                                this.max1 = Vector2.Dot(vert, axis);
                                this.min1 = Vector2.Dot(vert, axis);
                            }
                            else
                            {
                                this.max1 = Math.Max(Vector2.Dot(vert, axis), max1);
                                this.min1 = Math.Min(Vector2.Dot(vert, axis), min1);
                            }
                        }

                        for (int p = 0; p < 3; p += 2)
                        {
                            // Box 2
                            vert.X = myArea[p].X;
                            vert.Y = myArea[p].Y;
                            if (p == 0)
                            {
                                // Corner 0 is moved in by scale and corner 2 by minus scale, which
                                // shrinks the box because the hit box is built with corner 0
                                // top-left and corner 2 bottom-right.
                                vert += new Vector2(scale, scale);
                            }
                            else if (p == 2)
                            {
                                vert -= new Vector2(scale, scale);
                            }

                            if (p == 0)
                            {
                                this.max2 = Vector2.Dot(vert, axis);
                                this.min2 = Vector2.Dot(vert, axis);
                            }
                            else
                            {
                                this.max2 = Math.Max(Vector2.Dot(vert, axis), max2);
                                this.min2 = Math.Min(Vector2.Dot(vert, axis), min2);
                            }

                        }

                        // A gap on either side of the two ranges proves separation. On X with a
                        // shadow spanning 100 to 300 and player corners at 280 and 380, the shrunk
                        // range is 290 to 370; min1 100 is below min2 290, and 290 - 300 is not
                        // positive, so this axis does not separate them.
                        if (min1 < min2)
                        {
                            if (min2 - max1 > 0)
                            {
                                v = 99; break;
                            }
                        }
                        else
                        {
                            if (min1 - max2 > 0)
                            {
                                v = 99; break;
                            }
                        }
                    }
                    // No separating axis found, the player overlaps this shadow
                    if (v == 2)
                    {
                        return true;
                    }
                }
            }

            // Code reached end of for loop, no true returns have been found
            return false;
        }

        /// <summary>
        /// Only clears the dead flag; unlike Reset, it leaves health, heat, position and the
        /// ragdoll as they are.
        /// </summary>
        public void Revive()
        {
            isDead = false;
        }

        /// <summary>
        /// Loads the walk, idle, jump and idle-to-walk strips for the current costume number and
        /// then advances it, wrapping from 4 back to 1. Starting from 2, successive calls load sets
        /// 2, 3, 4 and 1, and the breathing strip keeps whatever was loaded before.
        /// </summary>
        public void ChangeCostume()
        {
            Walk.Texture = game.Content.Load<Texture2D>("Animations/walkStrip" + costume);
            Idle.Texture = game.Content.Load<Texture2D>("Animations/idleStrip" + costume);
            Jump.Texture = game.Content.Load<Texture2D>("Animations/jumpStrip" + costume);
            IdleToWalk.Texture = game.Content.Load<Texture2D>("Animations/idle2walkStrip" + costume);
            costume++;
            if (costume > 4)
            {
                costume = 1;
            }
        }

        /// <summary>
        /// Starts a new life. It spends a life unless in trial mode, sends the game to
        /// GameState.LoadGame once lives fall below 0, and restores per-life state: alive, at rest,
        /// idle, 100 health, no heat, no explosion. Level, experience, maxHealth, shop counters,
        /// pills and tutorial flags are kept.
        /// </summary>
        public void Reset(Vector2 position, bool resetPosition)
        {
            // Set this text down
            game.livesDisplayTimer = 120;

            // Get rid of a life if not in trial mode
            if (game.trialMode == false)
                game.livesThisLevel--;

            // If we run out of lives, get the hell outta here
            if (game.livesThisLevel < 0)
            {
                game.newGameState = GameState.LoadGame;
            }

            // Update HUD
            game.mainInterface.currentLevel = (currentLevel).ToString();

            isDead = false;
            isFlying = false;
            Lerping = false;
            if (resetPosition)
                prevPosition = position;
            // prevPosition is matched to the point the next integration step will move, so the new
            // life starts with no carried motion.
            if (cameraLocked == false)
                prevPosition = game.worldRef;
            else
                prevPosition = cameraLockedPosition;
            Velocity = new Vector2(0, 0);
            isColliding = false;
            flipped = SpriteEffects.None;

            // Load Texture/Animation
            theColour = Color.White;
            currentAnimation = CurrentAnimation.IDLE;
            texture = game.Content.Load<Texture2D>("char");
            // Health returns to 100 while maxHealth keeps any level bonus.
            health = 100;
            heat = 0;
            costume = 2;
            sploding = false;
            splodeSpot = Vector2.Zero;
            CoolDown = 0;

            stillDrawingExp = false;

            // Collision
            collision = new Vector2[4];
            // 615,334 is 640 - 25, 360 - 26: the constructor's offsets applied to the screen
            // centre.
            collision[0] = new Vector2(615, 334);
            collision[1] = new Vector2(collision[0].X + (texture.Width - 78), (collision[0].Y));
            collision[2] = new Vector2(collision[0].X + (texture.Width - 78), collision[0].Y + (texture.Height - 19));
            collision[3] = new Vector2(collision[0].X, collision[0].Y + (texture.Height - 19));

            // Same placeholder ragdoll the constructor builds, replacing the one from the last
            // death.
            deadDino = new DinoRagdoll(0, 0, Vector2.Zero, 0, false, 0, game);
            IsOnGround = false;
            PrevIsOnGround = false;
            SpikeDeath = false;

            friction = 0.925f;
        }


        #endregion


    }
}
