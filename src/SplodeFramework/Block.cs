using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    /// <summary>
    /// Abstract base for level tiles: it holds the collide and animation flags, a Width and the
    /// tile's top-left collision point, and offers a horizontal on-screen test for subclasses that
    /// set those fields.
    /// </summary>
    public abstract class Block : GameObject
    {
        #region Variables

        public bool isAnimated;
        public bool Collide;
        protected ushort bufferPixels;
        protected int Width;
        protected Vector2 collision;

        public Vector2 Collision
        {
            get { return collision; }
            set { collision = value; }
        }

        #endregion

        #region Constructors
        public Block(DinoSplode game, Vector2 position, bool shadow, bool collide)
            : base(game)
        {
            Collide = collide;
            isAnimated = false;
        }
        #endregion

        /// <summary>
        /// The tile is visible when its right edge is past the screen's left edge and its left edge
        /// is before SCREEN_WIDTH, after shifting by worldRef.X; vertical position is not checked.
        /// </summary>
        public bool IsVisible()
        {
            if (collision.X + Width + game.worldRef.X > 0 && collision.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH)
            {
                return true;
            }
            return false;
        }

        public override void Draw()
        {
        }
    }
}
