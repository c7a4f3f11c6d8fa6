using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    /// <summary>
    /// A "+points" pop-up that rises and fades over Timer frames.
    /// </summary>
    public class ArcadePoint
    {
        public int Timer;
        public bool Active;
        public int Points;
        public Vector2 Position;
    }
}
