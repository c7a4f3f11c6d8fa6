// Stand-in for Microsoft.Xna.Framework.GamerServices (XNA 3.1), which MonoGame does not have.
// Sign-in, the Guide's dialogs and the marketplace are services these machines lack: this gives
// the game's own code what it calls, with no art. The title is always the unpaid trial; only a
// test's own call (TitleBought) sets it as bought.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None }

    /// <summary>A game component that hands the game's window to the Guide.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
            game.Window.TextInput += Guide.OnTextInput;
        }
    }

    public class SignedInGamer { }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];
        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
            internal set { gamers[(int)index] = value; }
        }
    }

    public class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    /// <summary>An asynchronous Guide call that the player answers at the game window.</summary>
    class GuideResult : IAsyncResult
    {
        public object AsyncState { get; set; }
        public WaitHandle AsyncWaitHandle { get { return null; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get; set; }
        public object Value;
        public string Typed = "";
        public string DefaultText;
        public int ButtonCount;
    }

    public static class Guide
    {
        /// <summary>For tests only: set by a test's own call to play the bought title.</summary>
        internal static bool TitleBought;
        static GuideResult pending;

        /// <summary>True while a dialog is open; it stays true on the frame its answer completes.</summary>
        public static bool IsVisible { get; private set; }

        public static bool IsTrialMode { get { return !TitleBought; } }

        /// <summary>Ignored: the marketplace stand-in always answers unpaid.</summary>
        public static bool SimulateTrialMode { get; set; }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return BeginShowStorageDeviceSelector(callback, state);
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return new GuideResult { AsyncState = state, IsCompleted = true, Value = new StorageDevice() };
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).Value;
        }

        /// <summary>Signs in one local profile for player one at once.</summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignedInGamers[PlayerIndex.One] = new SignedInGamer();
        }

        /// <summary>Shows nothing and leaves the title unpaid.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            return Open(new GuideResult { AsyncState = state, DefaultText = defaultText });
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)Close(result);
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Open(new GuideResult { AsyncState = state, ButtonCount = new List<string>(buttons).Count });
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)Close(result);
        }

        static IAsyncResult Open(GuideResult result)
        {
            pending = result;
            IsVisible = true;
            return result;
        }

        static object Close(IAsyncResult result)
        {
            IsVisible = false;
            pending = null;
            return ((GuideResult)result).Value;
        }

        /// <summary>
        /// Characters typed into the game window answer the open dialog: the keyboard input takes
        /// them until Enter, a message box takes the number key of a button.
        /// </summary>
        internal static void OnTextInput(object sender, TextInputEventArgs e)
        {
            GuideResult result = pending;
            if (result == null || result.IsCompleted)
                return;
            if (result.ButtonCount > 0)
            {
                int button = e.Character - '1';
                if (button >= 0 && button < result.ButtonCount)
                {
                    result.Value = (int?)button;
                    result.IsCompleted = true;
                }
            }
            else if (e.Key == Keys.Enter)
            {
                result.Value = result.Typed.Length > 0 ? result.Typed : result.DefaultText;
                result.IsCompleted = true;
            }
            else if (e.Key == Keys.Back)
            {
                if (result.Typed.Length > 0)
                    result.Typed = result.Typed.Substring(0, result.Typed.Length - 1);
            }
            else if (!char.IsControl(e.Character))
            {
                result.Typed += e.Character;
            }
        }
    }
}
