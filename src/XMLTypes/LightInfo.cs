/*
 * Describes a light by its position, a Color and an integer radius, with the position built from
 * integer x and y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace XMLTypes
{
    public struct LightInfo
    {
        public Vector2 Position;
        public Color color;
        public int radius;
        public LightInfo(int x, int y, Color color,int radius)
        {
            Position = new Vector2(x, y);
            this.color = color;
            this.radius = radius;
        }
    }
}
