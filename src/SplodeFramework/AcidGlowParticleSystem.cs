/*
 * Sets up glow bursts of two to three particles with low start speeds, lifetimes of 1 to 2, spin
 * of up to three quarters of pi either way and negative scale speeds. The base class keeps the
 * pool, the textures and the drawing.
 */
namespace SplodeFramework {
    public class AcidGlowParticleSystem : ParticleSystem {

        public AcidGlowParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Microsoft.Xna.Framework.Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color) {
        }

        protected override void InitializeConstants() {
            minInitialSpeed = 15;
            maxInitialSpeed = 30;
            minAcceleration = 0;
            maxAcceleration = 10;
            minLifetime = 1f;
            maxLifetime = 2f;
            minScale = 0.6f;
            maxScale = 1.2f;
            minNumParticles = 2;
            maxNumParticles = 3;
            minRotationSpeed = -1 * Microsoft.Xna.Framework.MathHelper.Pi * 0.75f;
            maxRotationSpeed = Microsoft.Xna.Framework.MathHelper.Pi * 0.75f;
            minScaleSpeed = -.01f;
            maxScaleSpeed = -.005f;
        }

        protected override void InitializeParticle(Particle p, Microsoft.Xna.Framework.Vector2 where) {
            base.InitializeParticle(p, where);
            // Replaces the random acceleration the base picked with one opposing the start
            // velocity: a particle launched at speed 20 with lifetime 2 gets 10 against its
            // direction.
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
