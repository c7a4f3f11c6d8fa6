/*
 * Serializable snapshot of progress and player stats: world, level, XP, health, heat resistance
 * and four elemental damage values.
 */
namespace XMLTypes
{
    [System.Serializable]
    public class SaveGame
    {
        public int World;
        public int Level;
        public int currentXP;
        public int xpBeforeLeveling;
        public float maxHealth;
        public short fireDamage, iceDamage, acidDamage, lightningDamage;
        public float heatResistance;
        public int playerLevel;
    }
}
