/*
 * Pairs a block type string with a position built from integer x and y, so coordinates start as
 * whole numbers.
 */
using Microsoft.Xna.Framework;
using System;
namespace XMLTypes
{
    public struct BlockInfo
    {
        public Vector2 Position;
        public string Type;
        public BlockInfo(int x, int y,string type)
        {
            Type = type;
            Position = new Vector2(x, y);
        }
    }
}
