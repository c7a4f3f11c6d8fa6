/*
 * Animates blocks that play once forward and back when the point (640, 360) comes within 50 pixels
 * of them after the world offset. Update triggers playback and records which side that point was
 * on. It then steps frames forward to frame 14 and back to 0. The block cannot trigger again until
 * the point moves more than 50 pixels away.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public abstract class DynamicBlock : AnimatedBlock
    {
        /// <summary>
        /// Set when playback starts and cleared only once the point is more than 50 pixels away, so
        /// the block cannot restart while the point stays near it.
        /// </summary>
        bool triggered;
        protected bool flipped;
        bool reversing;

        public DynamicBlock(DinoSplode game, Vector2 position,int framecount, int framerate) :
            base(game, position, framecount, framerate, false)
        {
            flipped = false;
            triggered = false;
            reversing = false;
            isAnimated = true;
        }
        public override void Update()
        {
            if (!triggered)
            {
                // A new play starts only from rest at frame 0.
                if (currentFrame == 0)
                {
                    Vector2 inPos = Collision + game.worldRef - new Vector2(640f, 360f);
                    if (inPos.Length() < 50)
                    {
                        // Records which side of x = 640 the block was on, which Draw uses to
                        // choose mirroring.
                        if (Collision.X + game.worldRef.X > 640f)
                        {
                            triggered = true;
                            flipped = true;
                            // Moving off frame 0 lets the playback branch below run on this same
                            // update.
                            currentFrame++;
                        }
                        else
                        {
                            triggered = true;
                            flipped = false;
                            currentFrame++;
                        }

                    }
                }
            }
            else
            {
                Vector2 outPos = Collision + game.worldRef - new Vector2(640f, 360f);
                if (outPos.Length() > 50)
                    triggered = false;
            }
            
            if (CurrentFrame != 0)
            {

                if (!reversing)
                    NextFrame();
                if (reversing)
                    PrevFrame();

            }

            // At frame 14 playback turns around, and at frame 0 it stops and is ready to run
            // forward again.
            if (CurrentFrame == 14)
                reversing = true;
            if (CurrentFrame == 0)
                reversing = false;

        }

        protected override void NextFrame()
        {
            tempFrame++;
            // Integer division sets how many updates each frame lasts, e.g. a rate of 25 gives 60
            // / 25 = 2.
            if (tempFrame == (60 / frameRate))
            {
                tempFrame = 0;
                currentFrame++;
            }

            // Holds the frame at 14 when it reaches frameCount, so 14 acts as the last frame.
            if (currentFrame >= frameCount)
                currentFrame = 14;
        }

        protected void PrevFrame()
        {
            tempFrame++;
            if (tempFrame == (60 / frameRate))
            {
                tempFrame = 0;
                currentFrame--;
            }
            // Keeps the frame from going below 0, where Update stops stepping.
            if (currentFrame <= 0)
                currentFrame = 0;
        }

    }

    /// <summary>
    /// Uses 15 frames (0 to 14) at rate 25, so each frame lasts 2 updates.
    /// </summary>
    public class GrassBlock : DynamicBlock
    {
        public GrassBlock(DinoSplode game, Vector2 position)
            : base(game, position, 15, 25)
        {
            isAnimated = true;
        }

        public override void Draw()
        {
            // Each frame is a 64-pixel cell in a horizontal strip. The whole strip is mirrored
            // when flipped is false and drawn unmirrored when it is true.
            if (flipped)
                game.SpriteBatch.Draw(game.grass64, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, new Rectangle(CurrentFrame * 64, 0, 64, 64), Color.White);
            else
                game.SpriteBatch.Draw(game.grass64, new Vector2(collision.X, collision.Y) - new Vector2(bufferPixels) + game.worldRef, new Rectangle(CurrentFrame * 64, 0, 64, 64), Color.White, 0, Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 0);
        }
    }
   
}
