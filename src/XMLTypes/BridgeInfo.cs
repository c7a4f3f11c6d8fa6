/*
 * Marks a bridge by its two end points, each built from integer coordinates and kept in the order
 * given.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct BridgeInfo
    {
        public Vector2 startPoint;
        public Vector2 endPoint;
        public BridgeInfo(int startX, int startY, int endX, int endY)
        {
            startPoint = new Vector2(startX, startY);
            endPoint = new Vector2(endX, endY);
        }
    }
}
