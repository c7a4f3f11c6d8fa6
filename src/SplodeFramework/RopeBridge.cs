/*
 * Builds a rope bridge as a chain of masses joined by springs between two anchored ends, with one
 * thin quad per segment for collision. Update rebuilds the quads from the masses before the base
 * physics step runs. CheckPlayerCollision runs a separating-axis test of each quad against the
 * player's polygon, nudges the segment's free end masses away and hands a collision to the player.
 * CheckWorldCollision tests a small square around each mass against a world polygon and returns a
 * summed push instead of moving masses. Draw lays one bridge texture along each spring.
 */
using System.Linq;

namespace SplodeFramework {
    class RopeBridge : SplodeFramework.Ragdoll {
        /// <summary>
        /// One four-corner quad per segment: corners 0 and 1 run along the top and 2 and 3 along
        /// the bottom, 10 above and below the line between masses i and i+1.
        /// </summary>
        private System.Collections.Generic.List<Microsoft.Xna.Framework.Vector2[]> collisionBoxes;
        private int Segments;
        private CollisionInfo colInfo = new CollisionInfo();

        /// <summary>
        /// The segment count is the start-to-end distance, truncated, divided by 64 in integer
        /// steps: start (0, 0) to end (200, 50) is about 206, so 3 segments.
        /// </summary>
        public RopeBridge(Microsoft.Xna.Framework.Vector2 startPos, Microsoft.Xna.Framework.Vector2 endPos, float k, bool isElastic, int physiterations, DinoSplode game) : base((int)(endPos - startPos).Length() / 64, 64, startPos, k, isElastic, physiterations, game) {
            this.iterations = physiterations;
            this.elastic = isElastic;
            this.game = game;
            this.IsRopeBridge = true;
            int numSegments = (int)(endPos - startPos).Length() / 64;
            this.Segments = numSegments;
            float segSize = 64;

            // Masses are laid out level from startPos at 64 apart, one more than the segments; in
            // the example they sit at x 0, 64, 128 and 192.
            for (int i = 0; i < numSegments + 1; i++) {
                this.massArray.Add(new Mass(new Microsoft.Xna.Framework.Vector2(startPos.X + i * segSize, startPos.Y), game));
            }
            for (int j = 0; j < numSegments; j++) {
                this.springArray.Add(new Spring(k, segSize, segSize, segSize, j, j + 1, game));
            }
            // Both ends are anchored, and the last mass is moved onto endPos, so the last segment
            // takes the leftover length and any height difference: (192, 0) becomes (200, 50).
            // Below 64 long there are no segments, so the single mass is both ends and is placed
            // at endPos.
            this.massArray[0].Anchor = true;
            this.massArray.Last().Anchor = true;
            this.massArray.Last().Position = endPos;
            collisionBoxes = new System.Collections.Generic.List<Microsoft.Xna.Framework.Vector2[]>();

            for (int i = 0; i < numSegments; i++) {
                Microsoft.Xna.Framework.Vector2[] col = new Microsoft.Xna.Framework.Vector2[4];
                col[0] = this.massArray[i].Position + new Microsoft.Xna.Framework.Vector2(0, -10);
                col[1] = this.massArray[i + 1].Position + new Microsoft.Xna.Framework.Vector2(0, -10);
                col[2] = this.massArray[i + 1].Position + new Microsoft.Xna.Framework.Vector2(0, 10);
                col[3] = this.massArray[i].Position + new Microsoft.Xna.Framework.Vector2(0, 10);
                collisionBoxes.Add(col);
            }
        }
        
        public override void Update() {
            int k = 0;
            for (int i = 0; i < this.collisionBoxes.Count; i++) {
                // Corner order matches the constructor; the quads use mass positions as they stand
                // before base.Update runs.
                this.collisionBoxes[i][0] = this.massArray[k].Position + new Microsoft.Xna.Framework.Vector2(0, -10);
                this.collisionBoxes[i][1] = this.massArray[k + 1].Position + new Microsoft.Xna.Framework.Vector2(0, -10);
                this.collisionBoxes[i][2] = this.massArray[k + 1].Position + new Microsoft.Xna.Framework.Vector2(0, 10);
                this.collisionBoxes[i][3] = this.massArray[k].Position + new Microsoft.Xna.Framework.Vector2(0, 10);
                k++;
            }
            base.Update();
        }

        public override void Draw() {
            if (!this.IsOnScreen()) {
                return;
            }
            for (int i = 0; i < this.springArray.Count; i++) {
                // targetVec points from the end node back to the start, and adding pi turns its
                // angle to face from start to end. A level segment from (0, 0) to (64, 0) gives
                // atan2(0, -1) + pi = 2 pi, which is no rotation.
                Microsoft.Xna.Framework.Vector2 targetVec = this.massArray[this.springArray[i].StartNode].Position - this.massArray[this.springArray[i].EndNode].Position;
                targetVec.Normalize();
                // The texture's centre sits half its width to the right of the start node, which
                // is the segment's midpoint when the segment is level and the texture is 64 wide.
                this.game.SpriteBatch.Draw(this.game.bridgeSection,
                                            new Microsoft.Xna.Framework.Vector2(this.game.worldRef.X + this.massArray[this.springArray[i].StartNode].Position.X + this.game.bridgeSection.Width / 2f, this.game.worldRef.Y + this.massArray[this.springArray[i].StartNode].Position.Y),
                                            null,
                                            Microsoft.Xna.Framework.Color.White,
                                            (float)(System.Math.Atan2(targetVec.Y, targetVec.X) + System.Math.PI),
                                            new Microsoft.Xna.Framework.Vector2(this.game.bridgeSection.Width / 2f, this.game.bridgeSection.Height / 2f),
                                            1,
                                            Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
                                            0);
            }
        }

        public override void CheckPlayerCollision(Microsoft.Xna.Framework.Vector2[] playerCollision) {
            int v = 0;
            for (int i = 0; i < this.collisionBoxes.Count; i++)
            {
                
                // Each quad is tested on four axes: the normal of its top edge, the normal of its
                // vertical side edge (the X axis), then the Y axis and the X axis again. The
                // overlap on an axis is the gap between projections, negative when they overlap.
                // Any positive gap ends the test with no collision; otherwise the largest value,
                // the shallowest overlap, is kept with its direction.
                this.edge = Microsoft.Xna.Framework.Vector2.Zero;
                this.axis = Microsoft.Xna.Framework.Vector2.Zero;
                this.vert = Microsoft.Xna.Framework.Vector2.Zero;
                this.overlapAxis = Microsoft.Xna.Framework.Vector2.Zero;
                this.minOverlap = 0;
                this.colliding = true;
                for (int j = 0; j < 4; j++)
                {
                    this.max1 = 0;
                    this.min1 = 0;
                    this.max2 = 0;
                    this.min2 = 0;
                    if (j == 0)
                    {
                        this.edge = this.collisionBoxes[i][0] - this.collisionBoxes[i][1];
                    }
                    else if (j == 1)
                    {
                        this.edge = this.collisionBoxes[i][1] - this.collisionBoxes[i][2];
                    }
                    else if (j == 2)
                    {
                        this.edge = new Microsoft.Xna.Framework.Vector2(1, 0);
                    }
                    else if (j == 3)
                    {
                        this.edge = new Microsoft.Xna.Framework.Vector2(0, 1);
                    }
                    this.axis.X = -this.edge.Y;
                    this.axis.Y = this.edge.X;
                    this.axis.Normalize();

                    for (int k = 0; k < this.collisionBoxes[i].Length; k++)
                    {
                        // Quad corners are shifted by worldRef before projecting, while the
                        // player's corners are projected as given.
                        this.vert = this.collisionBoxes[i][k] + this.game.worldRef;
                        if (k == 0)
                        {
                            // The first vertex seeds both min and max, so the range starts from a
                            // real projection rather than from the zero set above.
                            this.max1 = Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis);
                            this.min1 = Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis);
                        }
                        this.max1 = System.Math.Max(Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis), this.max1);
                        this.min1 = System.Math.Min(Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis), this.min1);
                    }
                    for (int k = 0; k < playerCollision.Length; k++)
                    {
                        this.vert = playerCollision[k];
                        if (k == 0)
                        {
                            this.max2 = Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis);
                            this.min2 = Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis);
                        }
                        this.max2 = System.Math.Max(Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis), this.max2);
                        this.min2 = System.Math.Min(Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis), this.min2);
                    }
                    // Example on the Y axis: the quad spans 90 to 110 and the player 60 to 100.
                    // The quad does not start first, so the overlap is 90 - 100 = -10 with axis
                    // (0, -1).
                    if (this.min1 < this.min2)
                    {
                        if (j == 0)
                        {
                            this.minOverlap = this.min2 - this.max1;
                            this.overlapAxis = this.axis;
                        }
                        if ((this.min2 - this.max1) > 0)
                        {
                            this.colliding = false;
                            break;
                        }
                        else if (this.min2 - this.max1 > this.minOverlap)
                        {
                            this.minOverlap = (this.min2 - this.max1);
                            this.overlapAxis = this.axis;
                        }
                    }
                    else
                    {
                        if (j == 0)
                        {
                            this.minOverlap = this.min1 - this.max2;
                            this.overlapAxis = -this.axis;
                        }
                        if ((this.min1 - this.max2) > 0)
                        {
                            this.colliding = false;
                            break;
                        }
                        else if (this.min1 - this.max2 > this.minOverlap)
                        {
                            this.minOverlap = (this.min1 - this.max2);
                            this.overlapAxis = -this.axis;
                        }
                    }
                }
                if (this.colliding)
                {
                    // minOverlap is negative, so each free end mass moves against overlapAxis by
                    // 85% of the depth: -10 on (0, -1) moves it 8.5 down, away from the player
                    // above. The player gets the axis, friction 0.925 and 35% of the overlap, once
                    // for every colliding segment.
                    if (!this.massArray[v].Anchor) {
                        this.massArray[v].Position.X += this.minOverlap * .85f * this.overlapAxis.X;
                        this.massArray[v].Position.Y += this.minOverlap * .85f * this.overlapAxis.Y;
                    }
                    if (!this.massArray[v + 1].Anchor) {
                        this.massArray[v + 1].Position.X += this.minOverlap * .85f * this.overlapAxis.X;
                        this.massArray[v + 1].Position.Y += this.minOverlap * .85f * this.overlapAxis.Y;
                    }
                    this.colInfo.Axis = this.overlapAxis;
                    this.colInfo.Friction = .925f;
                    this.colInfo.Overlap = this.minOverlap * .35f;

                    this.game.thePlayer.ApplyCollision(this.colInfo);
                }
                // v follows i, so masses v and v + 1 are the ends of the segment just tested.
                v++;
            }
        }

        public Microsoft.Xna.Framework.Vector2 CheckWorldCollision(Microsoft.Xna.Framework.Vector2[] collision) {
            Microsoft.Xna.Framework.Vector2 push;
            push = new Microsoft.Xna.Framework.Vector2();
            // Tests a 30 by 30 square around each mass against the given polygon, whose corners
            // are shifted by worldRef like the quads above. The axes are the four from fixed
            // edges, giving Y, X, Y and X, followed by the normal of each polygon edge, with the
            // last edge closing back to vertex 0: collision.Length + 4 axes in all.
            for (int i = 0; i < this.massArray.Count; i++)
            {
                this.edge = Microsoft.Xna.Framework.Vector2.Zero;
                this.axis = Microsoft.Xna.Framework.Vector2.Zero;
                this.vert = Microsoft.Xna.Framework.Vector2.Zero;
                this.overlapAxis = Microsoft.Xna.Framework.Vector2.Zero;
                this.minOverlap = 0;
                this.colliding = true;
                for (int j = 0; j < collision.Length + 4; j++)
                {
                    this.max1 = 0;
                    this.min1 = 0;
                    this.max2 = 0;
                    this.min2 = 0;
                    if (j == 0)
                    {
                        this.edge = new Microsoft.Xna.Framework.Vector2(1, 0);
                    }
                    if (j == 1)
                    {
                        this.edge = new Microsoft.Xna.Framework.Vector2(0, 1);
                    }
                    if (j == 2)
                    {
                        this.edge = new Microsoft.Xna.Framework.Vector2(-1, 0);
                    }
                    if (j == 3)
                    {
                        this.edge = new Microsoft.Xna.Framework.Vector2(0, -1);
                    }
                    else if (j > 3)
                    {
                        if (j < collision.Length + 3)
                        {
                            this.edge = new Microsoft.Xna.Framework.Vector2(collision[j - 4].X - collision[j - 3].X, collision[j - 4].Y - collision[j - 3].Y);
                        }
                        else
                        {
                            this.edge = new Microsoft.Xna.Framework.Vector2(collision[j - 4].X - collision[0].X, collision[j - 4].Y - collision[0].Y);
                        }
                    }
                    this.axis = new Microsoft.Xna.Framework.Vector2(-this.edge.Y, this.edge.X);
                    this.axis.Normalize();
                    for (int k = 0; k < collision.Length; k++)
                    {
                        this.vert = collision[k] + this.game.worldRef;
                        if (k == 0)
                        {
                            this.max1 = Microsoft.Xna.Framework.Vector2.Dot(vert, axis);
                            this.min1 = Microsoft.Xna.Framework.Vector2.Dot(vert, axis);
                        }
                        this.max1 = System.Math.Max(Microsoft.Xna.Framework.Vector2.Dot(vert, axis), this.max1);
                        this.min1 = System.Math.Min(Microsoft.Xna.Framework.Vector2.Dot(vert, axis), this.min1);
                    }
                    for (int k = 0; k < 4; k++)
                    {
                        if (k == 0)
                        {
                            this.vert = this.massArray[i].Position + this.game.worldRef + new Microsoft.Xna.Framework.Vector2(-15, -15);
                            this.max2 = Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis);
                            this.min2 = Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis);
                        }
                        if (k == 1)
                        {
                            this.vert = this.massArray[i].Position + this.game.worldRef + new Microsoft.Xna.Framework.Vector2(15, -15);
                        }
                        if (k == 2)
                        {
                            this.vert = this.massArray[i].Position + this.game.worldRef + new Microsoft.Xna.Framework.Vector2(15, 15);
                        }
                        if (k == 3)
                        {
                            this.vert = this.massArray[i].Position + this.game.worldRef + new Microsoft.Xna.Framework.Vector2(-15, 15);
                        }
                        this.max2 = System.Math.Max(Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis), this.max2);
                        this.min2 = System.Math.Min(Microsoft.Xna.Framework.Vector2.Dot(this.vert, this.axis), this.min2);
                    }
                    // The signs are the reverse of the player test: when the polygon starts first,
                    // the overlap min2 - max1 pairs with the reversed axis. A polygon spanning 100
                    // to 200 on Y against a mass square spanning 190 to 220 gives -10 with axis
                    // (0, -1).
                    if (this.min1 < this.min2)
                    {
                        if (j == 0)
                        {
                            this.minOverlap = this.min2 - this.max1;
                            this.overlapAxis = -this.axis;
                        }
                        if ((this.min2 - this.max1) > 0)
                        {
                            this.colliding = false;
                            break;
                        }
                        else if (this.min2 - this.max1 > this.minOverlap)
                        {
                            this.minOverlap = (this.min2 - this.max1);
                            this.overlapAxis = -this.axis;
                        }
                    }
                    else
                    {
                        if (j == 0)
                        {
                            this.minOverlap = this.min1 - this.max2;
                            this.overlapAxis = this.axis;
                        }
                        if ((this.min1 - this.max2) > 0)
                        {
                            this.colliding = false;
                            break;
                        }
                        else if ((this.min1 - this.max2) > this.minOverlap)
                        {
                            this.minOverlap = (this.min1 - this.max2);
                            this.overlapAxis = this.axis;
                        }
                    }
                }
                if (this.colliding) {
                    // The position changes are scaled by zero, so masses stay put. push gains half
                    // the overlap along overlapAxis: in the example, -5 times (0, -1) = (0, 5),
                    // pointing from the polygon toward the mass. Anchored masses add nothing.
                    if (!this.massArray[i].Anchor) {
                        this.massArray[i].Position.X += this.minOverlap * 0 * this.overlapAxis.X;
                        this.massArray[i].Position.Y += this.minOverlap * 0 * this.overlapAxis.Y;
                        push += this.minOverlap / 2 * this.overlapAxis;
                    }
                }
            }
            // The result is summed over all colliding free masses, so two masses each sunk 10
            // along the same axis give a push of 10.
            return push;
        }
    }
}
