/*
 * Draws a polyline by stretching one white pixel along each segment between consecutive added
 * points, tinted by Colour.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// A line through the added points, drawn with a stretched pixel into a SpriteBatch that has
    /// already begun.
    /// </summary>
    public class PrimitiveLine
    {
        Texture2D pixel;
        List<Vector2> vectors = new List<Vector2>();
        public Color Colour = Color.White;

        public PrimitiveLine(GraphicsDevice device)
        {
            pixel = new Texture2D(device, 1, 1);
            pixel.SetData(new[] { Color.White });
        }

        public void AddVector(Vector2 vector)
        {
            vectors.Add(vector);
        }

        public void Render(SpriteBatch spriteBatch)
        {
            for (int i = 1; i < vectors.Count; i++)
            {
                Vector2 edge = vectors[i] - vectors[i - 1];
                float angle = (float)System.Math.Atan2(edge.Y, edge.X);
                // The pixel is scaled to the segment's length in X, rotated about its top-left
                // corner, and placed at the earlier point. For example, (0,0) to (3,4) gives
                // length 5 at about 0.93 radians.
                spriteBatch.Draw(pixel, vectors[i - 1], null, Colour, angle, Vector2.Zero, new Vector2(edge.Length(), 1), SpriteEffects.None, 0);
            }
        }
    }
}
