/*
 * Records only a vine's position, built from integer x and y.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct VineInfo
    {
        public Vector2 Position;
        public VineInfo(int x, int y)
        {
            
            Position = new Vector2(x, y);
        }
    }
}
