using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Go.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection { }

    /// <summary>
    /// One real Go game for the whole test run (MonoGame allows one Game per process), driven a
    /// frame at a time. Needs a display (Xvfb) and ALSOFT_DRIVERS=null.
    /// </summary>
    public static class Harness
    {
        static global::Go.Go game;

        /// <summary>The screen names the game's own constructor put on the stack.</summary>
        public static string[] InitialScreens { get; private set; }

        public static ScreenManager Manager { get; private set; }
        public static GameScreen[] Screens { get { return Manager.GetScreens(); } }
        public static GameScreen Top { get { return Screens.Last(); } }
        public static global::Go.Go Game { get { return game; } }

        /// <summary>
        /// Boots the game once, then puts the stack back to the title screen with fresh profiles.
        /// </summary>
        public static void Start()
        {
            if (game == null)
            {
                game = new global::Go.Go();
                Manager = game.Components.OfType<ScreenManager>().First();
                InitialScreens = Manager.GetScreens().Select(s => s.GetType().Name).ToArray();
                game.RunOneFrame();
            }
            foreach (GameScreen screen in Manager.GetScreens())
                Manager.RemoveScreen(screen);
            global::Go.Go.ControllerOne = new Player();
            global::Go.Go.ControllerTwo = new Player();
            global::Go.Go.NetworkSession = null;
            global::Go.Go.profileCheck = false;
            if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                Gamer.SignedInGamers[PlayerIndex.One].SignOut();
            Guide.IsTrialMode = true;
            // As at the game's start, only the title screen added below listens for sign-ins.
            foreach (string name in new[] { "SignedIn", "SignedOut" })
                typeof(SignedInGamer).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Manager.AddScreen(new BackgroundScreenMenu(), null);
            Manager.AddScreen(new PressStartScreen(), null);
            Settle();
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
                game.RunOneFrame();
        }

        /// <summary>Runs frames until the top screen has finished its transition.</summary>
        public static void Settle()
        {
            for (int i = 0; i < 300 && Top.ScreenState != ScreenState.Active; i++)
                Frame();
        }

        /// <summary>
        /// An input frame in which these keys have just gone down, on the keyboard every player
        /// shares; controller one is connected, as the stand-in controller makes it.
        /// </summary>
        public static InputState Input(params Keys[] keys)
        {
            InputState input = new InputState();
            for (int i = 0; i < InputState.MAX_INPUTS; i++)
                input.CurrentKeyboardStates[i] = new KeyboardState(keys);
            input.GamePadWasConnected[0] = true;
            return input;
        }

        /// <summary>Hands the key presses to the top screen's own HandleInput, then settles.</summary>
        public static void Press(params Keys[] keys)
        {
            Top.HandleInput(Input(keys));
            Frame();
            Settle();
        }

        public static string[] Names()
        {
            return Screens.Select(s => s.GetType().Name).ToArray();
        }
    }
}
