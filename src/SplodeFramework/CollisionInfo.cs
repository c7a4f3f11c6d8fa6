using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    /// <summary>
    /// The result of a collision test: the axis to push along, the overlap (zero or negative; zero
    /// means no contact) and the friction of the surface hit.
    /// </summary>
    public struct CollisionInfo
    {
        public Vector2 Axis;
        public float Overlap;
        public float Friction;
    }
}
