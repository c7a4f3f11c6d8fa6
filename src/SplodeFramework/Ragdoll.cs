/*
 * Simulates a body of point masses joined by springs and moves it by mouse input. Update gives
 * each free mass a Verlet step: gravity and any one-frame velocity are added, each axis's step is
 * capped, and then every spring is corrected for a set number of passes, either by snapping it to
 * length or by a Hooke-like push. The collision methods push each mass out of a polygon with
 * separating-axis tests, and share protected scratch fields as they do. Positions are world
 * coordinates; game.worldRef is added to convert them to screen space for drawing, collision and
 * mouse tests. Anchored masses are skipped by integration, kept still by constraints and not moved
 * by collision pushes; Interact can drag them and toggle Anchor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
    /// <summary>
    /// Subclasses fill massArray and springArray; everything here reads them by index.
    /// </summary>
    public abstract class Ragdoll : GameObject
    {
        /// <summary>
        /// Springs name their masses by index into this list, so every StartNode and EndNode must
        /// stay a valid index while Update runs.
        /// </summary>
        public List<Mass> massArray = new List<Mass>();
        public List<Spring> springArray = new List<Spring>();
        /// <summary>
        /// Scratch values for the collision tests, shared by every mass and call; they mean
        /// something only inside one test.
        /// </summary>
        protected Vector2 edge = new Vector2(0, 0);
        protected Vector2 axis = new Vector2(0, 0);
        protected Vector2 vert = new Vector2(0, 0);
        protected Vector2 overlapAxis = new Vector2(0, 0);
        public bool IsRopeBridge;
        public int iterations = 0; //Lower iterations means a more loose ragdoll, high makes it stiffer
        /// <summary>
        /// Chooses the constraint mode in Update: false snaps each spring to its rest length, true
        /// applies a push scaled by the spring's K.
        /// </summary>
        public bool elastic = false;

        /// <summary>
        /// Projection bounds, 1 for the polygon and 2 for the mass box; minOverlap holds the
        /// shallowest penetration found so far, zero or negative.
        /// </summary>
        protected float max1, min1, min2, max2, minOverlap = 0;
        protected bool colliding = true;
        Random rand = new Random();
        protected Vector2[] collision;
        /// <summary>
        /// Only stores iterations, elastic and game; both lists start empty for the subclass
        /// constructor to fill.
        /// </summary>
        public Ragdoll(int segs, int length, Vector2 startPos, float k, bool isElastic, int physiterations, DinoSplode game)
            : base(game)
        {
            iterations = physiterations;
            elastic = isElastic;
            this.game = game;

        }
        /// <summary>
        /// Masses move before the constraints so the spring passes correct the positions this step
        /// produced; the collision methods are separate and not called from here.
        /// </summary>
        public override void Update()
        {
            // With both set to 2, each step below reduces to pos + (pos − prev) + velocity: the
            // last frame's motion carries on undamped.
            float timeStepComponent = 2.0f;
            float frictionCoef = 2.0f;
            Vector2 HardCap = new Vector2(0, 0);
            Vector2 Position = new Vector2(0, 0);
            //Logic for motion of masses.
            for (int i = 0; i != massArray.Count; i++)
            {
                if (massArray[i].Anchor == false)
                {
                    // Velocity is zeroed after the step, so it acts as this frame's gravity plus
                    // any impulse set since the last update.
                    if (!game.lowGrav)
                        massArray[i].Velocity.Y += DinoSplode.GRAVITY;
                    else
                        massArray[i].Velocity.Y += DinoSplode.LOWGRAVITY;
                    timeStepComponent = 2.0f;
                    frictionCoef = 2.0f;
                    // This check sees velocity after gravity is added. Above 150 on either axis
                    // the cap rises to 500 so a large impulse is not cut to 25; on the next step
                    // Velocity is back to gravity alone, so the cap falls to 25 and the carried
                    // motion is clamped.
                    if ((Math.Abs(massArray[i].Velocity.X) > 150) || (Math.Abs(massArray[i].Velocity.Y) > 150))
                    {
                        HardCap = new Vector2(500, 500);
                    }
                    else
                        HardCap = new Vector2(25, 25);
                    Position = new Vector2(0, 0);
                    Vector2 displacement = new Vector2(0, 0);
                    // displacement is the step this update would produce: pos - prev + velocity.
                    // For example, pos 100, prev 90 and velocity 1.2 give a displacement of 11.2.
                    displacement.X = timeStepComponent * massArray[i].Position.X - (frictionCoef - 1.0f) * massArray[i].prevPosition.X + massArray[i].Velocity.X - massArray[i].Position.X;
                    displacement.Y = timeStepComponent * massArray[i].Position.Y - (frictionCoef - 1.0f) * massArray[i].prevPosition.Y + massArray[i].Velocity.Y - massArray[i].Position.Y;
                    // Clamp each axis's displacement to ±HardCap. With a cap of 25, a displacement
                    // of 40 takes the mass from pos 100 to 125, not 140.
                    if (displacement.Y > HardCap.Y)
                    {
                        Position.Y = timeStepComponent * massArray[i].Position.Y - (frictionCoef - 1.0f) * massArray[i].prevPosition.Y + massArray[i].Velocity.Y - (displacement.Y - HardCap.Y);
                    }
                    else if (displacement.Y < -HardCap.Y)
                    {
                        Position.Y = timeStepComponent * massArray[i].Position.Y - (frictionCoef - 1.0f) * massArray[i].prevPosition.Y + massArray[i].Velocity.Y - (displacement.Y + HardCap.Y);
                    }
                    else
                    {
                        Position.Y = timeStepComponent * massArray[i].Position.Y - (frictionCoef - 1.0f) * massArray[i].prevPosition.Y + massArray[i].Velocity.Y;
                    }
                    if (displacement.X > HardCap.X)
                    {
                        Position.X = timeStepComponent * massArray[i].Position.X - (frictionCoef - 1.0f) * massArray[i].prevPosition.X + massArray[i].Velocity.X - (displacement.X - HardCap.X);
                    }
                    else if (displacement.X < -HardCap.X)
                    {
                        Position.X = timeStepComponent * massArray[i].Position.X - (frictionCoef - 1.0f) * massArray[i].prevPosition.X + massArray[i].Velocity.X - (displacement.X + HardCap.X);
                    }
                    else
                    {
                        Position.X = timeStepComponent * massArray[i].Position.X - (frictionCoef - 1.0f) * massArray[i].prevPosition.X + massArray[i].Velocity.X;
                    }
                    // prevPosition must take the old position before it is overwritten; the next
                    // step carries over exactly the clamped move made here.
                    massArray[i].prevPosition = massArray[i].Position;
                    massArray[i].Position = Position;
                    //Stop forces from being infinitely enacted
                    massArray[i].Velocity.X = 0;
                    massArray[i].Velocity.Y = 0;
                }
            }
            // Each pass handles springs in list order and updates positions in place, so later
            // springs see the corrections earlier ones made in the same pass.
            for (int j = 0; j < iterations; j++)
            {
                //Length constraint
                for (int i = 0; i < springArray.Count; i++)
                {
                    // SupVertex points from the start mass to the end mass.
                    Vector2 SupVertex = massArray[springArray[i].EndNode].Position - massArray[springArray[i].StartNode].Position;
                    float dist = (float)Math.Sqrt((SupVertex.X * SupVertex.X) + (SupVertex.Y * SupVertex.Y));
                    //Scale node distance to match stick length.
                    if (elastic == false) //Legacy length-setting code
                    {
                        // ratio is the excess as a fraction of the current length. Example: length
                        // 30, rest 20 gives 1/3, each free end moves 5 toward the other and the
                        // spring ends at 20; with one end anchored only 5 is removed, leaving 25,
                        // then 22.5 after the next pass.
                        float ratio = (dist - springArray[i].restLength) / dist;
                        if (massArray[springArray[i].StartNode].Anchor == false)
                        {
                            massArray[springArray[i].StartNode].Position.X += SupVertex.X * (0.5f) * ratio;
                            massArray[springArray[i].StartNode].Position.Y += SupVertex.Y * (0.5f) * ratio;
                        }
                        if (massArray[springArray[i].EndNode].Anchor == false)
                        {
                            massArray[springArray[i].EndNode].Position.X -= SupVertex.X * (0.5f) * ratio;
                            massArray[springArray[i].EndNode].Position.Y -= SupVertex.Y * (0.5f) * ratio;
                        }
                    }
                    if (elastic == true)//Springy code. Hooke's Law
                    {
                        // diff is the unit vector from the end mass to the start mass.
                        float diffX = (massArray[springArray[i].StartNode].Position.X - massArray[springArray[i].EndNode].Position.X) / dist;
                        float diffY = (massArray[springArray[i].StartNode].Position.Y - massArray[springArray[i].EndNode].Position.Y) / dist;
                        // A stretched spring gives a negative scalar, so adding Force to the start
                        // and subtracting it from the end draws each in by K times the excess;
                        // compressed springs push apart. Example: K 0.1, length 30, rest 20 moves
                        // each end 1, leaving 28. At K 0.5 one pass removes the whole excess;
                        // above that the ends pass their rest length.
                        float scalar = -(springArray[i].K * (dist - springArray[i].restLength));
                        springArray[i].Force.X = diffX * scalar;
                        springArray[i].Force.Y = diffY * scalar;
                        massArray[springArray[i].StartNode].Position += springArray[i].Force;
                        massArray[springArray[i].EndNode].Position -= springArray[i].Force;
                        //Fix pinned nodes that stretch
                        if (massArray[springArray[i].StartNode].Anchor == true)
                        {
                            // The move is applied to both ends first and undone for anchored ends,
                            // so an anchored mass ends where it started.
                            massArray[springArray[i].StartNode].Position -= springArray[i].Force;
                        }
                        if (massArray[springArray[i].EndNode].Anchor == true)
                        {
                            massArray[springArray[i].EndNode].Position += springArray[i].Force;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Same push-out as CheckWorldCollision, with two differences: only the vertical and
        /// horizontal axes are used, because passes 2 and 3 keep the edge from pass 1 and repeat
        /// its test, so the player shape acts as its axis-aligned bounding box; and its points are
        /// read as screen coordinates, since worldRef is not added to them.
        /// </summary>
        public virtual void CheckPlayerCollision(Vector2[] collision)
        {
            for (int i = 0; i < massArray.Count; i++)
            {
                edge = Vector2.Zero;
                axis = Vector2.Zero;
                vert = Vector2.Zero;
                overlapAxis = Vector2.Zero;
                minOverlap = 0;
                colliding = true;
                for (int j = 0; j < 4; j++)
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
                    axis = new Vector2(-edge.Y, edge.X);
                    axis.Normalize();
                    //Initialize the projection
                    for (int k = 0; k < collision.Length; k++)
                    {
                        vert = collision[k];
                        if (k == 0)
                        {
                            max1 = Vector2.Dot(vert, axis);
                            min1 = Vector2.Dot(vert, axis);
                        }
                        max1 = Math.Max(Vector2.Dot(vert, axis), max1);
                        min1 = Math.Min(Vector2.Dot(vert, axis), min1);
                    }
                    // Two opposite corners suffice here because on the two world axes they give
                    // the box its full 30-unit width.
                    for (int k = 0; k < 2; k++)
                    {
                        if (k == 0)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(-15, -15);
                            max2 = Vector2.Dot(vert, axis);
                            min2 = Vector2.Dot(vert, axis);
                        }
                        if (k == 1)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(15, 15);
                        }
                        max2 = Math.Max(Vector2.Dot(vert, axis), max2);
                        min2 = Math.Min(Vector2.Dot(vert, axis), min2);
                    }
                    //Test for collision
                    if (min1 < min2)
                    {
                        if (j == 0)
                        {
                            minOverlap = (min2 - max1);
                            overlapAxis = -axis;
                        }
                        // A positive gap on any axis means the mass clears the player shape and
                        // the pass loop stops; otherwise the shallowest overlap is kept.
                        if ((min2 - max1) > 0)
                        {
                            colliding = false;
                            break;
                        }
                        else if ((min2 - max1) > minOverlap)
                        {
                            minOverlap = (min2 - max1);
                            overlapAxis = -axis;
                        }
                    }
                    else
                    {
                        if (j == 0)
                        {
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
                if (colliding == true)
                {
                    if (!massArray[i].Anchor)
                    {
                        // minOverlap is zero or negative, so moving along overlapAxis takes the
                        // mass out of the shape by the shortest tested route.
                        massArray[i].Position.X += minOverlap * overlapAxis.X;
                        massArray[i].Position.Y += minOverlap * overlapAxis.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Tests a box reaching 15 each way around each mass against the polygon on the two world
        /// axes and every edge normal; if no axis separates them, the mass moves out along the axis
        /// of least overlap by that overlap. The box comes from two opposite corners, which give
        /// its full width on the world axes but less on slanted edge normals.
        /// </summary>
        public virtual void CheckWorldCollision(Vector2[] collision)
        {
            for (int i = 0; i < massArray.Count; i++)
            {
                edge = Vector2.Zero;
                axis = Vector2.Zero;
                vert = Vector2.Zero;
                overlapAxis = Vector2.Zero;
                minOverlap = 0;
                colliding = true;
                // Passes 0 and 1 are the world axes; passes 2 to Length + 1 are the polygon edges,
                // the last joining the final point back to the first.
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
                        if (j < collision.Length + 1)
                        {
                            edge = new Vector2(collision[j - 2].X - collision[j - 1].X, collision[j - 2].Y - collision[j - 1].Y);
                        }
                        else
                        {
                            edge = new Vector2(collision[j - 2].X - collision[0].X, collision[j - 2].Y - collision[0].Y);
                        }
                    }
                    axis = new Vector2(-edge.Y, edge.X);
                    axis.Normalize();
                    //Initialize the projection
                    for (int k = 0; k < collision.Length; k++)
                    {
                        // Polygon points are world coordinates; worldRef is added to both sides,
                        // so the gaps compared below do not depend on it.
                        vert = collision[k] + game.worldRef;
                        if (k == 0)
                        {
                            max1 = Vector2.Dot(vert, axis);
                            min1 = Vector2.Dot(vert, axis);
                        }
                        max1 = Math.Max(Vector2.Dot(vert, axis), max1);
                        min1 = Math.Min(Vector2.Dot(vert, axis), min1);
                    }
                    for (int k = 0; k < 2; k++)
                    {
                        if (k == 0)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(-15, -15);
                            max2 = Vector2.Dot(vert, axis);
                            min2 = Vector2.Dot(vert, axis);
                        }
                        if (k == 1)
                        {
                            vert = (massArray[i].Position + game.worldRef) + new Vector2(15, 15);
                        }
                        max2 = Math.Max(Vector2.Dot(vert, axis), max2);
                        min2 = Math.Min(Vector2.Dot(vert, axis), min2);
                    }
                    //Test for collision
                    if (min1 < min2)
                    {
                        // Pass 0 seeds minOverlap with its own value so later passes compare
                        // against a real overlap.
                        if (j == 0)
                        {
                            minOverlap = (min2 - max1);
                            overlapAxis = -axis;
                        }
                        // A positive gap means this axis separates polygon and box, so the mass is
                        // not touching and the pass loop stops.
                        if ((min2 - max1) > 0)
                        {
                            colliding = false;
                            break;
                        }
                        else if ((min2 - max1) > minOverlap)
                        {
                            // Overlaps here are zero or negative; the largest is the shallowest
                            // and gives the shortest way out.
                            minOverlap = (min2 - max1);
                            overlapAxis = -axis;
                        }
                    }
                    else
                    {
                        if (j == 0)
                        {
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
                // the overlap is −10, and with overlapAxis = −axis the mass moves 10 along +axis
                // and ends just touching.
                if (colliding == true)
                {
                    if (!massArray[i].Anchor)
                    {
                        massArray[i].Position.X += minOverlap * overlapAxis.X;
                        massArray[i].Position.Y += minOverlap * overlapAxis.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Checks horizontal screen position only: checkBounds.X holds mass 0's screen x and
        /// checkBounds.Y holds the last mass's screen x, and either lying strictly between 0 and
        /// 1280 counts. Needs at least one mass, since massArray[0] is read.
        /// </summary>
        public bool IsOnScreen()
        {
            Vector2 checkBounds = new Vector2();
            checkBounds.X = massArray[0].Position.X + game.worldRef.X;
            checkBounds.Y = massArray.Last().Position.X + game.worldRef.X;
            if ((checkBounds.X > 0 && checkBounds.X < 1280) || (checkBounds.Y > 0 && checkBounds.Y < 1280))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Mouse coordinates are in screen space, so worldRef is added to a mass to test the grab
        /// and subtracted to place a grabbed mass in world space.
        /// </summary>
        public void Interact()
        {
            // Each mass is handled on its own, so one click can grab several masses lying within
            // range.
            foreach (Mass mass in massArray)
            {//lmao wtf is this spaghetti
                // A grab needs a fresh press: left button up in game.prevMouse and down now, with
                // the cursor within 10 pixels of the mass on both axes, a 20 by 20 square.
                if (game.prevMouse.LeftButton == ButtonState.Released)
                {
                    if (Mouse.GetState().LeftButton == ButtonState.Pressed)
                    {
                        if (MathHelper.Distance(Mouse.GetState().X, mass.Position.X + game.worldRef.X) < 10)
                        {
                            if (MathHelper.Distance(Mouse.GetState().Y, mass.Position.Y + game.worldRef.Y) < 10)
                            {
                                mass.grabbed = true;
                            }
                        }
                    }
                }
                // Releasing the left button drops every grab, whatever else happened in this call.
                if (Mouse.GetState().LeftButton == ButtonState.Released)
                {
                    mass.grabbed = false;
                }

                // While held, a fresh right click flips Anchor once, and the mass follows the
                // cursor either way. Only Position is set and prevPosition is left, so for a free
                // mass the next Update carries the jump over as motion.
                if (mass.grabbed)
                {
                    if (mass.Anchor)
                    {
                        if (Mouse.GetState().RightButton == ButtonState.Pressed && game.prevMouse.RightButton == ButtonState.Released)
                        {
                            mass.Anchor = false;
                        }
                        mass.Position.X = Mouse.GetState().X - game.worldRef.X;
                        mass.Position.Y = Mouse.GetState().Y - game.worldRef.Y;
                    }
                    else
                    {
                        if (Mouse.GetState().RightButton == ButtonState.Pressed && game.prevMouse.RightButton == ButtonState.Released)
                        {
                            mass.Anchor = true;
                        }
                        mass.Position.X = Mouse.GetState().X - game.worldRef.X;
                        mass.Position.Y = Mouse.GetState().Y - game.worldRef.Y;
                    }
                }
            }
        }
    }
}
