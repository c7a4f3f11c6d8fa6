/*
 * A boss that stays put and fires chemical bombs. The constructor sets its stats, its collision
 * box and the game's boss bar. UpdateBehaviour keeps the bar at its health and fires on a timer.
 * Kill activates every gate and removes the bar. Aiming uses screen coordinates, from where it is
 * drawn toward (640, 360).
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// The desert's boss, drawn with the boss scientist archetype. It holds its ground, faces the
    /// player and lobs a chemical bomb at the screen centre, where the player is drawn, every
    /// attackInterval updates while the player is in range. Killing it opens the level's gates.
    /// </summary>
    public class Sphinctor : Enemy
    {
        private ProjectileAttack currentAttack;
        private int attackTimer;
        private const int attackInterval = 90;
        private const float attackSpeed = 12;

        public Sphinctor(Vector2 pos, CurrentCycle currentCycle, Random random, DinoSplode game)
            : base(pos, currentCycle, random, game, EnemyType.Sphinctor)
        {
            currentAttack = new ChemicalBombs(game);
            health = 400;
            damage = 8;
            attackDistance = 700;
            attackHeight = 640;
            TheStrength = Strength.Acid;
            theWeakness = Weakness.Ice;
            // With no player yet, the reward falls back to 100 experience.
            experiencePoints = game.thePlayer != null ? game.thePlayer.ExperienceBeforeLevelling : 100;
            ectype = new Ectype(game, game.theMenagerie.BossScientist, this);
            // The outline is a 64 by 128 rectangle whose top-left is pos shifted by worldRef at
            // construction.
            collision[0] = pos + game.worldRef;
            collision[1] = collision[0] + new Vector2(64, 0);
            collision[2] = collision[0] + new Vector2(64, 128);
            collision[3] = collision[0] + new Vector2(0, 128);
            // This replaces any boss bar the game already had.
            game.bossBar = new BossBar("Sphinctor", new Vector2(1100, 50), 280, 16, health, game);
        }

        public override void Kill(ref List<Enemy> destroyList)
        {
            for (int i = 0; i < game.gateList.Count; i++)
            {
                game.gateList[i].Activate();
            }
            // With bossBar null, UpdateBehaviour's null check stops further bar updates.
            game.bossBar = null;
            base.Kill(ref destroyList);
        }

        protected override void UpdateBehaviour()
        {
            if (game.bossBar != null)
                game.bossBar.Update(health);

            Vector2 aim = new Vector2(640, 360) - (position + game.worldRef);
            flipped = aim.X < 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            // The timer counts every update, in range or not. So once 90 have passed, a bomb fires
            // on the first update with the player in range, and the count restarts only when one
            // fires.
            attackTimer++;
            if (attackTimer >= attackInterval && Math.Abs(aim.X) < attackDistance && Math.Abs(aim.Y) < attackHeight)
            {
                attackTimer = 0;
                // For example, an aim of (300, -400) has length 500, so it becomes (0.6, -0.8) and
                // the bomb's velocity is (7.2, -9.6).
                aim.Normalize();
                Projectile bomb = currentAttack.CreateProjectile(position, 1, aim * attackSpeed, damage);
                bomb.tag = 44;
                game.enemyProjectileList.Add(bomb);
            }
        }
    }
}
