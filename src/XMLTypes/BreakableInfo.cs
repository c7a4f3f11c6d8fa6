/*
 * Pairs a breakable object's type string with a position, copying the given Vector2 unchanged, so
 * fractional coordinates are kept.
 */
using Microsoft.Xna.Framework;

namespace XMLTypes
{
    public struct BreakableInfo
    {
        public Vector2 Position;
        public string Type;
        public BreakableInfo(Vector2 position, string type)
        {
            Position = position;
            Type = type;
        }
    }
}
