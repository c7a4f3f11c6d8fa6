/*
 * Holds a checkpoint's type string and a position built from integer x and y.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct CheckpointInfo
    {
        public Vector2 Position;
        public string Type;
        
        public CheckpointInfo(int x, int y, string type)
        {
            Type = type;
            Position = new Vector2(x, y);
        }
    }
}
