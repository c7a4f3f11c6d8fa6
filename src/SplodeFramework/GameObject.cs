namespace SplodeFramework
{
    /// <summary>
    /// Base of the game's world and interface objects: each holds the game it belongs to, is
    /// updated once per frame and drawn.
    /// </summary>
    public abstract class GameObject
    {
        public const int BLOCK_SIZE = 64;

        protected DinoSplode game;

        public GameObject(DinoSplode game)
        {
            this.game = game;
        }

        /// <summary>
        /// Does nothing unless the object moves or animates.
        /// </summary>
        public virtual void Update()
        {
        }

        public abstract void Draw();
    }
}
