/*
 * Simulates a sheet of cloth as a grid of masses joined by springs. The masses are stored column
 * by column, so index x*Y+y is column x, row y. The constructor lays out the grid, links
 * neighbours down each column and along each row, and pins the tops of the first column, the last
 * column and, when there is an odd column count, the middle column. Draw turns each pair of
 * adjacent rows into a textured triangle strip. CheckPlayerCollision pushes unpinned masses out of
 * the player's box.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XMLTypes;

namespace SplodeFramework
{
    public class Cloth : Ragdoll
    {
        Texture2D texture;
        /// <summary>
        /// X is the number of columns and Y the number of rows. Both are used as counts, although
        /// they are stored as floats.
        /// </summary>
        Vector2 Segments;
        BasicEffect clothEffect;
        /// <summary>
        /// One row band's vertices, two per column, so X*2 entries. Draw refills it for every band.
        /// </summary>
        VertexPositionTexture[] texMap;

        public Cloth(Vector2 segs, int length, Vector2 startPos, float k, bool isElastic, int physiterations, string texturename, DinoSplode game)
            : base(0, length, startPos, k, isElastic, physiterations, game)
        {
            iterations = physiterations;
            elastic = isElastic;
            Segments = segs;
            texMap = new VertexPositionTexture[(int)(Segments.X * 2)];
            texture = game.Content.Load<Texture2D>(texturename);
            clothEffect = new BasicEffect(game.GraphicsDevice);
            clothEffect.View = game.viewMatrix;
            clothEffect.Projection = game.proj;
            clothEffect.World = Matrix.Identity;
            clothEffect.Texture = texture;
            clothEffect.TextureEnabled = true;
            float restLength;
            float maxLength;
            // Elastic springs rest at half the grid spacing and stretch to 1.75 times it, so a
            // spacing of 20 gives a rest length of 10 and a maximum of 35. Non-elastic springs use
            // the spacing for both.
            if (isElastic == true)
            {
                restLength = length * 0.5f;
                maxLength = length * 1.75f;
            }
            else
            {
                restLength = length;
                maxLength = length;
            }
            for (int x = 0; x < segs.X; x++)
            {
                for (int y = 0; y < segs.Y; y++)
                {
                    massArray.Add(new Mass(startPos + new Vector2(x * length, y * length), game));
                }
            }
            //HORIZONTAL
            for (int i = 0; i < ((segs.X * segs.Y)) - 1; i++)
            {
                // Links i to i+1 within a column. When i+1 is a multiple of Y, it starts the next
                // column and the link is skipped: with Y = 4, the pairs 3–4 and 7–8 are skipped.
                if ((i + 1) % segs.Y != 0)
                {


                    springArray.Add(new Spring(k, length, maxLength, restLength, i, i + 1, game));
                }
            }
            //VERTICAL
            for (int i = 0; i < ((segs.X * segs.Y)) - 1; i = i + (int)segs.Y)
            {
                // Steps i by Y, so each mass links to the same row in the next column. On reaching
                // the last column, the else branch rewinds i to the next row of column 0. With X =
                // 3 and Y = 4, the visits are 0, 4, 8, 1, 5, 9, 2, 6, 10, 3, 7, and the loop stops
                // at 11.
                if (i < ((segs.X * segs.Y) - segs.Y))
                {
                    springArray.Add(new Spring(k, length, maxLength, restLength, i, (int)(i + segs.Y), game));
                }
                else
                {
                    // Together with the loop's i += Y, these three steps turn the last-column
                    // index (X-1)*Y + r into r + 1.
                    i = i - ((int)((segs.X * segs.Y) - segs.Y));
                    i++;
                    i -= ((int)(segs.Y));
                }
            }
            massArray[0].Anchor = true;
            // When X is odd, (X*Y - Y)/2 equals ((X-1)/2)*Y, which is the top of the middle
            // column. For X = 3 and Y = 4 that is index 4.
            if (segs.X % 2 != 0)
            {
                massArray[(int)((segs.X * segs.Y) - segs.Y) / 2].Anchor = true;
            }
            // Index X*Y - Y is the top mass of the last column.
            massArray[(int)((segs.X * segs.Y) - segs.Y)].Anchor = true;
        }

        public override void Draw()
        {     
            if (IsOnScreen())
            {
                Vector3 startUVdisplace = new Vector3(game.worldRef, 0);

                game.GraphicsDevice.BlendState = BlendState.Opaque;
                // Culling is off, so the strip stays visible whichever way its triangles wind as
                // the cloth folds.
                game.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
                clothEffect.CurrentTechnique.Passes[0].Apply();
                // Each pass covers rows i and i+1, with v running from 0 at the top row to 1 at
                // row Y-1.
                for (int i = 0; i < (Segments.Y - 1); i++)
                {
                    //BACKING
                    texMap[0] = new VertexPositionTexture(new Vector3(massArray[i + 1].Position.X, massArray[i + 1].Position.Y, 0) + startUVdisplace, new Vector2(0, (i + 1) * (1f/(Segments.Y-1))));
                    texMap[1] = new VertexPositionTexture(new Vector3(massArray[i].Position.X, massArray[i].Position.Y, 0) + startUVdisplace, new Vector2(0, i * (1f / (Segments.Y - 1))));
                    
                    
                    // The first two vertices come from column 0. Each later column j, a multiple
                    // of Y, adds its row i+1 and row i masses with u = j/((X-1)*Y). For X = 3 and
                    // Y = 4, that gives u values of 0.5 and 1.
                    int q = 2;
                    for (int j = (int)Segments.Y; j <= (Segments.X-1) * Segments.Y; j=j+(int)Segments.Y)
                    {
                        
                        texMap[q] = new VertexPositionTexture(new Vector3(massArray[j + 1 + i].Position.X, massArray[j + 1 + i].Position.Y, 0) + startUVdisplace, new Vector2(j/(Segments.X*Segments.Y-Segments.Y), (i + 1) * (1f / (Segments.Y - 1))));
                        q++;
                        texMap[q] = new VertexPositionTexture(new Vector3(massArray[j + i].Position.X, massArray[j + i].Position.Y, 0) + startUVdisplace, new Vector2(j / (Segments.X * Segments.Y - Segments.Y), i * (1f / (Segments.Y - 1))));
                        q++;
                    }
                    // A strip of 2X vertices forms 2(X-1) triangles.
                    game.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, texMap, 0, (int)((Segments.X - 1) * 2));
                }
            }
        }
        /// <summary>
        /// Runs a separating-axis test on the two screen axes for each mass. It compares the
        /// player's box, spanned by collision[0] and collision[2], with a 30×30 box centred on the
        /// mass in screen space. Returns true if any unpinned mass overlapped and was moved.
        /// </summary>
        public bool CheckPlayerCollision(Vector2[] collision)
        {
            bool ColliderCheck = false;
            for (int j = 0; j < massArray.Count; j++)
            {
                edge = new Vector2(0, 0);
                axis = new Vector2(0, 0);
                vert = new Vector2(0, 0);
                overlapAxis = new Vector2(0, 0);
                // colliding is cleared as soon as either axis shows a gap. minOverlap keeps the
                // least negative overlap, which is the shallowest penetration.
                minOverlap = 0; colliding = true;
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                    {
                        axis = new Vector2(0, 1);
                    }
                    if (i == 1)
                    {
                        axis = new Vector2(-1, 0);
                    }
                    for (int j2 = 0; j2 < 3; j2 += 2)
                    {
                        vert = collision[j2];
                        if (j2 == 0)
                        {
                            max1 = Vector2.Dot(vert, axis);
                            min1 = Vector2.Dot(vert, axis);
                        }
                        max1 = Math.Max(Vector2.Dot(vert, axis), max1);
                        min1 = Math.Min(Vector2.Dot(vert, axis), min1);
                    }
                    for (int j3 = 0; j3 < 2; j3++)
                    {
                        if (j3 == 0)
                        {
                         
                                vert = massArray[j].Position + game.worldRef + new Vector2(-15f, -15f);
                            
                            max2 = Vector2.Dot(vert, axis); min2 = Vector2.Dot(vert, axis);
                            
                        }
                        if (j3 == 1)
                        {                      
                                vert = massArray[j].Position + game.worldRef + new Vector2(15f, 15f);                           
                        }

                        max2 = Math.Max(Vector2.Dot(vert, axis), max2);
                        min2 = Math.Min(Vector2.Dot(vert, axis), min2);
                    }
                    // When the player's box starts lower on the axis, min2 - max1 is the overlap,
                    // and it is negative while the boxes intersect. For example, a player span of
                    // 0–40 and a mass span of 30–60 give -10, with -axis stored as the push
                    // direction.
                    if (min1 < min2)
                    {
                        if (i == 0)
                        {
                            minOverlap = min2 - (max1);
                            overlapAxis = -axis;
                        }
                        if (min2 - (max1) > 0)
                        {
                            colliding = false; break;
                        }

                        if ((min2 - (max1)) > minOverlap)
                        {
                            minOverlap = min2 - (max1);
                            overlapAxis = -axis;
                        }

                    }
                    else
                    {
                        if (i == 0)
                        {
                            minOverlap = min1 - (max2);
                            overlapAxis = axis;
                        }
                        if (min1 - (max2) > 0)
                        {
                            colliding = false; break;
                        }
                        if ((min1 - (max2)) > minOverlap)
                        {
                            minOverlap = min1 - (max2);
                            overlapAxis = axis;
                        }


                    }
                }
                if (colliding == true)
                {
                    if (massArray[j].Anchor == false)
                    {
                        ColliderCheck = true;
                        // Multiplying the negative overlap by the stored axis moves the mass away
                        // from the player. In the example above, -10 times -axis shifts the mass
                        // 10 along the axis.
                        massArray[j].Position = massArray[j].Position + (minOverlap * overlapAxis);
                    }
                }
            }
            return ColliderCheck;
        }
    }
}
