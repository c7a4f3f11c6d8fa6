/*
 * Describes a cloth by its position, segment counts, a float length and a texture name.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct ClothInfo
    {
        public Vector2 Position;
        /// <summary>
        /// Holds the two integer segment counts as a vector, so segsX 4 and segsY 3 give (4, 3).
        /// </summary>
        public Vector2 Segments;
        public float Length;
        public string TextureName;
        public ClothInfo(int posX, int posY, int segsX, int segsY, float length, string texture)
        {
            Position = new Vector2(posX, posY);
            Segments = new Vector2(segsX, segsY);
            Length = length;
            TextureName = texture;
        }
    }
}
