using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;


namespace SplodeFramework
{
    public class Achievement : GameObject
    {
        /// <summary>
        /// The achievements' title.
        /// </summary>
        string Title;

        /// <summary>
        /// Achievements' description.
        /// </summary>
        string Description;

        /// <summary>
        /// ID of achievement. Used to determine which achievements are special,
        /// (Ex: Killing enemies awards experience etc.)
        /// </summary>
        int ID;

        /// <summary>
        /// Flag to determine if the achievement has been set or not.
        /// </summary>
        public bool Done;

        /// <summary>
        /// Time that this has been shown for.
        /// </summary>
        TimeSpan timeShown;

        /// <summary>
        /// Thread responsible for displaying achievements.
        /// </summary>
        Thread displayAchievement;

        /// <summary>
        /// Thread start responsible for running the present function and running _displayAchievements_
        /// </summary>
        ThreadStart achThreadStart;

        /// <summary>
        /// RenderTarget responsible for containing the visual information of the achievement.
        /// </summary>
        public RenderTarget2D achTarget;

        /// <summary>
        /// Constructor that inherits from GameObject.
        /// </summary>
        public Achievement(String title, String description, int id, DinoSplode game) : base(game)
        {
            Title = title;
            Description = description;
            ID = id;
            Done = false;

            timeShown = new TimeSpan(0, 0, 0);
            // 384 by 96 surface that holds the achievement's image.
            achTarget = new RenderTarget2D(game.GraphicsDevice, 384, 96, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

            achThreadStart = new ThreadStart(Present);
            // The thread is created but not started here.
            displayAchievement = new Thread(achThreadStart);
        }

        public override void Draw()
        {
            //not used yet
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Achieve function that reports whether the achievement has not been done yet.
        /// </summary>
        public bool Achieve()
        {
            if (!Done)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Present function and responsible for presenting the achievement..
        /// </summary>
        public void Present()
        {
            // Busy loop that adds one tick at a time until ten seconds of ticks have been counted;
            // it measures no real elapsed time.
            while (timeShown < new TimeSpan(0, 0, 10))
            {
                timeShown += new TimeSpan(1);
            }
            // Clears the shared texture so the achievement stops being shown.
            game.achTexture = null;
        }
    }
}
