/*
 * Sets up a 1280x720 game, keeps the two local players and the current network session in static
 * properties, and reacts to accepted invites. The constructor builds the graphics device manager,
 * the screen manager and the gamer services component, creates both players, stacks the opening
 * screens and subscribes to the invite event. An invite for a session that is already open adds
 * the gamer to it. Any other invite disposes the held session, joins the invited one, trims the
 * screen stack and opens a lobby. If any of that throws, a message box is shown.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace Go
{
    public class Go : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Static so every screen reads the same player objects; SystemLinkLaunch, for example,
        /// sets presence and names the controller through ControllerOne.
        /// </summary>
        public static Player ControllerOne
        {
            get { return playerOne; }
            set { playerOne = value; }
        }
        public static Player ControllerTwo
        {
            get { return playerTwo; }
            set { playerTwo = value; }
        }

        /// <summary>
        /// Holds the single session that the invite handler adds gamers to, disposes or replaces;
        /// it is null while no session is held.
        /// </summary>
        public static NetworkSession NetworkSession
        {
            get { return networkSession; }
            set { networkSession = value; }
        }

        private static Player playerOne;
        private static Player playerTwo;

        public static bool profileCheck = false;

        private GraphicsDeviceManager graphics;
        private ScreenManager screenManager;
        private EventHandler<InviteAcceptedEventArgs> gamerInviteHandler;

        private static NetworkSession networkSession = null;

        public Go()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            // Other screens hard-code 1280 and 720 when they centre things, so changing this size
            // means changing those numbers too.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Gamer.SignedInGamers and the networking calls used elsewhere depend on gamer
            // services, which this component keeps running.
            Components.Add(new GamerServicesComponent(this));

            // The parameterless Player leaves Name null and PlayerIndex at its default,
            // PlayerIndex.One.
            ControllerOne = new Player();
            ControllerTwo = new Player();

            // The screen added last is on top, so the stack reads bottom to top: menu background,
            // press-start screen, then the logo.
            screenManager.AddScreen(new BackgroundScreenMenu(), null);
            screenManager.AddScreen(new PressStartScreen(), null);
            // The splash goes on top, so the title screen shows once it has closed.
            screenManager.AddScreen(new LogoScreen(), null);

            // The delegate is kept in a field and attached to the static InviteAccepted event, so
            // invites are handled for as long as the game runs.
            gamerInviteHandler = new EventHandler<InviteAcceptedEventArgs>(networkSession_InviteAccepted);
            NetworkSession.InviteAccepted += gamerInviteHandler;

        }

        protected override void Draw(GameTime gameTime)
        {
            // The clear has to come before base.Draw, which draws the components including the
            // screen manager; clearing afterwards would wipe every screen.
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }

        void networkSession_InviteAccepted(object sender, InviteAcceptedEventArgs e)
        {
            // For the current session the gamer is only added when a session is actually held;
            // with none, the invite is ignored.
            if (e.IsCurrentSession)
            {
                if (networkSession != null)
                {
                    networkSession.AddLocalGamer(e.Gamer);
                }
            }
            else
            {
                // check if we're in a session, if so, quit out

                if (networkSession != null)
                {
                    networkSession.Dispose();
                    networkSession = null;
                }

                try
                {
                    // The argument is the maximum number of local gamers, so only one local gamer
                    // joins. If this throws, networkSession stays null, because the old session
                    // was already disposed.
                    networkSession = NetworkSession.JoinInvited(1);

                    // Walks from the top of the stack down to index 3, removing every screen not
                    // named "Main Menu" and keeping indices 0 to 2; with six screens it visits 5,
                    // 4 and 3. Going downward means a removal never shifts an index still to be
                    // visited.
                    for (int i = (screenManager.GetScreens().Length - 1); i > 2; i--)
                    {
                        if(screenManager.GetScreens()[i].ScreenName != "Main Menu")
                            screenManager.RemoveScreen(screenManager.GetScreens()[i]);
                    }

                    // The lobby gets the joined session and is pushed for the inviting gamer's
                    // controller.
                    SystemLinkLobby screenLobby = new SystemLinkLobby(networkSession);
                    screenLobby.ScreenManager = this.screenManager;
                    screenManager.AddScreen(screenLobby, e.Gamer.PlayerIndex);
                }
                catch
                {
                    // A failure while joining, clearing screens or opening the lobby shows an error box
                    // instead of leaving the player on a half-cleared stack.
                    screenManager.AddScreen(new MessageBoxScreen("Could not join game.",
                                                                 "Networking Error",
                                                                 MessageBoxScreen.MessageBoxType.OkayOnly), null);
                   
                }
            }
       }

        private static class Program
        {
            private static void Main(string[] args)
            {
                // The using block disposes the game once Run returns.
                using (Go program = new Go())
                {
                    program.Run();
                }
            }
        }
    }
    /// <summary>
    /// A custom event args class for updated player indexes.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;

        /// <summary>
        /// Gets the player index.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        /// <summary>
        /// Initializes a new instance of the PlayerIndexEventArgs class.
        /// </summary>
        /// <param name="playerIndex">The player index whose value was updated.</param>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }
    }
}
