/*
 * Holds a pickup's type string and a position built from integer x and y.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct PickupInfo
    {
        public Vector2 Position;
        public string type;
        public PickupInfo(int x, int y,string type)
        {
            this.type = type;
            Position = new Vector2(x, y);
        }
    }
}
