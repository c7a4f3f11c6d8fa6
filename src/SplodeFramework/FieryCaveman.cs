/*
 * Drives a burning caveman enemy. It waits in the OnFire cycle, then runs toward the middle of the
 * screen, jumps after each collision, sheds fire particles and heats the player when close. Each
 * UpdateBehaviour call runs collision-triggered jumping, particle emission, movement, direction
 * choice, player heating and collision-box refresh in that order. Kill awards experience and
 * spawns gibs from the current animation pose. It also fires explosion particles, queues the enemy
 * on the caller's destroy list and checks several achievements by index.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    public class FieryCaveman : Caveman
    {
        public FieryCaveman(Vector2 pos, CurrentCycle enemyCycle, Random randomizer, DinoSplode game, Enemy.EnemyType theType)
            : base(pos, enemyCycle, randomizer, game, theType)
        {
            // Starts idle in OnFire. UpdateBehaviour switches it to Chasing, and only then does it
            // apply acceleration.
            currentCycle = CurrentCycle.OnFire;
            // Next(1, 8) returns 1 to 7, so each caveman gets between 0.1 and 0.7 on top of
            // initialSpeed, which keeps a group from moving in lockstep.
            acceleration = initialSpeed + randomizer.Next(1, 8) / 10f;
            // The first box is 64 by 128 and offset by game.worldRef. Each UpdateBehaviour call
            // rebuilds it from position without that offset.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);

            AdjustStats(game);

            ectype = new Ectype(game, game.theMenagerie.Caveman, this);
            ectype.currentAnimation = 5;
            // The random starting frame (0 to 31) keeps several cavemen from animating in sync.
            ectype.currentFrame = randomizer.Next(0, 32);
        }
        protected override void UpdateBehaviour()
        {
            #region new approach
            // A collision seen since the last update becomes a jump request. isColliding is then
            // cleared so that only a new collision can trigger the next one.
            if (isColliding)
            {
                isJumping = true;
            }

            isColliding = false;
            // There is a 1 in 4 chance per update to emit a flame particle within 32 pixels of the
            // body centre. Glow particles (within 48 pixels) and smoke are emitted on every
            // update.
            if (game.theMenagerie.Caveman.random.Next(0, 4) == 0)
            {
                game.theParticleManager.fieryCaveman.AddParticles(new Vector2(32f + this.position.X + game.theMenagerie.Caveman.random.Next(-32, 33), this.position.Y + game.theMenagerie.Caveman.random.Next(-32, 33)));
            }
            game.theParticleManager.fieryCavemanGlow.AddParticles(new Vector2(32f + this.position.X + game.theMenagerie.Caveman.random.Next(-48, 49), this.position.Y + game.theMenagerie.Caveman.random.Next(-48, 49)));
            game.theParticleManager.fireballSmoke.AddParticles(this.position);
            if (currentCycle == CurrentCycle.OnFire)
            {
                // The worldRef.X terms on both sides cancel, so this holds once position.X is at
                // least -viewDistance. From then on the caveman moves by acceleration each update
                // in its current direction.
                if (game.worldRef.X <= this.position.X + game.worldRef.X + viewDistance)
                {
                    currentCycle = CurrentCycle.Chasing;
                }
            }
            else
            {
                if (currentDirection == Direction.Left)
                {
                    flipped = SpriteEffects.FlipHorizontally;
                    velocity.X -= acceleration;
                }

                else if (currentDirection == Direction.Right)
                {
                    flipped = SpriteEffects.None;
                    velocity.X += acceleration;
                }
            }

            // Both flags are cleared before EnemyJump so that one collision yields one jump.
            if (IsJumping)
            {
                isJumping = false;
                isColliding = false;
                EnemyJump();
            }

            // Screen-space X is compared against a band of ViewDistance around x = 640. For
            // example, with ViewDistance 200, screen x 900 turns it left, 300 turns it right, and
            // 500 (inside the band) also turns it left.
            if (position.X + game.worldRef.X > (640 + ViewDistance))
            {
                currentDirection = Direction.Left;
            }
            else if (position.X + game.worldRef.X < (640 - ViewDistance))
            {
                currentDirection = Direction.Right;
            }
            else
            {
                currentDirection = Direction.Left;
            }

            // Adds 30 heat per update within 256 pixels of screen point (640, 360), and 45 in
            // total within 128 pixels.
            if (Vector2.Distance(position + game.worldRef, new Vector2(640f, 360f)) < 256f) {
                game.thePlayer.Heat += 30f;
                if (Vector2.Distance(position + game.worldRef, new Vector2(640f, 360f)) < 128f) {
                    game.thePlayer.Heat += 15f;
                }
            }
            // The box is 64 by 128, starting 48 pixels above position, in the same coordinates as
            // position.
            collision[0] = position - (new Vector2(0f, 48f));
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
            #endregion
        }
        /// <summary>
        /// The caller owns destroyList and removes the enemy after the loop. This method only marks
        /// it dead and appends it.
        /// </summary>
        public override void Kill(ref List<Enemy> destroyList)
        {
            this.isDead = true;
            game.thePlayer.ExperienceHolder = experiencePoints;
            game.thePlayer.CurrentExperience += experiencePoints;
            game.thePlayer.StillDrawingExp = true;
            game.soundBank.PlayCue("squish");
            
            // Each joint can carry up to three textures, and each non-null one becomes a separate
            // gib. A gib spawns at the joint's offset in the current animation frame, with X
            // negated.
            for (int i = 0; i < this.ectype.jointSpriteGroupList.Count; i++)
            {
                if (this.ectype.jointSpriteGroupList[i].texture1 != null)
                {
                    game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture1
                        , this.position + new Vector2(-this.ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, this.ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y)
                        , new Vector2((this.ectype.archetype.random.Next() % 25) - 12, (this.ectype.archetype.random.Next() % 25) - 25)
                        , this.ectype.archetype.random
                        , game));
                }
                if (this.ectype.jointSpriteGroupList[i].texture2 != null)
                {
                    game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture2
                        , this.position + new Vector2(-this.ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, this.ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y)
                        , new Vector2((this.ectype.archetype.random.Next() % 25) - 12, (this.ectype.archetype.random.Next() % 25) - 25)
                        , this.ectype.archetype.random
                        , game));
                }
                if (this.ectype.jointSpriteGroupList[i].texture3 != null)
                {
                    game.gibList.Add(new Gib(this.ectype.jointSpriteGroupList[i].texture3
                        , this.position + new Vector2(-this.ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.X, this.ectype.archetype.animationList[ectype.currentAnimation].frameList[ectype.currentFrame].jointInfoList[i].position.Y)
                        , new Vector2((this.ectype.archetype.random.Next() % 25) - 12, (this.ectype.archetype.random.Next() % 25) - 25)
                        , this.ectype.archetype.random
                        , game));
                }
            }
            game.theParticleManager.explosionEmber.AddParticles(this.position);
            game.theParticleManager.explosionFlame.AddParticles(this.position);
            game.theParticleManager.explosionFlash.AddParticles(this.position);
            game.theParticleManager.explosionSmoke.AddParticles(this.position);
            game.theParticleManager.explosionSpark.AddParticles(this.position);
            game.theParticleManager.explosionTrail.AddParticles(this.position);
            
            destroyList.Add(this);
            game.thePlayer.EnemiesKilled += 1;
            // The achievement checks are independent, so one kill can unlock several. Index 6
            // needs health above 0 and at most 10, index 2 needs attacksTaken to be exactly 1, and
            // index 1 needs 100 or more kills.
            if (!game.thePlayer.IsOnGround)
                game.achManager.achievements[0].Achieve();
            if (game.thePlayer.Health <= 10 && game.thePlayer.Health > 0)
                game.achManager.achievements[6].Achieve();
            if (attacksTaken == 1)
            {
                game.achManager.achievements[2].Achieve();
            }
            if (game.thePlayer.EnemiesKilled >= 100)
                game.achManager.achievements[1].Achieve();
        }
    }
}
