using Microsoft.Xna.Framework;

namespace SplodeFramework
{
    /// <summary>
    /// Drops of acid that splash up from an acid hit and fall, like the fireball's drips.
    /// </summary>
    public class AcidDripsParticleSystem : FireballDripsParticleSystem
    {
        public AcidDripsParticleSystem(DinoSplode game, int howManyEffects, string textureFilename, byte numOfImageFilesToChooseFrom, Color color)
            : base(game, howManyEffects, textureFilename, numOfImageFilesToChooseFrom, color)
        {
        }
    }
}
