using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// Frame stepper for a sprite sheet with frames laid side by side, all of equal width.
    /// </summary>
    class Animation
    {
        Texture2D texture;
        //The one I made is a horizontal striped sheet
        bool isLooping;
        int frameCount;
        int frameRate;
        int currentFrame;
        int tempFrame;

        // Getters and Setters

        //Returns current animation texture
        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }
        //Returns the boolean for if animation is looping or not.
        public bool IsLooping
        {
            get { return isLooping; }
        }
        //Returns the number of frames.
        public int FrameCount
        {
            get { return frameCount; }
        }
        //Returns the animation's frames per second.
        public int FrameRate
        {
            get { return frameRate; }
        }
        //Returns width of current frame.
        public int FrameWidth
        {
            get
            {
                // Integer division, so any leftover width columns are ignored.
                return Texture.Width / frameCount;
            }
        }
        //returns height of current frame.
        public int FrameHeight
        {
            get
            {
                return Texture.Height;
            }
        }
        //returns the current frame
        public int CurrentFrame
        {
            get { return currentFrame; }
            set { currentFrame = value; }
        }

        //Constructor
        public Animation(Texture2D texture, bool isLooping, int frameCount, int framerate)
        {
            this.texture = texture;
            this.isLooping = isLooping;
            this.frameCount = frameCount;
            currentFrame = 0;
            frameRate = framerate;
            tempFrame = 0;

        }


        //Advances to next frame
        public void NextFrame()
        {
            tempFrame++;
            //changes frames based on the set frame rate.
            if (tempFrame == 60 / frameRate)
            {
                tempFrame = 0;
                currentFrame++;
            }
            //when not looping, it just freezes animation.
            if (currentFrame >= frameCount)
            {
                if (isLooping == true)
                {
                    currentFrame = 0;
                }
                else
                    currentFrame = frameCount - 1;
            }
        }
    }
}
