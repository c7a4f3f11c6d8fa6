/*
 * Tests play inside the bundled "First Steps" level in trial mode, reached through InFirstLevel.
 * Input goes in through held keys, the pointer position, or by writing game state directly, and
 * the tests then check the player, the attack wheel, enemy freezing and explosion particles.
 * InFirstLevel returns the open driver, so each test's using block disposes it.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SplodeFramework.Tests
{
    public class PlayTests
    {
        static GameDriver InFirstLevel()
        {
            // No bought argument is given, so the level runs in the trial.
            GameDriver driver = new GameDriver();
            driver.ToMainMenu();
            driver.PlayLevel("First Steps");
            return driver;
        }

        [Fact]
        public void HoldingDWalksRightAndAWalksLeft()
        {
            using (GameDriver driver = InFirstLevel())
            {
                float start = driver.Game.worldRef.X;
                driver.Hold(Keys.D);
                driver.Frames(20);
                driver.Release(Keys.D);
                float right = driver.Game.worldRef.X;
                // Walking right scrolls the world left, so worldRef.X must fall by more than 40
                // over 20 frames.
                Assert.True(right < start - 40, "world did not scroll left: " + start + " -> " + right);

                // Twenty idle frames separate the two walks.
                driver.Frames(20);
                driver.Hold(Keys.A);
                driver.Frames(20);
                driver.Release(Keys.A);
                Assert.True(driver.Game.worldRef.X > right + 40, "world did not scroll back right");
            }
        }

        [Fact]
        public void EachXPressTakesOnePillAndNoneAreLeftToTakeAtZero()
        {
            using (GameDriver driver = InFirstLevel())
            {
                Player player = driver.Game.thePlayer;
                Assert.Equal(5, player.CoolantCount);
                driver.Hold(Keys.X);
                // X is held for 10 frames but the count drops by only one, so a pill is taken per
                // press, not per frame.
                driver.Frames(10);
                driver.Release(Keys.X);
                driver.Frames(1);
                Assert.Equal(4, player.CoolantCount);

                for (int i = 0; i < 4; i++)
                    driver.Press(Keys.X);
                Assert.Equal(0, player.CoolantCount);
                // With no pills left, a press must leave the high heat almost untouched.
                player.Heat = 8000;
                driver.Press(Keys.X);
                Assert.Equal(0, player.CoolantCount);
                Assert.True(player.Heat > 7000);
            }
        }

        [Fact]
        public void TheWheelPicksTheAttackThePointerPointsAt()
        {
            using (GameDriver driver = InFirstLevel())
            {
                ProjectileAttack[] attacks = WheelAttacks(driver);
                driver.Hold(Keys.LeftShift);
                // Each pointer position is paired with the wheel index expected while LeftShift is
                // held. Above, left, below and right of the screen centre give indexes 1, 2, 3 and
                // 0. The point (900, 340), slightly above the right, still gives 0.
                foreach (var aim in new[] { (new Point(640, 150), 1), (new Point(400, 360), 2), (new Point(640, 600), 3), (new Point(900, 360), 0), (new Point(900, 340), 0) })
                {
                    Mouse.SetPosition(aim.Item1.X, aim.Item1.Y);
                    driver.Frames(2);
                    Assert.Same(attacks[aim.Item2], driver.Game.thePlayer.currentAttack);
                }
                driver.Release(Keys.LeftShift);
            }
        }

        [Fact]
        public void AnIceHitFreezesTheEnemyAndAFireHitDoesNot()
        {
            using (GameDriver driver = InFirstLevel())
            {
                Enemy caveman = driver.Game.enemyList.First(e => e is Caveman);
                Enemy yeti = driver.Game.enemyList.First(e => e is Yeti);
                // The view is moved so the player stands 300 pixels left of the caveman and 40
                // lower.
                driver.StandAt(caveman.position + new Vector2(-300, 40));
                driver.Frames(5);

                // Wheel entry 1 is checked to be ice breath before it is used.
                driver.Game.thePlayer.currentAttack = WheelAttacks(driver)[1];
                Assert.Equal(ProjectileAttackType.IceBreath, driver.Game.thePlayer.currentAttack.type);
                Hit(driver, caveman);
                Assert.True(caveman.Frozen);
                Assert.Equal(new Color(0, 0, 255), caveman.ectype.colour);

                // Wheel entry 0 is the attack the test name calls the fire hit.
                driver.Game.thePlayer.currentAttack = WheelAttacks(driver)[0];
                Hit(driver, yeti);
                Assert.False(yeti.Frozen);
            }
        }

        static ProjectileAttack[] WheelAttacks(GameDriver driver)
        {
            // Reads the attack wheel's private Attacks array, in the order the wheel indexes it.
            return (ProjectileAttack[])typeof(RadialMenu).GetField("Attacks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver.Game.attackMenu);
        }

        static void Hit(GameDriver driver, Enemy enemy)
        {
            // The shot is created at the enemy's first collision point, offset by (16, 40).
            Projectile shot = driver.Game.thePlayer.currentAttack.CreateProjectile(enemy.Collision[0] + new Vector2(16, 40), 1, Vector2.Zero, 1);
            shot.fromPlayer = true;
            driver.Game.projectileList.Add(shot);
            // One frame lets the game process the shot against the enemy.
            driver.Frames(1);
        }

        [Fact]
        public void ZSelfDestructsInAnExplosionWhoseParticlesDieAfterTheirLifetime()
        {
            using (GameDriver driver = InFirstLevel())
            {
                // Press runs two frames, so death and the first sparks and embers are checked
                // right after.
                driver.Press(Keys.Z);
                Assert.True(driver.Game.thePlayer.IsDead);
                Assert.True(LiveParticles(driver.Game.theParticleManager.explosionSpark) > 0);
                Assert.True(LiveParticles(driver.Game.theParticleManager.explosionEmber) > 0);

                // All sparks must go inactive within 200 frames.
                driver.RunUntil(() => LiveParticles(driver.Game.theParticleManager.explosionSpark) == 0, 200);
            }
        }

        internal static int LiveParticles(ParticleSystem system)
        {
            Particle[] particles = (Particle[])typeof(ParticleSystem).GetField("particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            // Counts the active entries in the system's private particle array.
            return particles.Count(p => p.Active);
        }
    }
}
