using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// A loose body (the stone boxes) that falls, is pushed out of blocks, blockers, gates and
    /// other bodies, is pushed along by the player and carries the player on top. position is its
    /// centre in world coordinates; subclasses keep Collision's corners around it.
    /// </summary>
    public abstract class RigidBody : GameObject
    {
        protected Vector2 position;
        protected Vector2 prevPosition;
        protected Texture2D texture;
        public Vector2 Velocity;
        public Vector2[] Collision;
        public int width;
        public int height;
        /// <summary>
        /// Set by CheckActive: only bodies within a screen of the view move and collide.
        /// </summary>
        public bool Active;

        public RigidBody(int cornerCount, Vector2 position, Texture2D texture, DinoSplode game)
            : base(game)
        {
            Collision = new Vector2[cornerCount];
            this.position = position;
            this.prevPosition = position;
            this.texture = texture;
        }

        public Vector2 Position
        {
            get { return position; }
        }

        public bool IsOnScreen()
        {
            Vector2 screen = position + game.worldRef;
            return screen.X + width / 2 > 0 && screen.X - width / 2 < DinoSplode.SCREEN_WIDTH
                && screen.Y + height / 2 > 0 && screen.Y - height / 2 < DinoSplode.SCREEN_HEIGHT;
        }

        public void CheckActive()
        {
            Vector2 fromCentre = position + game.worldRef - new Vector2(DinoSplode.SCREEN_WIDTH, DinoSplode.SCREEN_HEIGHT) / 2;
            Active = System.Math.Abs(fromCentre.X) < DinoSplode.SCREEN_WIDTH && System.Math.Abs(fromCentre.Y) < DinoSplode.SCREEN_HEIGHT;
        }

        /// <summary>
        /// Rebuilds Collision from position.
        /// </summary>
        public virtual void UpdateCollision()
        {
        }

        /// <summary>
        /// Tests another outline against this body; the result pushes that outline out of it.
        /// </summary>
        public CollisionInfo CheckCollision(Vector2[] body)
        {
            return game.CheckCollision(body, Collision, 0, false);
        }

        /// <summary>
        /// Pushes this body out of what it hit: info is from a test with this body as the first
        /// outline.
        /// </summary>
        public void ApplyCollision(CollisionInfo info)
        {
            if (info.Overlap != 0)
            {
                position += info.Overlap * info.Axis;
                UpdateCollision();
            }
        }

        /// <summary>
        /// info is from a test of this body against the player. Across the top or bottom the
        /// player is pushed (it stands on the box); from the side the two share the push, so the
        /// box slides along and a box stuck against a wall holds the player back.
        /// </summary>
        public virtual void ApplyCollisionPlayer(CollisionInfo info)
        {
            if (info.Overlap == 0)
                return;
            if (info.Axis.Y != 0)
            {
                game.thePlayer.ApplyCollision(info);
            }
            else
            {
                info.Overlap /= 2;
                position += info.Overlap * info.Axis;
                game.thePlayer.ApplyCollision(info);
            }
        }
    }
}
