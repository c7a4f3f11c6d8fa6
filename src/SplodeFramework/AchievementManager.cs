using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using XMLTypes;

namespace SplodeFramework
{
    /// <summary>
    /// _AchievementManager_ is responsible for containing a list of _Achievements_ and creating them
    /// at the beginning of the game.  
    /// 
    /// As such, _AchievementManager_ inherits from _GameObject_ becuase it can use the
    /// _Game_ context, but does not need to be drawn or updated at any point, hence the empty
    /// _Draw_ and _Update_ meethods.
    /// </summary>
    public class AchievementManager : GameObject
    {
        /// <summary>
        /// The IDs in Content/Achievements.xml. Each enemy names the shared kill achievements in
        /// its own words, so several names stand for one ID.
        /// </summary>
        public enum Achievements
        {
            Airstrike = 0, Superman_Punch = 0, Aerialist = 0,
            Profile_Taking = 1, Meatball = 1,
            CatByTheNuts = 2, Die_Trying = 2, FirstCut = 2,
            RunForYourLife = 6, _1UP = 6, FreeRunner = 6
        }

        /// <summary>
        /// Dictionary of the achievements that are being managed.
        /// </summary>
        public Dictionary<int, Achievement> achievements;

        /// <summary>
        /// Constructor that inherits from _GameObject_.
        /// 
        /// Responsible for parsing the _XML_ file containing the _Achievement_ info.
        /// </summary>
        /// <param name="game">
        /// _The Game_ that this belongs to.
        /// </param>
        public AchievementManager(DinoSplode game) : base(game)
        {
            achievements = new Dictionary<int, Achievement>();
            #region CreateAchievements
            AchievementList loadAchievements;
            // The file sits in the title's Content folder; a missing file throws from FileStream.
            string filePath = Path.Combine(StorageContainer.TitleLocation, "Content/Achievements.xml");
            FileStream reader = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(AchievementList));
            loadAchievements = (AchievementList)serializer.Deserialize(reader);
            // The reader is not closed if Deserialize throws.
            reader.Close();

            
            foreach (AchievementInfo info in loadAchievements.achievementList)
            {
                // A duplicate ID in the XML throws from Dictionary.Add.
                achievements.Add(info.ID,
                    new Achievement(info.Title, info.Description, info.ID, this.game));
            }
            #endregion
        }

        public override void Draw()
        {
        }

        public override void Update()
        {
        }
    }
}
