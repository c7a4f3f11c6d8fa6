// Stand-in for XNA's Video and VideoPlayer, which throw NotImplementedException on MonoGame
// DesktopGL. A Video is read by the content manager from an .xnb holding its duration and frame
// size (no pictures); the player "plays" it for that long, at the fixed-step game's real-time
// rate, shows a blank frame of the video's size and then reports Stopped.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Stubs.Media
{
    public class Video
    {
        public TimeSpan Duration;
        public int Width;
        public int Height;
        internal Texture2D Frame;
    }

    /// <summary>Reads a Video: duration in milliseconds, width and height, as three Int32s.</summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            video.Width = input.ReadInt32();
            video.Height = input.ReadInt32();
            GraphicsDevice device = ((IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
            video.Frame = new Texture2D(device, video.Width, video.Height);
            return video;
        }
    }

    public class VideoPlayer
    {
        readonly Stopwatch clock = new Stopwatch();

        public Video Video { get; private set; }
        public bool IsLooped { get; set; }

        public TimeSpan PlayPosition
        {
            get
            {
                if (Video == null)
                    return TimeSpan.Zero;
                return clock.Elapsed < Video.Duration ? clock.Elapsed : Video.Duration;
            }
        }

        public MediaState State
        {
            get
            {
                if (Video == null || !clock.IsRunning)
                    return MediaState.Stopped;
                return clock.Elapsed < Video.Duration ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            Video = video;
            clock.Restart();
        }

        public Texture2D GetTexture()
        {
            return Video.Frame;
        }
    }
}
