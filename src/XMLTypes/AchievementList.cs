/*
 * Describes achievements as a title, a description and an integer ID, gathered in a serializable
 * list.
 */
using System;
using System.Collections.Generic;
namespace XMLTypes
{
    public struct AchievementInfo
    {
        public string Title;
        public string Description;
        public int ID;
        public AchievementInfo(string title, string description, int id)
        {
            Title = title;
            Description = description;
            ID = id;
        }
    }
    [Serializable]
    public class AchievementList
    {
        /// <summary>
        /// Starts null, and nothing here rejects entries that share an ID.
        /// </summary>
        public List<AchievementInfo> achievementList;
    }
}
