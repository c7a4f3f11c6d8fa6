/*
 * Drives a boss enemy that falls under gravity using clamped Verlet-style integration and, while
 * alive, cycles through contact swings, two turret volleys, a flamethrower sweep and a four-beam
 * laser. UpdateBehaviour chooses among these with counters and with checks on
 * ectype.currentAnimation and currentFrame. The constructor registers a BossBar as game.bossBar;
 * UpdateBehaviour refreshes it with health and Kill clears it. Kill's death work (gate, camera,
 * experience, animation 6, sound) runs only while hasDied is false, and afterwards the attack
 * logic and Update's collision step are skipped. firingLaser also stops Update from advancing
 * frames, which holds the laser pose on frame 59 until laserTimer runs out.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class ScourgeRobotron : Enemy
    {
        #region Fields

        /// <summary>
        /// Creates the four laser beams; fireAttack serves both the turret volleys and the
        /// flamethrower.
        /// </summary>
        ProjectileAttack currentAttack;
        ProjectileAttack fireAttack;
        float initialHealth;

        //attack stuff
        public int laserAttackTimer;
        /// <summary>
        /// Counts updates spent holding the laser pose on animation 4 frame 59; once past 210 the
        /// beams end.
        /// </summary>
        public int laserTimer;
        /// <summary>
        /// Re-chosen at random each time the laser fires, so this starting value is always replaced
        /// before use.
        /// </summary>
        public LaserAttack theLaserFormation = LaserAttack.cross;
        public int laserAttackSpeed = 500;
        /// <summary>
        /// Beam velocities, reassigned from the chosen formation just before every laser shot.
        /// </summary>
        public Vector2 laser1 = new Vector2(-2);
        public Vector2 laser2 = new Vector2(2);
        public Vector2 laser3 = new Vector2(-2, 2);
        public Vector2 laser4 = new Vector2(2, -2);
        public bool firingLaser;
        public int fireAttackTimer;
        public int fireTimer;
        /// <summary>
        /// True while the flame sweep climbs and turned false at frame 30; each flame start and
        /// each animation 3 frame 59 set it back to true.
        /// </summary>
        public bool fireRising = true;

        /// <summary>
        /// fireAttackTimer must pass 1000 to start the flamethrower, but the laser check runs first
        /// and wins when both are due.
        /// </summary>
        public int fireAttackSpeed = 1000;
        public Vector2 fire1;
        public Vector2 fire2;
        /// <summary>
        /// fireX and fireY are the flame spawn offsets; they drift during a sweep and are reset to
        /// 180 and 46 at its start and at frame 59.
        /// </summary>
        float fireSpeed = 15, fireX = 180, fireY = 46;
        public bool firingFire;

        public int turretAttackTimer;
        /// <summary>
        /// Turret volleys fire when turretAttackTimer equals 547 or 1132 plus 0, 10, 20, 30 or 40.
        /// </summary>
        public int turretAttackSpeed = 547;
        public int turretAttackTimer2;
        public int turretAttackSpeed2 = 1132;
        /// <summary>
        /// Horizontal turret shot velocity (20, 0); the second turret fires its negation.
        /// </summary>
        public Vector2 turretFireAngle;
        public float turretFireSpeed = 20;

        /// <summary>
        /// Set once by KillScourge; after that UpdateBehaviour skips all attacks and Update skips
        /// the collision update.
        /// </summary>
        public bool hasDied;

        BossBar bossBar;

        #endregion

        #region Constructor

        public ScourgeRobotron(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, Enemy.EnemyType.ScourgeRobotron)
        {
            ectype = new Ectype(game, game.theMenagerie.Scourge, this);

            this.currentAttack = new Laser(game);
            this.turretFireAngle = new Vector2(turretFireSpeed, 0);
            this.fireAttack = new FireBall(game);

            this.ectype.currentAnimation = 1;
            this.currentDirection = Direction.Left;
            // Drawn mirrored while facing left.
            this.flipped = SpriteEffects.FlipHorizontally;

            this.health = 700;
            this.damage = 12;

            this.viewDistance = 60;
            this.attackDistance = 128;
            this.attackHeight = 128;
            this.jumpHeight = 0.2f;
            this.jumpLength = 10;
            this.initialSpeed = 0.6f;

            this.TheStrength = Strength.Fire;
            this.theWeakness = Weakness.Lightning;

            // Left and right flame velocities (-15, 5) and (15, 5), bent each update during
            // animation 3.
            fire1 = new Vector2(-fireSpeed, 5);
            fire2 = new Vector2(fireSpeed, 5);

            //if there are no players, god knows why, we need an exp to assign him
            if (game.thePlayer != null)
            {
                this.experiencePoints = game.thePlayer.ExperienceBeforeLevelling;
            }
            else this.experiencePoints = 100;

            initialHealth = health;
            // Gives a 256 by 64 box at screen position until the first active Update replaces it.
            this.UpdateCollision();

            // The bar's full value is initialHealth (700); publishing it as game.bossBar lets
            // UpdateBehaviour feed it current health.
            bossBar = new BossBar("Scourge Robotron", new Vector2(1100, 50), 280, 16, initialHealth, game); //display the boss health bar
            game.bossBar = bossBar;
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

        /// <summary>
        /// Guarded by hasDied, so experience and the kill count are granted only once however often
        /// it is called.
        /// </summary>
        public void KillScourge(ref List<Enemy> destroyList)
        {
            if (!hasDied)
            {
                // ExperienceHolder holds the amount just earned while StillDrawingExp is set to
                // true.
                game.thePlayer.ExperienceHolder = this.experiencePoints;
                game.thePlayer.CurrentExperience += this.experiencePoints;
                game.thePlayer.StillDrawingExp = true;

                hasDied = true;
                firingLaser = false;
                // The death pose is animation 6, and firingLaser is cleared so Update resumes
                // advancing frames for it.
                ectype.currentAnimation = 6;
                ectype.currentFrame = 0;

                game.thePlayer.EnemiesKilled++;
            }
        }

        /// <summary>
        /// Activates the first gate, moves the camera and plays the death cue, all only once
        /// through hasDied; the boss bar is cleared on every call.
        /// </summary>
        public override void Kill(ref List<Enemy> destroyList)
        {
            if (!hasDied)
            {
                game.gateList[0].Activate();
                game.LerpCamera();
                this.KillScourge(ref game.destroyList);
                // The listener sits at screen centre and the emitter at the boss's screen position
                // (position + worldRef), so the cue is placed relative to the visible boss.
                AudioListener a = new AudioListener();
                a.Position = new Vector3(DinoSplode.SCREEN_WIDTH / 2, DinoSplode.SCREEN_HEIGHT / 2, 0);
                AudioEmitter e = new AudioEmitter();
                e.Position = new Vector3(position + game.worldRef, 0);
                game.soundBank.PlayCue("scourgeDeath", a, e);
            }
            game.bossBar = null;
        }

        protected override void UpdateBehaviour()
        {
            if (game.bossBar != null)
            {
                // Runs before the hasDied check, so the bar keeps tracking health until Kill sets
                // game.bossBar to null.
                game.bossBar.Update(health);
            }

            if (!hasDied)
            {
                if (isDead == true)
                {
                    poisoned = false;
                    frozen = false;
                    poisonedCounter = 0;
                    poisonSmokeCounter = 0;

                    ectype.colour = new Color(255, 255, 255);
                }

                // The tint is reset to white on every living update, not only when dead.
                ectype.colour = new Color(255, 255, 255);
                // Contact swings need overlap, no active laser, laserAttackTimer still below 500
                // and no flame sweep running.
                if (game.CheckCollision(this.collision, game.thePlayer.Collision, 0, true).Overlap != 0 && firingLaser == false && laserAttackTimer < laserAttackSpeed && ectype.currentAnimation != 3) //attack player
                {
                    ectype.currentAnimation = 2;

                    // Frame 43 deals the hit and rewinds to frame 0, so the swing repeats every
                    // pass through frame 43 while contact lasts.
                    if (ectype.currentFrame == 43 && ectype.currentAnimation == 2)
                    {
                        this.AttackPlayer();
                        game.soundBank.PlayCue("hit");
                        ectype.currentFrame = 0;
                    }
                }
                else if (ectype.currentFrame == 59 && ectype.currentAnimation == 2)
                {
                    // A swing that finishes on frame 59 returns to animation 1.
                    ectype.currentAnimation = 1;
                }
                else
                {
                    // Attack timers advance only when the boss is neither in contact nor ending a
                    // swing, so standing in contact delays lasers, flames and turrets.
                    laserAttackTimer++;
                    fireAttackTimer++;
                    Random r = new Random();
                    // Next(1, 2) can only return 1, so each turret timer advances by exactly 1 and
                    // hits the equality checks below.
                    int x = r.Next(1, 2);
                    int y = r.Next(1, 2);
                    turretAttackTimer += x;
                    turretAttackTimer2 += y;
                }

                // With one-step increments, the first volley fires 5 shots at 547, 557, 567, 577
                // and 587, from 400 left of and 240 below position, moving right.
                if (turretAttackTimer == turretAttackSpeed || turretAttackTimer == turretAttackSpeed + 10 || turretAttackTimer == turretAttackSpeed + 20 || turretAttackTimer == turretAttackSpeed + 30 || turretAttackTimer == turretAttackSpeed + 40)
                {
                    Projectile p = fireAttack.CreateProjectile(position - new Vector2(400, -240), 1, this.turretFireAngle, damage / 5);
                    game.enemyProjectileList.Add(p);
                    game.soundBank.PlayCue("fire");
                }

                // The second volley also reads turretAttackTimer, firing at 1132 through 1172 from
                // 400 right of and 300 below position, moving left.
                if (turretAttackTimer == turretAttackSpeed2 || turretAttackTimer == turretAttackSpeed2 + 10 || turretAttackTimer == turretAttackSpeed2 + 20 || turretAttackTimer == turretAttackSpeed2 + 30 || turretAttackTimer == turretAttackSpeed2 + 40)
                {
                    Projectile p = fireAttack.CreateProjectile(position + new Vector2(400, 300), 1, -this.turretFireAngle, damage / 5);
                    game.enemyProjectileList.Add(p);
                    game.soundBank.PlayCue("fire");

                    if (turretAttackTimer == turretAttackSpeed2 + 40)
                    {
                        // Resetting only after the last second-volley shot repeats the whole
                        // turret cycle every 1172 counted updates.
                        turretAttackTimer = 0;
                    }
                }

                // When the laser is due it takes priority; the flame check is skipped in that
                // update.
                if (laserAttackTimer > laserAttackSpeed)
                {
                    this.ectype.currentAnimation = 4;
                    this.ectype.currentFrame = 0;
                    laserAttackTimer = 0;
                }
                else if (fireAttackTimer > fireAttackSpeed)
                {
                    game.soundBank.PlayCue("flameThrower");
                    this.ectype.currentAnimation = 3;
                    this.ectype.currentFrame = 0;
                    // Starting flames also zeroes laserAttackTimer, pushing the next laser back a
                    // full 500 counts.
                    laserAttackTimer = 0;
                    fireAttackTimer = 0;
                    fireRising = true;
                    fireX = 180; fireY = 46;

                    fire1 = new Vector2(-fireSpeed, 5);
                    fire2 = new Vector2(fireSpeed, 5);
                }

                if (ectype.currentAnimation == 3)
                {
                    // Fifteen listed frames each spawn one flame pair.
                    if (ectype.currentFrame == 2 || ectype.currentFrame == 5 || ectype.currentFrame == 8 || ectype.currentFrame == 12 || ectype.currentFrame == 15 || ectype.currentFrame == 18 || ectype.currentFrame == 22 || ectype.currentFrame == 30 || ectype.currentFrame == 37 || ectype.currentFrame == 41 || ectype.currentFrame == 45 || ectype.currentFrame == 49 || ectype.currentFrame == 52 || ectype.currentFrame == 55 || ectype.currentFrame == 58)
                    {
                        // The left flame spawns fireX left of and fireY above position; the right
                        // one spawns fireX + 90 right of it. Both deal fixed damage 6 and carry
                        // tag 99.
                        Projectile p = fireAttack.CreateProjectile(position + new Vector2(-fireX, -fireY), 1, fire1, 6);
                        game.enemyProjectileList.Add(p);
                        p.tag = 99;
                        Projectile p2 = fireAttack.CreateProjectile(position + new Vector2(fireX + 90, -fireY), 1, fire2, 6);
                        p2.tag = 99;
                        game.enemyProjectileList.Add(p2);
                    }

                    // Each rising update bends both flames upward and inward; for example, after
                    // 10 updates fire1 goes from (-15, 5) to (-10, 0), and fireY from 46 to 81.
                    if (this.fireRising)
                    {
                        fire1.Y -= 0.5f;
                        fire2.Y -= 0.5f;

                        fire1.X += 0.5f;
                        fire2.X -= 0.5f;

                        this.fireY += 3.5f;
                        this.fireX -= 0.1f;
                    }
                    else if (!this.fireRising)
                    {
                        fire1.Y += 0.5f;
                        fire2.Y += 0.5f;

                        fire1.X -= 0.5f;
                        fire2.X += 0.5f;

                        this.fireY -= 3.5f;
                        this.fireX += 0.1f;
                    }

                    // Frame 30 turns the sweep around, so later updates undo the bend.
                    if (this.ectype.currentFrame == 30 && this.ectype.currentAnimation == 3)
                    {
                        this.fireRising = false;
                    }
                }
                if (this.ectype.currentFrame == 59 && this.ectype.currentAnimation == 3)
                {
                    this.fireRising = true;
                    fireX = 180; fireY = 46;

                    fire1 = new Vector2(-fireSpeed, 5);
                    fire2 = new Vector2(fireSpeed, 5);
                }

                // Reaching frame 58 fires the beams once and pins the frame at 59; firingLaser
                // then stops Update's NextFrame, holding the pose.
                if (this.ectype.currentAnimation == 4 && this.ectype.currentFrame == 58)
                {
                    ectype.currentAnimation = 4;
                    ectype.currentFrame = 59;
                    firingLaser = true;

                    //attack method picking & laser fire vectors
                    Random choose = new Random();
                    // Values 1 to 5 (5 of 9) pick diagonal and 6 to 9 (4 of 9) pick cross.
                    int c = choose.Next(1, 10);
                    if (c < 6)
                    {
                        this.theLaserFormation = LaserAttack.diagonal;
                    }
                    else this.theLaserFormation = LaserAttack.cross;

                    if (this.theLaserFormation == LaserAttack.diagonal)
                    {
                        laser1 = new Vector2(2);
                        laser2 = new Vector2(-2);
                        laser3 = new Vector2(-2, 2);
                        laser4 = new Vector2(2, -2);
                    }
                    else if (this.theLaserFormation == LaserAttack.cross)
                    {
                        laser1 = new Vector2(2, 0);
                        laser2 = new Vector2(-2, 0);
                        laser3 = new Vector2(0, 2);
                        laser4 = new Vector2(0, -2);
                    }

                    // All four beams leave the same point, 40 right of and 86 above position, with
                    // damage 1 and tag 20.
                    Projectile p1 = currentAttack.CreateProjectile(position + new Vector2(40,-86), 1, laser1, 1);
                    p1.tag = 20;
                    game.enemyProjectileList.Add(p1);

                    Projectile p2 = currentAttack.CreateProjectile(position + new Vector2(40, -86), 1, laser2, 1);
                    p2.tag = 20;
                    game.enemyProjectileList.Add(p2);

                    Projectile p3 = currentAttack.CreateProjectile(position + new Vector2(40,-86), 1, laser3, 1);
                    p3.tag = 20;
                    game.enemyProjectileList.Add(p3);

                    Projectile p4 = currentAttack.CreateProjectile(position + new Vector2(40, -86), 1, laser4, 1);
                    p4.tag = 20;
                    game.enemyProjectileList.Add(p4);

                    game.soundBank.PlayCue("laser");
                }

                if (ectype.currentAnimation == 4 && ectype.currentFrame == 59)
                {
                    laserTimer++;

                }
                // With the pose held, the beams last 211 updates before animation 5 plays and
                // frames advance again.
                if (laserTimer > 210)
                {
                    ectype.currentAnimation = 5;
                    ectype.currentFrame = 0;
                    firingLaser = false;
                    laserTimer = 0;
                }
                // The laser's closing animation 5 returns to animation 1 at frame 59.
                if (ectype.currentAnimation == 5 && ectype.currentFrame == 59)
                {
                    ectype.currentAnimation = 1;
                    ectype.currentFrame = 0;
                }
            }

        }

        public override void Update(Vector2 aRef)
        {
            if (activated == false)
            {
                return;
            }

            UpdateBehaviour();

            // Frames stop advancing while the laser fires or when the current frame is 179.
            if(firingLaser == false && ectype.currentFrame != 179 )
            ectype.NextFrame();

            // Gravity is added only during gameplay, using the low-gravity constant when lowGrav
            // is set.
            if (game.gameState == GameState.Gameplay)
            {
                if (game.lowGrav == false)
                {
                    velocity.Y += DinoSplode.GRAVITY;
                }
                else
                {
                    velocity.Y += DinoSplode.LOWGRAVITY;
                }
            }
            // Each axis computes 2 × position - prevPosition + velocity, with the X coefficient
            // scaled by friction.
            float drag = 2 * this.friction;
            float elasticity = 2;
            // Caps each axis's per-update movement at 75 horizontally and 50 vertically.
            Vector2 maxVelocity = new Vector2(75, 50);
            Vector2 newPosition = new Vector2(0, 0);

            Vector2 displacement;
            displacement.X = (drag * position.X) - ((drag - 1) * prevPosition.X) + Velocity.X - position.X;
            displacement.Y = (elasticity * position.Y) - ((elasticity - 1) * prevPosition.Y) + Velocity.Y - position.Y;
            // Example: with position.Y 100, prevPosition.Y 40 and velocity.Y 0.5, displacement is
            // 60.5, which exceeds 50, so the new Y is 160.5 - 10.5 = 150.
            if (displacement.Y > maxVelocity.Y)
            {
                newPosition.Y = (elasticity * position.Y) - ((elasticity - 1) * prevPosition.Y) + Velocity.Y - (displacement.Y - maxVelocity.Y);
            }
            else if (displacement.Y < -maxVelocity.Y)
            {
                newPosition.Y = (elasticity * position.Y) - ((elasticity - 1) * prevPosition.Y) + Velocity.Y - (displacement.Y + maxVelocity.Y);
            }
            else
                newPosition.Y = (elasticity * position.Y) - ((elasticity - 1) * prevPosition.Y) + Velocity.Y;
            if (displacement.X > maxVelocity.X)
            {
                newPosition.X = (drag * position.X) - ((drag - 1) * prevPosition.X) + Velocity.X - (displacement.X - maxVelocity.X);
            }
            else if (displacement.X < -maxVelocity.X)
            {
                newPosition.X = (drag * position.X) - ((drag - 1) * prevPosition.X) + Velocity.X - (displacement.X + maxVelocity.X);
            }
            else
                newPosition.X = (drag * position.X) - ((drag - 1) * prevPosition.X) + Velocity.X;
            // Storing the old position before overwriting it preserves the implicit velocity for
            // the next update.
            prevPosition = position;

            position = newPosition;
            // Velocity acts as a one-update push, so gravity is re-added from zero each update.
            this.velocity.X = 0;
            this.velocity.Y = 0;
            // Once dead the collision box stays where it was last placed.
            if (this.isDead == true)
            {
                return;
            }
            if (this.hasDied)
            {
                return;
            }

            this.collision[0] = position - new Vector2(0, 48);

            this.collision[1] = collision[0] + new Vector2(64, 0);

            this.collision[2] = collision[0] + new Vector2(64, 128);

            this.collision[3] = collision[0] + new Vector2(0, 128);

            // The box is 360 by 240, starting 128 left of and 160 above position.
            this.collision[0] = position + new Vector2(-128, -160);

            this.collision[1] = collision[0] + new Vector2(360, 0);

            this.collision[2] = collision[0] + new Vector2(360, 240);

            this.collision[3] = collision[0] + new Vector2(0, 240);
        }

        /// <summary>
        /// A 256 by 64 box at screen position (position + worldRef), used by the constructor before
        /// the first Update.
        /// </summary>
        public void UpdateCollision()
        {
            this.collision[0] = this.position + game.worldRef + new Vector2(0, 0);
            this.collision[1] = this.collision[0] + new Vector2(256, 0);
            this.collision[2] = this.collision[0] + new Vector2(256, 64);
            this.collision[3] = this.collision[0] + new Vector2(0, 64);
        }


        #endregion
    }
}
