/*
 * Places a texture in the level with a position, rotation, scale and an integer layer.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct CustomArtInfo
    {
        public Vector2 Position;
        public float Rotation;
        public float Scaling;
        public string Texture;
        public int Layer;
        /// <summary>
        /// The parameters come in a different order from the fields: rotation, scale and layer come
        /// before the texture name.
        /// </summary>
        public CustomArtInfo(int x, int y, float rot,float scale,int layer,string texture)
        {
            Position = new Vector2(x, y);
            Texture = texture;
            Rotation = rot;
            Scaling = scale;
            Layer = layer;
        }
    }
}
