/*
 * Exercises the game's physics and drawing rules through a GameDriver, which each test creates in
 * a using block so it is disposed at the end. Most tests move to a level or work directly on
 * driver.Game, add objects to the game's lists and advance frames before checking positions. The
 * collision test instead calls CheckCollision and the ragdoll's world check directly without
 * running frames.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SplodeFramework.Tests
{
    public class RulesTests
    {
        [Fact]
        public void ABoxFallsAndRestsOnTheFloorAndThePlayerPushesItAlong()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                driver.PlayLevel("First Steps");
                // The box starts above the floor at y 100 and is added to rigidList so the frame
                // loop moves it; 60 frames give it time to land.
                StoneBox box = new StoneBox(new Vector2(900, 100), driver.Game);
                driver.Game.rigidList.Add(box);
                driver.Frames(60);
                // The range brackets 288, which is 320 less half of the box's 64 height, so
                // Position here behaves as the box's centre.
                Assert.InRange(box.Position.Y, 286f, 290f);   // the floor's top is at 320, the box is 64 high
                float rested = box.Position.X;

                // The player is placed 70 units left of the resting box at height 280, so holding
                // D for 30 frames walks it into the box, which must end over 10 units right of
                // where it rested while still on the floor.
                driver.StandAt(new Vector2(box.Position.X - 70, 280));
                driver.Hold(Keys.D);
                driver.Frames(30);
                driver.Release(Keys.D);
                Assert.True(box.Position.X > rested + 10, "the box did not move: " + rested + " -> " + box.Position.X);
                Assert.InRange(box.Position.Y, 286f, 290f);
            }
        }

        [Fact]
        public void AGibFallsAwayAndLeavesTheListOnceBelowTheScreen()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                driver.PlayLevel("First Steps", walkIn: false);
                // A seeded Random keeps each run alike; the start velocity of 3 in x is why X has
                // grown after 5 frames.
                Gib gib = new Gib(driver.Game.stoneBox, new Vector2(700, 200), new Vector2(3, -20), new System.Random(1), driver.Game);
                driver.Game.gibList.Add(gib);
                driver.Frames(5);
                Assert.Contains(gib, driver.Game.gibList);
                Assert.True(gib.Position.X > 700);
                // Waits at most 120 frames for the game to drop the gib, then checks that its Y
                // plus worldRef.Y lies past the screen's bottom edge.
                driver.RunUntil(() => !driver.Game.gibList.Contains(gib), 120);
                Assert.True(gib.Position.Y + driver.Game.worldRef.Y > DinoSplode.SCREEN_HEIGHT);
            }
        }

        [Fact]
        public void OverlappingOutlinesArePushedApartAlongTheShallowestAxisAndApartOnesAreNot()
        {
            using (GameDriver driver = new GameDriver())
            {
                Vector2[] a = Square(0, 0), b = Square(50, 10), far = Square(200, 0);
                // Square a spans x 0 to 64 and b spans 50 to 114, an overlap of 14, while their y
                // spans overlap by 54, so x is the shallower axis; its overlap comes back as -14
                // and the friction passes through unchanged.
                CollisionInfo hit = driver.Game.CheckCollision(a, b, 0.5f, false);
                Assert.Equal(-14f, hit.Overlap);
                Assert.Equal(new Vector2(1, 0), hit.Axis);
                Assert.Equal(0.5f, hit.Friction);
                Assert.Equal(0f, driver.Game.CheckCollision(a, far, 0.5f, false).Overlap);

                // The dead dino's masses are tested against every edge of a slope: masses 0 and 1
                // lie inside the triangle's bounds but beyond its slanted edge, and stay put; a
                // larger triangle takes them in and pushes them.
                DinoRagdoll body = new DinoRagdoll(0, 0, new Vector2(80, 80), 0.3f, true, 100, driver.Game);
                // Positions are copied before the first check so the next assertion can show the
                // small triangle moved nothing.
                Vector2[] masses = body.massArray.Select(m => m.Position).ToArray();
                body.CheckWorldCollision(new[] { new Vector2(0, 0), new Vector2(100, 0), new Vector2(0, 100) });
                Assert.Equal(masses, body.massArray.Select(m => m.Position));
                body.CheckWorldCollision(new[] { new Vector2(0, 0), new Vector2(300, 0), new Vector2(0, 300) });
                Assert.NotEqual(masses[0], body.massArray[0].Position);
            }
        }

        [Fact]
        public void AClothOfTwoRowsDrawsAsOneStrip()
        {
            using (GameDriver driver = new GameDriver())
            {
                // There is no assertion, so the test passes when Draw returns without throwing for
                // a cloth with two rows.
                Cloth flag = new Cloth(new Vector2(6, 2), 16, new Vector2(600, 300) - driver.Game.worldRef, 0.5f, false, 3, "Tools/checkpoint", driver.Game);
                flag.Draw();
            }
        }

        static Vector2[] Square(float x, float y)
        {
            return new[] { new Vector2(x, y), new Vector2(x + 64, y), new Vector2(x + 64, y + 64), new Vector2(x, y + 64) };
        }
    }
}
