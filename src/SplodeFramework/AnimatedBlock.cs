/*
 * Base class for tiles that play a horizontal strip of frames. The constructor fixes the frame
 * count, the frame rate and a 64-pixel square collision box. Subclasses call NextFrame once per
 * update so that currentFrame loops from 0 to frameCount - 1, and they read CurrentFrame when
 * choosing the source rectangle to draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    public abstract class AnimatedBlock : Block
    {
        protected int frameCount;
        protected int frameRate;
        protected int currentFrame;
        protected bool isTop;
        protected int tempFrame;
        protected Texture2D texture;
        protected Vector2[] collisionBox;

        public int FrameCount
        {
            get { return frameCount; }
        }

        public int FrameRate
        {
            get { return frameRate; }
        }

        public int CurrentFrame
        {
            get { return currentFrame; }
        }

        public bool IsTop
        {
            get { return isTop; }
            set { isTop = value; }
        }

        /// <summary>
        /// Passes false for both base flags, which other blocks name shadow and collide. The box
        /// corners run clockwise from position shifted by game.worldRef.
        /// </summary>
        public AnimatedBlock(DinoSplode game, Vector2 position, int framecount, int framerate, bool isTop)
            : base(game, position, false, false)
        {
            this.isTop = isTop;
            this.frameCount = framecount;
            this.frameRate = framerate;
            this.currentFrame = 0;
            this.tempFrame = 0;
            this.collision = position;
            this.Width = 64;
            this.isAnimated = true;
            this.collisionBox = new Vector2[4];
            collisionBox[0] = position + game.worldRef;
			collisionBox[1] = collisionBox[0] + new Vector2(64, 0);
			collisionBox[2] = collisionBox[0] + new Vector2(64, 64);
			collisionBox[3] = collisionBox[0] + new Vector2(0, 64);
        }

        /// <summary>
        /// tempFrame counts calls, and currentFrame advances every 60 / frameRate calls. With
        /// frameRate 5 that is every 12th call, so 15 frames loop once in 180 calls.
        /// </summary>
        protected virtual void NextFrame()
        {
            tempFrame++;
            if (tempFrame == (60 / frameRate))
            {
                tempFrame = 0;
                currentFrame++;
            }
            if (currentFrame >= frameCount)
            {
                currentFrame = 0;
            }
        }
    }
}
