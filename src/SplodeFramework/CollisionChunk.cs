/*
 * Holds a polygon of collision points for one piece of terrain, with a friction value and a shadow
 * flag. The constructor averages the points into a center and records the index and distance of
 * the point farthest from it as a bounding radius. IsVisible tests the points' X after adding the
 * world reference, IsWithinRange treats center and radius as a circle, and Draw renders the
 * center-to-farthest-point line in red.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class CollisionChunk
    {
        DinoSplode game;

        public Vector2[] Collision;
        public float Friction;
        bool CastShadow;
        float radius;
        Vector2 center;
        /// <summary>
        /// Index of the point farthest from center; it starts at 0 and is only changed by the
        /// constructor's search.
        /// </summary>
        int maxRad; //furthest point

        //  [0]  ***  [1]
        //   *         *
        //  [3]       [2]
        //CLOCKWISE DAWG. GODDAMMMIT CMON MAN
        public CollisionChunk(DinoSplode game, Vector2 position, float friction, Vector2[] collision, bool castShadow)
        {
            this.game = game;

            Friction = friction;
            CastShadow = castShadow;

            Collision = collision;

            center = new Vector2();

            for (int i = 0; i < collision.Length; i++)
            {
                center = center + collision[i];
            }
            // Plain average of the points; for the square (0,0),(10,0),(10,10),(0,10) this is
            // (5,5), and the radius below becomes about 7.07.
            center = center / collision.Length;

            for (int i = 0; i < collision.Length; i++)
            {
                // Strict greater-than keeps the first of tied points; in that square all four tie,
                // so maxRad stays 0.
                if (Vector2.Distance(collision[i], center) > Vector2.Distance(collision[maxRad], center))
                {
                    maxRad = i;
                }
            }

            radius = (center - collision[maxRad]).Length();
        }

        public bool IsVisible()
        {
            bool intersectsOpposite = false;

            for (int i = 0; i < Collision.Length; i++)
            {
                // Any point whose screen X lies in [0, SCREEN_WIDTH] makes the chunk visible at
                // once; Y is never checked.
                if (Collision[i].X + game.worldRef.X >= 0 && Collision[i].X + game.worldRef.X <= DinoSplode.SCREEN_WIDTH) //intersects middle of screen
                {
                    return true;
                }

                if (Collision[i].X + game.worldRef.X < 0)
                {
                    intersectsOpposite = true;
                }

                // Catches a chunk spanning the whole screen width, but only when a point off the
                // left edge comes earlier in the array than one off the right edge.
                if (Collision[i].X + game.worldRef.X >= DinoSplode.SCREEN_WIDTH)
                {
                    if (intersectsOpposite)
                    {
                        return true; //if there is some that are off screen to the left and some that are off screen to the right, then visible
                    }
                }
            }

            return false; //chunk was not visible, do not draw
        }

        public bool IsWithinRange(Vector2 target)
        {
            // The circle is widened by a tenth of the screen width, so targets just outside the
            // radius still count as in range.
            if (Vector2.Distance(center, target) < radius + (DinoSplode.SCREEN_WIDTH / 10))
                return true;
            return false;
        }

        public void Draw()
        {
            // A new line is built each call and drawn inside its own Begin/End pair, so Draw must
            // not be called while the shared SpriteBatch is already begun.
            PrimitiveLine line = new PrimitiveLine(game.GraphicsDevice);
            line.Colour = Color.Red;
            line.AddVector(center + game.worldRef);
            line.AddVector(Collision[maxRad] + game.worldRef);

            game.SpriteBatch.Begin();
            line.Render(game.SpriteBatch);
            game.SpriteBatch.End();
        }
    }
}
