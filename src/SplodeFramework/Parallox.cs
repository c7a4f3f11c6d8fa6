/*
 * Parallox is a boss body that deals no damage and has a zero-size collision box; its boss bar
 * follows the combined health of game.enemyList, not its own. It laughs every 1200 updates. Once
 * armsKilled reaches 2, it waits 500 more updates, then clears the bar and switches the game to
 * BetweenLevels.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;


namespace SplodeFramework
{
    public class Parallox : Enemy
    {
        int laughTimer = 0;
        int deathTimer = 0;
        private Mood theMood = Mood.idle;
        bool enemychanged = false;

        BossBar bossBar;

        public Parallox(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, EnemyType.Parallox)
        {
            currentDirection = Direction.Left;
            flipped = SpriteEffects.FlipHorizontally;
            // Health 99999 also sets the first boss bar's maximum; Update replaces that bar once
            // the enemy list holds three enemies.
            health = 99999;
            damage = 0;
            viewDistance = 0;
            attackDistance = 0;
            attackHeight = 0;
            jumpHeight = 0;
            jumpLength = 0;
            initialSpeed = 0;

            this.TheStrength = Strength.Nothing;
            this.theWeakness = Weakness.Nothing;

            ectype = new Ectype(game, game.theMenagerie.ParalloxBody, this);


            bossBar = new BossBar("Parallox", new Vector2(1100, 50), 280, 16, health, game);
            game.bossBar = this.bossBar;
        }

        public override void AttackPlayer()
        {
            base.AttackPlayer();
        }

        /// <summary>
        /// Draws inside its own SpriteBatch Begin/End pair, only while within 256 units beyond
        /// either screen edge, offset by (200, 600) from its screen position.
        /// </summary>
        public override void Draw()
        {
            game.SpriteBatch.Begin();
            if (position.X + game.worldRef.X > -256 && position.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH + 256)
            {
                ectype.Draw(new Vector2(position.X, position.Y) + game.worldRef + new Vector2(200, 600), flipped);
            }
            game.SpriteBatch.End();

        }

        public override void Kill(ref List<Enemy> destroyList)
        {
            base.Kill(ref destroyList);
        }

        protected override void UpdateBehaviour()
        {
            laughTimer++;

            // 20 * 60 = 1200 updates between laughs, about 20 seconds at 60 updates per second.
            if (laughTimer >= 20 * 60)
            {
                game.soundBank.PlayCue("ParalloxLaugh");
                laughTimer = 0;
            }

            if (armsKilled == 2)
            {
                deathTimer++;
                if (deathTimer >= 500) // ~ 8 seconds
                {
                    game.bossBar = null;
                    game.newGameState = GameState.BetweenLevels;
                }
            }
        }

        public void UpdateCollision()
        {

        }

        public override void Update(Vector2 aRef)
        {
            float combinedHealth = 0;

            // The first time the list holds exactly three enemies, the bar is rebuilt with a
            // maximum equal to their total Health minus this body's health.
            if (game.enemyList.Count == 3 && !enemychanged)
            {
                for (int i = 0; i < game.enemyList.Count; i++)
                {
                    combinedHealth += game.enemyList[i].Health;
                }
                bossBar = new BossBar("Parallox", new Vector2(1100, 50), 280, 16, combinedHealth - this.health, game);
                game.bossBar = bossBar;
                enemychanged = true;
            }

            combinedHealth = 0;

           

            // The sum is recomputed every frame, with the same subtraction, and fed to the bar.
            for (int i = 0; i < game.enemyList.Count; i++)
            {
                combinedHealth += game.enemyList[i].Health;
            }

            if (game.bossBar != null)
                game.bossBar.Update(combinedHealth - this.health);

            UpdateBehaviour();
            ectype.NextFrame();
            if (isDead == true)
                return;

            // All four corners sit on position, giving a zero-size box.
            collision[0] = position - new Vector2(0, 0);
            collision[1] = collision[0] + new Vector2(0, 0);
            collision[2] = collision[0] + new Vector2(0, 0);
            collision[3] = collision[0] + new Vector2(0, 0);

        }
    }
}
