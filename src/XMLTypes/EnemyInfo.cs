/*
 * Holds an enemy's type string and a position built from integer x and y.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct EnemyInfo
    {
        public Vector2 Position;
        public string type;
        public EnemyInfo(int x, int y,string type)
        {
            this.type = type;
            Position = new Vector2(x, y);
        }
    }
}
