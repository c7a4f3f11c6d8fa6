using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SplodeFramework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SplodeFramework.Tests
{
    /// <summary>
    /// Runs the game one frame (one Update and one Draw) at a time on the test's thread, in its
    /// real window on the X display, with a storage root of the test's own. Keys are pressed
    /// through MonoGame's keyboard state, the list that Keyboard.GetState reads.
    /// </summary>
    public sealed class GameDriver : IDisposable
    {
        [DllImport("libSDL2-2.0.so.0")]
        static extern void SDL_ShowWindow(IntPtr window);

        public readonly DinoSplode Game;
        public readonly string StorageRoot;
        readonly object platform;
        readonly MethodInfo pumpEvents;

        public GameDriver(bool bought = false)
        {
            Guide.TitleBought = bought;
            StorageRoot = Path.Combine(Path.GetTempPath(), "splode-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("SPLODE_STORAGE_ROOT", StorageRoot);
            Game = new DinoSplode();
            platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            Game.IsFixedTimeStep = false;
            Frame();
            SDL_ShowWindow(Game.Window.Handle);
        }

        public string Container { get { return Path.Combine(StorageRoot, "SplodeFramework"); } }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>One frame, after the window's events are handled as the game's own loop does.</summary>
        void Frame()
        {
            pumpEvents.Invoke(platform, null);
            Game.RunOneFrame();
        }

        /// <summary>Runs frames until the condition holds; fails after maxFrames.</summary>
        public void RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return;
                Frame();
            }
            Assert.True(condition(), "condition not reached in " + maxFrames + " frames; state " + Game.gameState);
        }

        static List<Keys> PressedKeys
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public void Hold(Keys key) { if (!PressedKeys.Contains(key)) PressedKeys.Add(key); }

        public void Release(Keys key) { PressedKeys.Remove(key); }

        /// <summary>Holds the key for one frame, then releases it for one.</summary>
        public void Press(Keys key)
        {
            Hold(key);
            Frames(1);
            Release(key);
            Frames(1);
        }

        /// <summary>Moves down a menu the given number of entries and chooses that one.</summary>
        public void Choose(int downs)
        {
            for (int i = 0; i < downs; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
        }

        /// <summary>A private field of the game, read the way the game reads it.</summary>
        public T Field<T>(string name)
        {
            return (T)typeof(DinoSplode).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Game);
        }

        /// <summary>Reads an XML file with the serializer the game reads it with.</summary>
        public static T ReadXml<T>(string path)
        {
            using (FileStream file = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(file);
        }

        /// <summary>Writes an XML file into a folder of the test's storage container, as the game saves it.</summary>
        public void Store<T>(string folder, string name, T value)
        {
            Directory.CreateDirectory(Path.Combine(Container, folder));
            using (FileStream file = File.Create(Path.Combine(Container, folder, name)))
                new XmlSerializer(typeof(T)).Serialize(file, value);
        }

        /// <summary>Types into the game window: what the Guide's dialogs read.</summary>
        public void Type(string text)
        {
            foreach (char c in text)
                Guide.OnTextInput(Game.Window, new TextInputEventArgs(c, c == '\r' ? Keys.Enter : Keys.None));
        }

        /// <summary>Plays a bundled level the way a level button does, and waits out the walk-in.</summary>
        public void PlayLevel(string name, bool walkIn = true)
        {
            new Button("", Microsoft.Xna.Framework.Vector2.Zero, Game.menuFont, Microsoft.Xna.Framework.Color.White, name, true, Game).Activate();
            RunUntil(() => Game.gameState == GameState.Gameplay && (!walkIn || Game.fakeDino.xSpeed == 0), 900);
        }

        /// <summary>Presses a button of the X pointer (1 left, 3 right) until the game has seen it.</summary>
        public void Click(int x, int y, int button = 1)
        {
            Func<ButtonState> seen = () => button == 1 ? Game.prevMouse.LeftButton : Game.prevMouse.RightButton;
            Mouse.SetPosition(x, y);
            Frames(1);
            Xdotool("mousedown " + button);
            RunUntil(() => seen() == ButtonState.Pressed, 20);
            Xdotool("mouseup " + button);
            RunUntil(() => seen() == ButtonState.Released, 20);
        }

        static void Xdotool(string args)
        {
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>Moves the view so the player stands at the world position.</summary>
        public void StandAt(Microsoft.Xna.Framework.Vector2 world)
        {
            Game.worldRef = new Microsoft.Xna.Framework.Vector2(640, 360) - world;
            Game.thePlayer.PreviousPosition = Game.worldRef;
        }

        /// <summary>From start-up to the main menu: the intro plays out, then Enter on the start screen.</summary>
        public void ToMainMenu()
        {
            RunUntil(() => Game.gameState == GameState.StartScreen);
            Frames(2);
            Press(Keys.Enter);
            RunUntil(() => Game.gameState == GameState.MainMenu);
            Frames(2);
        }

        public void Dispose()
        {
            PressedKeys.Clear();
            Game.Dispose();
            Guide.TitleBought = false;
            if (Directory.Exists(StorageRoot))
                Directory.Delete(StorageRoot, true);
        }
    }
}
