/*
 * Drives an enemy that walks toward the screen centre and throws projectiles at it. The
 * constructor picks the projectile kind from the game's art set and sets a 64 by 128 collision
 * box. UpdateBehaviour steers, turns collisions into jumps and switches between throw and idle
 * animations. It fires through AttackPlayer when the enemy is in range and at least 60 calls have
 * passed. Kill pays out experience and grants achievements; when the body explodes it also bursts
 * into gibs and is queued for removal.
 */
namespace SplodeFramework {
    public class RangedCaveman : Enemy {
        /// <summary>
        /// Counts UpdateBehaviour calls since the last throw, whether dead or alive; a throw needs
        /// 60.
        /// </summary>
        private int attackCounter;
        public ProjectileAttack currentAttack;

        public RangedCaveman(Microsoft.Xna.Framework.Vector2 pos, CurrentCycle enemyCycle, System.Random randomizer, DinoSplode game, Enemy.EnemyType theType) : base(pos, enemyCycle, randomizer, game, theType) {
            // Arctic throws icicles and lab throws chemical bombs; mountain, desert, jungle and
            // any other art set throw spears.
            switch (game.artSet) {
                case ArtSet.arctic:
                    this.currentAttack = new Icicle(game);
                    break;
                case ArtSet.mountain:
                case ArtSet.desert:
                case ArtSet.jungle:
                    this.currentAttack = new Spears(game);
                    break;
                case ArtSet.lab:
                    this.currentAttack = new ChemicalBombs(game);
                    break;
                default:
                    this.currentAttack = new Spears(game);
                    break;
            }
            this.acceleration = 0;
            this.collision[0] = pos + game.worldRef;
            this.collision[1] = this.collision[0] + new Microsoft.Xna.Framework.Vector2(64, 0);
            this.collision[2] = this.collision[0] + new Microsoft.Xna.Framework.Vector2(64, 128);
            this.collision[3] = this.collision[0] + new Microsoft.Xna.Framework.Vector2(0, 128);
            this.AdjustStats(game);
            this.ectype = new Ectype(game, game.theMenagerie.Caveman, this);
        }

        protected override void UpdateBehaviour() {
            this.attackCounter++;
            if (!this.isDead) {
                // A reported collision turns into a jump in this call; isColliding is cleared so
                // the next collision must be reported again.
                if (this.isColliding) {
                    this.isJumping = true;
                }
                this.isColliding = false;
                
                if (this.currentCycle == CurrentCycle.Sentry) {
                    // worldRef.X is on both sides, so this holds whenever position.X +
                    // viewDistance is zero or more: at position.X -100 with viewDistance 300 it
                    // switches to Chasing.
                    if (this.game.worldRef.X <= this.position.X + this.game.worldRef.X + this.viewDistance) {
                        this.currentCycle = CurrentCycle.Chasing;
                    }
                }

                // Velocity follows the direction chosen in the previous call; the steering below
                // only takes effect on the next call.
                if (this.currentDirection == Enemy.Direction.Left) {
                    this.flipped = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                    this.velocity.X -= this.acceleration;
                }
                else if (this.currentDirection == Enemy.Direction.Right) {
                    this.flipped = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
                    this.velocity.X += this.acceleration;
                }
                if (this.IsJumping) {
                    this.isJumping = false;
                    this.isColliding = false;
                    EnemyJump();
                }

                // Screen X is position.X + worldRef.X, measured against 640. Beyond ViewDistance
                // to the right it faces left, beyond it to the left it faces right, and inside the
                // band it faces left.
                if (this.position.X + this.game.worldRef.X > 640 + this.ViewDistance) {
                    this.currentDirection = Enemy.Direction.Left;
                }
                else if (this.position.X + this.game.worldRef.X < 640 - this.ViewDistance) {
                    this.currentDirection = Enemy.Direction.Right;
                }
                else {
                    this.currentDirection = Enemy.Direction.Left;
                }

                // In range means within attackDistance of x 640 and within attackHeight of y 360
                // on screen; horizontal velocity is zeroed so the enemy stands while throwing.
                if(System.Math.Abs(this.position.X + this.game.worldRef.X - 640) < this.attackDistance 
                    && System.Math.Abs(this.position.Y + this.game.worldRef.Y - 360) < this.attackHeight) {
                    this.velocity.X = 0;
                    if (this.ectype.currentAnimation != (int)CurrentAnimation.Throw) {
                        this.ectype.currentAnimation = (int)CurrentAnimation.Throw;
                        this.ectype.currentFrame = 0;
                    }
                    // A throw fires only on the last Throw frame with attackCounter at 60 or more.
                    // AttackPlayer sets Throw frame 0 again, so the Idle set just before it is
                    // overwritten and the throw animation restarts.
                    if (this.ectype.currentFrame == this.ectype.archetype.animationList[this.ectype.currentAnimation].frameList.Count - 1) {
                        if (this.attackCounter >= 60) {
                            this.ectype.currentFrame = 0;
                            this.ectype.currentAnimation = (int)CurrentAnimation.Idle;
                            this.attackCounter = 0;
                            AttackPlayer();
                        }
                    }
                }
                else if (this.ectype.currentAnimation != (int)CurrentAnimation.Walk) {
                    if(this.ectype.currentFrame == 0) {
                        this.ectype.currentFrame = 0;
                        this.ectype.currentAnimation = (int)CurrentAnimation.Idle;
                    }
                }

                // Rebuilds the 64 by 128 box on each call, with its top-left corner 48 above
                // position.
                this.collision[0] = this.position - new Microsoft.Xna.Framework.Vector2(0, 48);
                this.collision[1] = this.collision[0] + new Microsoft.Xna.Framework.Vector2(64, 0);
                this.collision[2] = this.collision[0] + new Microsoft.Xna.Framework.Vector2(64, 128);
                this.collision[3] = this.collision[0] + new Microsoft.Xna.Framework.Vector2(0, 128);
            }
            else
            {
                this.ectype.currentAnimation = (int)CurrentAnimation.Death;
            }
        }

        /// <summary>
        /// Experience is credited on each call. Only at health -10 or below, or with exploding
        /// already set, does the body burst into gibs and go on destroyList; otherwise the death
        /// cue plays and the enemy is not added to destroyList here.
        /// </summary>
        public override void Kill(ref System.Collections.Generic.List<Enemy> destroyList) {
            this.isDead = true;
            this.game.thePlayer.ExperienceHolder = this.experiencePoints;
            this.game.thePlayer.CurrentExperience += this.experiencePoints;
            this.game.thePlayer.StillDrawingExp = true;
            if (this.health <= -10) {
                this.exploding = true;
            }
            if (this.exploding && this.isDead)
            {
                this.game.soundBank.PlayCue("squish");
                // Each joint sprite group yields up to three gibs, one per non-null texture. Each
                // gib is placed at the joint's position in the current frame, read before it is
                // reset to 0 below, with X mirrored. Its velocity has X from -12 to 12 and Y from
                // -25 to -1, since Next() % 25 is 0 to 24.
                for (int j = 0; j < this.ectype.jointSpriteGroupList.Count; j++)
                {
                    if (this.ectype.jointSpriteGroupList[j].texture1 != null)
                    {
                        this.game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[j].texture1,
                                                       this.position + new Microsoft.Xna.Framework.Vector2(-this.ectype.archetype.animationList[this.ectype.currentAnimation].frameList[this.ectype.currentFrame].jointInfoList[j].position.X,
                                                                                    this.ectype.archetype.animationList[this.ectype.currentAnimation].frameList[this.ectype.currentFrame].jointInfoList[j].position.Y),
                                                       new Microsoft.Xna.Framework.Vector2(this.ectype.archetype.random.Next() % 25 - 12, this.ectype.archetype.random.Next() % 25 - 25),
                                                       this.ectype.archetype.random,
                                                       this.game));
                    }
                    if (this.ectype.jointSpriteGroupList[j].texture2 != null)
                    {
                        this.game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[j].texture2,
                                                       this.position + new Microsoft.Xna.Framework.Vector2(-this.ectype.archetype.animationList[this.ectype.currentAnimation].frameList[this.ectype.currentFrame].jointInfoList[j].position.X,
                                                                                    this.ectype.archetype.animationList[this.ectype.currentAnimation].frameList[this.ectype.currentFrame].jointInfoList[j].position.Y),
                                                       new Microsoft.Xna.Framework.Vector2(this.ectype.archetype.random.Next() % 25 - 12, this.ectype.archetype.random.Next() % 25 - 25),
                                                       this.ectype.archetype.random,
                                                       this.game));
                    }
                    if (this.ectype.jointSpriteGroupList[j].texture3 != null)
                    {
                        this.game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[j].texture3,
                                                       this.position + new Microsoft.Xna.Framework.Vector2(-this.ectype.archetype.animationList[this.ectype.currentAnimation].frameList[this.ectype.currentFrame].jointInfoList[j].position.X,
                                                                                    this.ectype.archetype.animationList[this.ectype.currentAnimation].frameList[this.ectype.currentFrame].jointInfoList[j].position.Y),
                                                       new Microsoft.Xna.Framework.Vector2(this.ectype.archetype.random.Next() % 25 - 12, this.ectype.archetype.random.Next() % 25 - 25),
                                                       this.ectype.archetype.random,
                                                       this.game));
                    }
                }
                destroyList.Add(this);
            }
            else
            {
                this.game.soundBank.PlayCue("cavemanDeath");
            }
            this.ectype.currentFrame = 0;
            this.game.thePlayer.EnemiesKilled += 1;

            // Each check runs on every kill: an airborne player, player health from 1 to 10, an
            // enemy that took exactly one attack, and a kill count of 100 or more.
            if (!this.game.thePlayer.IsOnGround) // Superman Punch achievement
            {
                this.game.achManager.achievements[(int)SplodeFramework.AchievementManager.Achievements.Superman_Punch].Achieve();
            }

            if (this.game.thePlayer.Health <= 10 && this.game.thePlayer.Health > 0) // 1 UP achievement
            {
                this.game.achManager.achievements[(int)SplodeFramework.AchievementManager.Achievements._1UP].Achieve();
            }

            if (this.attacksTaken == 1) // Die Trying achievement
            {
                this.game.achManager.achievements[(int)SplodeFramework.AchievementManager.Achievements.Die_Trying].Achieve();
            }

            if (this.game.thePlayer.EnemiesKilled >= 100) // Profile Taking
            {
                this.game.achManager.achievements[(int)SplodeFramework.AchievementManager.Achievements.Profile_Taking].Achieve();
            }
        }

        public override void AttackPlayer() {
            float attackSpeed = 0;
            this.ectype.currentAnimation = (int)CurrentAnimation.Throw;
            this.ectype.currentFrame = 0;
            attackSpeed = 15;
            // Aims from the enemy's screen position toward (640, 360) at speed 15. An enemy at
            // (940, 360) gives (-300, 0), normalized to (-1, 0), so the velocity is (-15, 0) with
            // a horizontal flip.
            Microsoft.Xna.Framework.Vector2 aimPoint = new Microsoft.Xna.Framework.Vector2(640, 360) - (this.position + this.game.worldRef);
            aimPoint.Normalize();
            if (aimPoint.X < 0) {
                flipped = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
            }
            else {
                flipped = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            }
            aimPoint *= attackSpeed;
            this.game.enemyProjectileList.Add(this.currentAttack.CreateProjectile(
                                            this.position,
                                            1,
                                            aimPoint,
                                            this.damage));
            if (this.game.artSet == ArtSet.lab) {
                // The projectile just added is the last in the list, so Count - 1 selects it.
                this.game.enemyProjectileList[this.game.enemyProjectileList.Count - 1].tag = 44;
            }
        }

        /// <summary>
        /// Values are cast to int and used as indexes into the archetype's animationList, so their
        /// order must match that list.
        /// </summary>
        public enum CurrentAnimation {
            Base,
            Idle,
            IdleToWalk,
            Walk,
            Attack,
            Flail,
            Throw,
            Death
        }
    }
}
