/*
 * A boss enemy whose behaviour escalates as its health falls. It starts with 800 health and a boss
 * bar it registers on the game. UpdateBehaviour runs each frame: it updates the bar, pushes the
 * player away on contact and steps an animation cycle driven by timers. Wind-up animation 2 fires
 * at frame 29, then comes attack animation 5 and rebound animation 7 before idle animation 1.
 * Health thresholds switch the attack type, projectile speed and tag, enable a five-rocket fan
 * barrage and periodic minion spawns. Kill opens the first gate, removes the boss bar and plays a
 * positioned death sound.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace SplodeFramework
{
    public class Leela : Enemy
    {
        private ProjectileAttack currentAttack;
        private BossBar bossBar;
        float initialHealth;
        /// <summary>
        /// Frames between ordinary attacks. attackTimer counts toward it only while minions are not
        /// being spawned, and barrageTimer counts toward 350 only while they are.
        /// </summary>
        short attackSpeed = 175;
        int attackTimer, barrageTimer;
        bool spawningMonsters, isRebounding, isAttacking;
        bool usingBarrage;
        /// <summary>
        /// Counts shots fired in the minion-spawning phase; a minion appears on every second shot.
        /// </summary>
        short enemyCounter;
        int theTag = 10;
        float travelSpeed = 12.0f;
        
        public Leela(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, Enemy.EnemyType.Leela)
        {
            currentAttack = new AimedRocket(game);
            currentDirection = Direction.Left;
            flipped = SpriteEffects.FlipHorizontally;
            health = 800;
            initialHealth = health;
            damage = 12;
            viewDistance = 60;
            attackDistance = 128;
            attackHeight = 128;
            jumpHeight = 0.2f;
            jumpLength = 10;
            initialSpeed = 0.6f;
            TheStrength = Strength.Ice;
            theWeakness = Weakness.Fire;
            // The reward copies the player's ExperienceBeforeLevelling when a player exists,
            // otherwise 100.
            if (game.thePlayer != null)
            {
                experiencePoints = game.thePlayer.ExperienceBeforeLevelling;
            }
            else
            {
                experiencePoints = 100;
            }
            initialHealth = health;
            this.ectype = new Ectype(game, game.theMenagerie.Leela, this);
            // The box is 128 wide and 256 tall, anchored at the screen position (world position
            // plus worldRef).
            collision[0] = pos + game.worldRef;
            collision[1] = new Vector2(collision[0].X + 128, collision[0].Y);
            collision[2] = new Vector2(collision[0].X + 128, collision[0].Y + 256);
            collision[3] = new Vector2(collision[0].X, collision[0].Y + 256);
            // The bar is stored on game.bossBar, which UpdateBehaviour updates each frame and Kill
            // sets back to null.
            bossBar = new BossBar("Leela", new Vector2(1100, 50), 280, 16, initialHealth, game);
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

        /// <summary>
        /// Runs after the gate, boss bar and camera steps. The death cue is played through 3D audio
        /// with the listener fixed at screen centre (640, 360) and the emitter at Leela's screen
        /// position.
        /// </summary>
        public override void Kill(ref List<Enemy> destroyList)
        {
            game.gateList[0].Activate();
            game.bossBar = null;
            game.LerpCamera();
            base.Kill(ref destroyList);
            AudioListener listener = new AudioListener();
            listener.Position = new Vector3(640, 360, 0);
            AudioEmitter emitter = new AudioEmitter();
            emitter.Position = new Vector3(position + game.worldRef, 0);
            game.soundBank.PlayCue("leelaDeath", listener, emitter);
        }

        protected override void UpdateBehaviour()
        {
            if (game.bossBar != null)
            {
                game.bossBar.Update(health);
            }
            // Any overlap with the player shoves them 20 units of X velocity: +20 when Leela is
            // flipped, -20 when unflipped.
            if (game.CheckCollision(collision, game.thePlayer.Collision, 0, true).Overlap != 0)
            {
                if (Flipped == SpriteEffects.FlipHorizontally)
                {
                    game.thePlayer.velocity.X += 20;
                }
                else if (Flipped == SpriteEffects.None)
                {
                    game.thePlayer.velocity.X -= 20;
                }
            }
            // The attack animation hands off to the rebound at frame 14, and the rebound returns
            // to idle animation 1 at frame 29.
            if (isRebounding)
            {
                if (ectype.currentFrame == 29)
                {
                    isRebounding = false;
                    ectype.currentAnimation = 1;
                    ectype.currentFrame = 0;
                }
            }
            else if (isAttacking && ectype.currentFrame == 14)
            {
                isAttacking = false;
                isRebounding = true;
                ectype.currentAnimation = 7;
                ectype.currentFrame = 0;
            }
            if (spawningMonsters)
            {
                barrageTimer++;
            }
            else
            {
                attackTimer++;
            }
            // Green and blue rise by 3 per frame while not at 255, so any lowering of those
            // channels fades back.
            if (ectype.colour.G != 255)
            {
                ectype.colour.G += 3;
            }
            if (ectype.colour.B != 255)
            {
                ectype.colour.B += 3;
            }
            // With 800 starting health this window covers health below 640 and above 528. It
            // switches to tracking rockets at speed 14 with tag 69.
            if (health < initialHealth * 0.8f && currentAttack != new TrackingRocket(game) && health > (initialHealth * 0.66f))
            {
                currentAttack = new TrackingRocket(game);
                travelSpeed = 14;
                theTag = 69;
            }
            // Below 528 of 800 health, attackTimer stops advancing and barrageTimer takes over, so
            // attacks start only every 350+ frames and always as barrages.
            if (health < (initialHealth * 0.66f))
            {
                spawningMonsters = true;
                theTag = 10;
            }
            // Below 320 of 800, usingBarrage is set every frame, so every finished wind-up fires
            // the fan.
            if (health < (initialHealth * 0.4f))
            {
                usingBarrage = true;
                theTag = 10;
            }

            // Both branches restart wind-up animation 2 from frame 0; the barrage branch also
            // flags the coming shot as a fan.
            if (barrageTimer > 350)
            {
                ectype.currentAnimation = 2;
                ectype.currentFrame = 0;
                barrageTimer = 0;
                usingBarrage = true;
            }
            else if (attackTimer > attackSpeed)
            {
                ectype.currentAnimation = 2;
                ectype.currentFrame = 0;
                attackTimer = 0;
            }
            // Below 240 of 800 health, projectiles travel at 15.
            if (health < (initialHealth * 0.3f))
            {
                travelSpeed = 15;
            }
            if (ectype.currentAnimation == 7 && ectype.currentFrame == 29)
            {
                ectype.currentAnimation = 1;
                ectype.currentFrame = 0;
            }
            // The barrage shot fires at frame 29 of the wind-up and returns early, so the
            // single-shot branch below does not fire in the same frame.
            if (ectype.currentAnimation == 2 && ectype.currentFrame == 29 && usingBarrage)
            {
                ectype.currentAnimation = 5;
                ectype.currentFrame = 0;
                isAttacking = true;
                attackTimer = 0;
                // Aims at the fixed screen centre (640, 360) rather than at the player's tracked
                // position.
                Vector2 direction = new Vector2(640, 360) - (position + game.worldRef);
                direction.Normalize();
                direction *= travelSpeed;
                currentAttack = new AimedRocket(game);
                // All five rockets start from the same point, 128 left and 32 above Leela's world
                // position, with the same aimed velocity.
                Projectile thePro = currentAttack.CreateProjectile(position + new Vector2(-128, -32), 1.0f, direction, damage);
                Projectile proOne = currentAttack.CreateProjectile(position + new Vector2(-128, -32), 1.0f, direction, damage);
                Projectile proTwo = currentAttack.CreateProjectile(position + new Vector2(-128, -32), 1.0f, direction, damage);
                Projectile proThree = currentAttack.CreateProjectile(position + new Vector2(-128, -32), 1.0f, direction, damage);
                Projectile proFour = currentAttack.CreateProjectile(position + new Vector2(-128, -32), 1.0f, direction, damage);
                thePro.tag = theTag;
                proOne.tag = theTag;
                proTwo.tag = theTag;
                proThree.tag = theTag;
                proFour.tag = theTag;
                // Rotation is taken from the aimed velocity before the Y components are
                // overwritten, so all five share one heading.
                thePro.Rotation = (float)Math.Atan2(thePro.Velocity.Y, thePro.Velocity.X) + MathHelper.ToRadians(180);
                proOne.Rotation = (float)Math.Atan2(proOne.Velocity.Y, proOne.Velocity.X) + MathHelper.ToRadians(180);
                proTwo.Rotation = (float)Math.Atan2(proTwo.Velocity.Y, proTwo.Velocity.X) + MathHelper.ToRadians(180);
                proThree.Rotation = (float)Math.Atan2(proThree.Velocity.Y, proThree.Velocity.X) + MathHelper.ToRadians(180);
                proFour.Rotation = (float)Math.Atan2(proFour.Velocity.Y, proFour.Velocity.X) + MathHelper.ToRadians(180);
                // Replacing Y fans the rockets out while X stays aimed. At travelSpeed 12 the Y
                // velocities are 3, 1.5, 0, -1.5 and -3.
                thePro.Velocity.Y = 0.25f;
                thePro.Velocity.Y *= travelSpeed;
                game.enemyProjectileList.Add(thePro);
                proOne.Velocity.Y = 0.125f;
                proOne.Velocity.Y *= travelSpeed;
                game.enemyProjectileList.Add(proOne);
                proTwo.Velocity.Y = 0.0f;
                proTwo.Velocity.Y *= travelSpeed;
                game.enemyProjectileList.Add(proTwo);
                proThree.Velocity.Y = -0.125f;
                proThree.Velocity.Y *= travelSpeed;
                game.enemyProjectileList.Add(proThree);
                proFour.Velocity.Y = -0.25f;
                proFour.Velocity.Y *= travelSpeed;
                game.enemyProjectileList.Add(proFour);
                game.soundBank.PlayCue("rocketLaunch");
                // Minions spawn 1000 px left of Leela. Counting runs 1, then 2, which spawns one
                // and resets to 0, so every second shot in this phase adds a minion.
                if (spawningMonsters)
                {
                    if (enemyCounter < 2)
                    {
                        enemyCounter += 1;
                    }
                    if (enemyCounter == 2)
                    {
                        game.enemyList.Add(new LeelaMinion(position + new Vector2(-1000, -80), CurrentCycle.Attacking, new Random(), game, Enemy.EnemyType.Caveman));
                        enemyCounter = 0;
                    }
                }
                usingBarrage = false;
                return;
            }
            // Ordinary single shot: fired at frame 29 of the wind-up using whatever currentAttack
            // holds at that moment.
            if (ectype.currentAnimation == 2 && ectype.currentFrame <= 30)
            {
                if (ectype.currentFrame == 29)
                {
                    ectype.currentAnimation = 5;
                    ectype.currentFrame = 0;
                    isAttacking = true;
                    attackTimer = 0;
                    // Unlike the barrage, this shot is aimed at the player's cameraLockedPosition.
                    Vector2 direction = game.thePlayer.cameraLockedPosition - (position + game.worldRef);
                    direction.Normalize();
                    direction *= travelSpeed;
                    Projectile thePro = currentAttack.CreateProjectile(position + new Vector2(-128, -32), 1.0f, direction, damage);
                    thePro.tag = theTag;
                    game.enemyProjectileList.Add(thePro);
                    game.soundBank.PlayCue("rocketLaunch");
                    if (spawningMonsters)
                    {
                        if (enemyCounter < 2)
                        {
                            enemyCounter += 1;
                        }
                        if (enemyCounter == 2)
                        {
                            game.enemyList.Add(new LeelaMinion(position + new Vector2(-1000, -40), CurrentCycle.Attacking, new Random(), game, Enemy.EnemyType.Caveman));
                            enemyCounter = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the same 128x256 screen-space box as the constructor. The contact push in
        /// UpdateBehaviour reads collision, so it is only as current as the last call here after
        /// position or worldRef changes.
        /// </summary>
        public void UpdateCollision()
        {
            collision[0] = position + game.worldRef;
            collision[1] = new Vector2(collision[0].X + 128, collision[0].Y);
            collision[2] = new Vector2(collision[0].X + 128, collision[0].Y + 256);
            collision[3] = new Vector2(collision[0].X, collision[0].Y + 256);
        }
    }
}
