using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    /// <summary>
    /// The spark burst where acid hits; ParticleManager tints it green.
    /// </summary>
    public class AcidSparkParticleSystem : FireballSparkParticleSystem
    {
        public AcidSparkParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }
    }
}
