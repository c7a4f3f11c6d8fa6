using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// A pool of particles that bursts at world positions. Each subclass tunes the burst in
    /// InitializeConstants and may shape each particle's start. The pool holds howManyEffects
    /// bursts of the most particles a burst makes; a burst takes what is free.
    /// </summary>
    public abstract class ParticleSystem
    {
        protected DinoSplode game;
        Texture2D[] textures;
        Color color;
        Particle[] particles;
        Queue<Particle> freeParticles;

        protected int minNumParticles;
        protected int maxNumParticles;
        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        protected float minScaleSpeed;
        protected float maxScaleSpeed;

        /// <summary>
        /// Loads numOfImageFilesToChooseFrom textures, Particles/textureFilename1 onwards; each
        /// particle picks one at random.
        /// </summary>
        protected ParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
        {
            this.game = game;
            this.color = color;
            InitializeConstants();

            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(particles.Length);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }

            textures = new Texture2D[numOfImageFilesToChooseFrom];
            for (int i = 0; i < textures.Length; i++)
                textures[i] = game.Content.Load<Texture2D>("Particles/" + textureFilename + (i + 1));
        }

        protected abstract void InitializeConstants();

        /// <summary>
        /// Starts a burst of min..max particles at where, as many as the pool has free.
        /// </summary>
        public void AddParticles(Vector2 where)
        {
            int numParticles = DinoSplode.RandomBetween(minNumParticles, maxNumParticles);
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();
                p.textureRef = DinoSplode.random.Next(textures.Length);
                InitializeParticle(p, where);
            }
        }

        /// <summary>
        /// Sends the particle off in PickRandomDirection with random speed, acceleration, life,
        /// scale and spin from the system's ranges.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            Vector2 direction = PickRandomDirection();
            float velocity = DinoSplode.RandomBetween(minInitialSpeed, maxInitialSpeed);
            float acceleration = DinoSplode.RandomBetween(minAcceleration, maxAcceleration);
            float lifetime = DinoSplode.RandomBetween(minLifetime, maxLifetime);
            float scale = DinoSplode.RandomBetween(minScale, maxScale);
            float scaleSpeed = DinoSplode.RandomBetween(minScaleSpeed, maxScaleSpeed);
            float rotation = DinoSplode.RandomBetween(0, MathHelper.TwoPi);
            float rotationSpeed = DinoSplode.RandomBetween(minRotationSpeed, maxRotationSpeed);
            p.Initialize(where, velocity * direction, acceleration * direction, lifetime, scale, scaleSpeed, rotation, rotationSpeed);
        }

        protected virtual Vector2 PickRandomDirection()
        {
            float angle = DinoSplode.RandomBetween(0, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        /// <summary>
        /// Moves and ages the live particles by the last frame's time; a particle past its
        /// lifetime goes back to the pool.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < particles.Length; i++)
            {
                Particle p = particles[i];
                if (p.Active)
                {
                    p.Update(game.dt);
                    if (!p.Active)
                        freeParticles.Enqueue(p);
                }
            }
        }

        /// <summary>
        /// Draws into the SpriteBatch the caller has begun: each particle fades in and out over its
        /// life and grows by a quarter.
        /// </summary>
        public void Draw()
        {
            for (int i = 0; i < particles.Length; i++)
            {
                Particle p = particles[i];
                if (!p.Active)
                    continue;
                float life = p.timeSinceStart / p.lifetime;
                float alpha = 4 * life * (1 - life);
                float scale = p.scale * (0.75f + 0.25f * life);
                Texture2D texture = textures[p.textureRef];
                game.SpriteBatch.Draw(texture, p.position + game.worldRef, null, color * alpha, p.rotation,
                    new Vector2(texture.Width, texture.Height) / 2, scale, SpriteEffects.None, 0);
            }
        }
    }
}
