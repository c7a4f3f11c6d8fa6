using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    /// <summary>
    /// contains the information about a particle in a particle system
    /// </summary>
    public class Particle
    {
        // which texture does this particle use
        public Vector2 position; // the position of the particle
        public Vector2 velocity; // the velocity of the particle
        public Vector2 acceleration; // the acceleration of the particle
        public int textureRef;
        public float lifetime; // how long does the particle exist
        public float timeSinceStart; // amount of lifetime that elapsed so far
        public float scale, scaleSpeed; // size modifier
        public float rotation, rotationSpeed; // in radian

        // returns true if the particle is inside lifetime
        public bool Active 
        {
            get 
            {
                // Turns false once elapsed time reaches lifetime. A particle given a lifetime of
                // zero or less is never active.
                return timeSinceStart < lifetime; 
            }
        }

        /// <summary>
        /// initilializes particle variables.
        /// </summary>
        public void Initialize(Vector2 position, Vector2 velocity,
        Vector2 acceleration, float lifetime, float scale, float scaleSpeed, float rotation,
        float rotationSpeed)
        {
            this.position = position;
            this.velocity = velocity;
            this.acceleration = acceleration;
            this.lifetime = lifetime;
            this.scale = scale;
            this.scaleSpeed = scaleSpeed;
            this.rotation = rotation;
            this.rotationSpeed = rotationSpeed;
            // Resetting the clock lets a recycled particle become active again. Without this, a
            // reused particle would keep its old elapsed time and could stay inactive.
            this.timeSinceStart = 0.0f; // will be updated later on
        }

        /// <summary>
        /// globally updates the particle.
        /// </summary>
        /// <param name="dt"> dt is the passed time since last frame. </param>
        public void Update(float dt)
        {
            // Velocity is updated before position, so this step's acceleration already moves the
            // particle. With velocity 0, acceleration 10 and dt 0.1, velocity becomes 1 and
            // position moves 0.1.
            velocity += acceleration * dt;
            position += velocity * dt;
            rotation += rotationSpeed * dt;
            scale += scaleSpeed * dt;

            timeSinceStart += dt;
        }
    }
}
