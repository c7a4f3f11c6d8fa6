/*
 * Builds a seven-sprite ragdoll from 8 masses and 8 springs at fixed offsets from a start point,
 * and uses the base class physics to move it. Each Update first runs the base Verlet step and
 * spring passes, then moves game.worldRef so that mass 3 lands at a fixed screen point. Draw
 * places each sprite between a pair of masses, turned to match them. World collision is overridden
 * to treat each mass as a full four-corner square and to grant an achievement once the score is
 * high enough. Masses are read by fixed index, so their order in the constructor is part of the
 * contract with Draw and Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace SplodeFramework
{
    class DinoRagdoll : Ragdoll
    {
        /// <summary>
        /// Each texture is drawn once per Draw call, centred between two masses: TailTip 0–1,
        /// TailBase 1–2, Body 2–3, Head 3–4, Leg 2–5, Foot 5–6, Hand 3–7.
        /// </summary>
        Texture2D Body, Head, Foot, Hand, Leg, TailBase, TailTip;

        /// <summary>
        /// Draw and Update index masses 0 to 7 directly, and the last two index arguments of each
        /// Spring name the masses it joins, so adding, removing or reordering masses shifts every
        /// later reference.
        /// </summary>
        public DinoRagdoll(int segs, int length, Vector2 startPos, float k, bool isElastic, int physiterations, DinoSplode game) : base(segs, length, startPos, k, isElastic, physiterations, game)
        {
            iterations = physiterations;
            elastic = isElastic;
            this.game = game;
            Body = game.Content.Load<Texture2D>("Animations/Body");
            Head = game.Content.Load<Texture2D>("Animations/Head");
            Foot = game.Content.Load<Texture2D>("Animations/Foot");
            Hand = game.Content.Load<Texture2D>("Animations/Hand");
            Leg = game.Content.Load<Texture2D>("Animations/Leg");
            TailBase = game.Content.Load<Texture2D>("Animations/TailBase");
            TailTip = game.Content.Load<Texture2D>("Animations/TailTip");
            // s multiplies every spring length argument; at 1 the lengths equal the starting
            // distances between the joined masses, rounded to whole units.
            float s = 1;
            // Constructing the masses
            massArray.Add(new Mass(new Vector2(startPos.X, startPos.Y), game));
            // Offsets are relative to startPos: mass 0 sits on it and mass 4 lies 119 to the right
            // and 1 down, which is the span the last spring holds.
            massArray.Add(new Mass(new Vector2(startPos.X + 18, startPos.Y + 13), game));
            massArray.Add(new Mass(new Vector2(startPos.X + 40, startPos.Y + 19), game));
            massArray.Add(new Mass(new Vector2(startPos.X + 70, startPos.Y + 12), game));
            massArray.Add(new Mass(new Vector2(startPos.X + 119, startPos.Y + 1), game));
            massArray.Add(new Mass(new Vector2(startPos.X + 37, startPos.Y + 37), game));
            massArray.Add(new Mass(new Vector2(startPos.X + 63, startPos.Y + 52), game));
            massArray.Add(new Mass(new Vector2(startPos.X + 87, startPos.Y + 39), game));
            // Constructing the springs
            springArray.Add(new Spring(k, 22 * s, 22 * s, 22 * s, 0, 1, game));
            // Each length matches its masses' spawn distance, so the body starts near rest and the
            // first constraint passes barely move it; masses 1 (18, 13) and 2 (40, 19) differ by
            // (22, 6), which is √520 ≈ 22.8 apart, rounded to 23.
            springArray.Add(new Spring(k, 23 * s, 23 * s, 23 * s, 1, 2, game));
            springArray.Add(new Spring(k, 31 * s, 31 * s, 31 * s, 2, 3, game));
            springArray.Add(new Spring(k, 50 * s, 50 * s, 50 * s, 3, 4, game));
            springArray.Add(new Spring(k, 18 * s, 18 * s, 18 * s, 2, 5, game));
            springArray.Add(new Spring(k, 30 * s, 30 * s, 30 * s, 5, 6, game));
            springArray.Add(new Spring(k, 32 * s, 32 * s, 32 * s, 3, 7, game));
            // This spring joins mass 0 and mass 4, the two ends of the chain, and holds the
            // distance between them, which the short springs alone leave free.
            springArray.Add(new Spring(k, 119 * s, 119 * s, 119 * s, 0, 4, game));
        }

        public override void Update()
        {
            // Physics runs first so the camera follows the positions produced in this step.
            base.Update();

            // Screen position is world position plus worldRef, so this puts mass 3 at (640, 360)
            // on screen; e.g. mass 3 at (1000, 200) gives worldRef (-360, 160).
            game.worldRef = -massArray[3].Position + new Vector2(640, 360);



        }

        /// <summary>
        /// Must run while game.SpriteBatch is between Begin and End. Each rotation is the angle of
        /// a direction vector plus π, which is the angle pointing from the first mass in that
        /// subtraction toward the second, less a fixed offset in radians per sprite.
        /// </summary>
        public override void Draw()
        {                                                                   //Yes, orientation vectors are built like this
            // The vectors are normalized, but only their angle is used below, and Atan2 gives the
            // same angle for any positive length.
            Vector2 HeadDir = massArray[2].Position - massArray[3].Position;
            HeadDir.Normalize();
            Vector2 SnoutDir = massArray[3].Position - massArray[4].Position;
            SnoutDir.Normalize();
            Vector2 TailDir = massArray[0].Position - massArray[1].Position;
            TailDir.Normalize();
            Vector2 UpperTailDir = massArray[1].Position - massArray[2].Position;
            UpperTailDir.Normalize();
            Vector2 FrontLegDir = massArray[3].Position - massArray[7].Position;
            FrontLegDir.Normalize();
            Vector2 BackLegDir = massArray[2].Position - massArray[5].Position;
            BackLegDir.Normalize();
            Vector2 FootDir = massArray[5].Position - massArray[6].Position;
            FootDir.Normalize();
            // Each sprite is placed at the midpoint of its two masses in screen space and rotated
            // about the given origin pixel inside the source rectangle taken from the texture's
            // top-left corner.
            game.SpriteBatch.Draw(TailBase, game.worldRef + (massArray[1].Position + massArray[2].Position) / 2, new Rectangle(0, 0, 55, 33), Color.White, (float)(Math.Atan2(UpperTailDir.Y, UpperTailDir.X) + Math.PI) - 0, new Vector2(23, 18), 1, SpriteEffects.None, 0.1f);
            game.SpriteBatch.Draw(TailTip, game.worldRef + (massArray[0].Position + massArray[1].Position) / 2, new Rectangle(0, 0, 24, 22), Color.White, (float)(Math.Atan2(TailDir.Y, TailDir.X) + Math.PI) - 0.5f, new Vector2(8, 8), 1, SpriteEffects.None, 0.2f);
            // Example: with mass 3 directly right of mass 2, HeadDir is (-1, 0), Atan2 gives π,
            // adding π gives 2π, so Body is drawn at 2π − 0.25, a slight counter-clockwise tilt.
            game.SpriteBatch.Draw(Body, game.worldRef + (massArray[2].Position + massArray[3].Position) / 2, new Rectangle(0, 0, 70, 55), Color.White, (float)(Math.Atan2(HeadDir.Y, HeadDir.X) + Math.PI) - 0.25f, new Vector2(25, 31), 1, SpriteEffects.None, 0f);
            // Head has no angular offset and the highest layerDepth, 1; Body has 0. These depths
            // decide overlap only when the batch sorts by depth, otherwise the order of these
            // seven calls does.
            game.SpriteBatch.Draw(Head, game.worldRef + (massArray[3].Position + massArray[4].Position) / 2, new Rectangle(0, 0, 77, 53), Color.White, (float)(Math.Atan2(SnoutDir.Y, SnoutDir.X) + Math.PI), new Vector2(37, 30), 1, SpriteEffects.None, 1f);
            game.SpriteBatch.Draw(Foot, game.worldRef + (massArray[5].Position + massArray[6].Position) / 2, new Rectangle(0, 0, 41, 32), Color.White, (float)(Math.Atan2(FootDir.Y, FootDir.X) + Math.PI) - 1.25f, new Vector2(18, 22), 1, SpriteEffects.None, 0.4f);
            game.SpriteBatch.Draw(Leg, game.worldRef + (massArray[2].Position + massArray[5].Position) / 2, new Rectangle(0, 0, 48, 44), Color.White, (float)(Math.Atan2(BackLegDir.Y, BackLegDir.X) + Math.PI) - 1.25f, new Vector2(27, 21), 1, SpriteEffects.None, 0.5f);
            game.SpriteBatch.Draw(Hand, game.worldRef + (massArray[3].Position + massArray[7].Position) / 2, new Rectangle(0, 0, 28, 38), Color.White, (float)(Math.Atan2(FrontLegDir.Y, FrontLegDir.X) + Math.PI) - 1.75f, new Vector2(12, 17), 1, SpriteEffects.None, 0.6f);
        }

        /// <summary>
        /// Same separating-axis push-out as Ragdoll.CheckWorldCollision, except that each mass is a
        /// square of four corners, and pushing a free mass while splodePoints exceeds 150000 calls
        /// achievement 4.
        /// </summary>
        public override void CheckWorldCollision(Vector2[] collision) //Custom version to include one more check
        {
            for (int i = 0; i < massArray.Count; i++)
            {
                // The inherited scratch fields are reset per mass so nothing carries over from the
                // previous mass's test.
                edge = Vector2.Zero;
                axis = Vector2.Zero;
                vert = Vector2.Zero;
                overlapAxis = Vector2.Zero;
                minOverlap = 0;
                colliding = true;
                // Passes 0 and 1 test the vertical and horizontal axes; passes 2 to Length + 1
                // test the normal of each polygon edge, so a triangle gets 5 passes.
                for (int j = 0; j < collision.Length + 2; j++)
                {
                    //Reset variables
                    max1 = 0;
                    min1 = 0;

                    max2 = 0;
                    min2 = 0;
                    if (j == 0)
                    {
                        edge = new Vector2(1, 0);
                    }
                    if (j == 1)
                    {
                        edge = new Vector2(0, 1);
                    }
                    else if (j > 1)
                    {
                        // Each edge joins a point to the next one. The last edge wraps back to the
                        // first point.
                        if (j < collision.Length + 1)
                        {
                            // For 3 points, passes 2 and 3 use p0 − p1 and p1 − p2, and pass 4
                            // wraps to p2 − p0.
                            edge = new Vector2(collision[j - 2].X - collision[j - 1].X, collision[j - 2].Y - collision[j - 1].Y);
                        }
                        else
                        {
                            edge = new Vector2(collision[j - 2].X - collision[0].X, collision[j - 2].Y - collision[0].Y);
                        }
                    }
                    // The axis is the edge turned 90°: edge (1, 0) gives axis (0, 1), so pass 0
                    // measures y, and edge (0, 1) gives (-1, 0) for pass 1.
                    axis = new Vector2(-edge.Y, edge.X);
                    axis.Normalize();
                    //Initialize the projection
                    for (int k = 0; k < collision.Length; k++)
                    {
                        // Polygon points are world coordinates; adding worldRef matches the mass
                        // corners below. Both sides shift by the same amount, so the gaps compared
                        // later do not change.
                        vert = collision[k] + game.worldRef;
                        // The first vertex seeds min and max so the 0 set by the reset above never
                        // acts as a bound.
                        if (k == 0)
                        {
                            max1 = Vector2.Dot(vert, axis);
                            min1 = Vector2.Dot(vert, axis);
                        }
                        max1 = Math.Max(Vector2.Dot(vert, axis), max1);
                        min1 = Math.Min(Vector2.Dot(vert, axis), min1);
                    }
                    // Four corners of a square reaching 15 each way around the mass. For an edge
                    // along one diagonal, the corners (-15, -15) and (15, 15) alone project to the
                    // same point, so the other two give the square its width there.
                    for (int k = 0; k < 4; k++)
                    {
                        if (k == 0)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(-15);
                            max2 = Vector2.Dot(vert, axis);
                            min2 = Vector2.Dot(vert, axis);
                        }
                        if (k == 1)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(15, -15);
                        }
                        if (k == 2)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(15);
                        }
                        if (k == 3)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(-15, 15);
                        }
                        max2 = Math.Max(Vector2.Dot(vert, axis), max2);
                        min2 = Math.Min(Vector2.Dot(vert, axis), min2);
                    }
                    //Test for collision
                    if (min1 < min2)
                    {
                        // Pass 0 seeds minOverlap with its own value so later passes have a real
                        // value to compare against.
                        if (j == 0)
                        {
                            minOverlap = (min2 - max1);
                            overlapAxis = -axis;
                        }
                        // The polygon starts lower on this axis, so min2 − max1 is the gap from
                        // its far end to the box's near end; a positive gap means this axis
                        // separates them, the mass is not touching and the pass loop stops.
                        if ((min2 - max1) > 0)
                        {
                            colliding = false;
                            break;
                        }
                        else if ((min2 - max1) > minOverlap)
                        {
                            // Overlaps here are zero or negative, so the largest is the shallowest
                            // and its axis is the shortest way out; with −axis, the negative
                            // overlap pushes the mass toward +axis, away from the polygon.
                            minOverlap = (min2 - max1);
                            overlapAxis = -axis;
                        }
                    }
                    else
                    {
                        if (j == 0)
                        {
                            // Mirror case with the box lower on the axis; overlapAxis is +axis so
                            // the negative overlap pushes the mass toward −axis.
                            minOverlap = (min1 - max2);
                            overlapAxis = axis;
                        }
                        if ((min1 - max2) > 0)
                        {
                            colliding = false;
                            break;
                        }
                        else if ((min1 - max2) > minOverlap)
                        {
                            minOverlap = (min1 - max2);
                            overlapAxis = axis;
                        }
                    }
                }
                // Example: the polygon spans 0 to 100 on the chosen axis and the box 90 to 120;
                // the overlap is −10, and with overlapAxis = −axis the mass moves 10 along +axis,
                // to 100–130, just touching.
                if (colliding == true)
                {
                    if (!massArray[i].Anchor)
                    {
                        massArray[i].Position.X += minOverlap * overlapAxis.X;
                        massArray[i].Position.Y += minOverlap * overlapAxis.Y;
                        // This runs for each pushed mass on each call while the score stays above
                        // 150000.
                        if (game.splodePoints > 150000)
                            game.achManager.achievements[4].Achieve();
                    }
                }
            }
        }
    }
}
