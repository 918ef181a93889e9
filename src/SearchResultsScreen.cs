using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

/********************************************************
    File:           SearchResultsScreen.cs
    Description:    Links to this screen via the 
                    XBoxLiveLaunch screen. Has the task 
                    of finding a session that has not
                    begun and joining if possible.
    ******************************************************/

namespace Go
{
    /// <summary>
    /// Lists open public PlayerMatch hosts found by XboxLiveLaunch.FindSession and joins the one
    /// the player selects. Until SessionsFound runs, menuItems is empty.
    /// </summary>
    public class SearchResultsScreen : GameScreen
    {
        //***********************************
        //              Objects used in the screen
        //***********************************

        private ContentManager content;

        SpriteFont fontMenu;
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;


        /// <summary>
        /// Index into menuItems. The list is empty until SessionsFound runs, so wrapping up from 0
        /// can briefly leave this at -1; OnSelectEntry checks the bounds before using it.
        /// </summary>
        int selectedEntry = 0;

        // The screen textures
        Texture2D textureTitleLeft;
        Texture2D textureTitleRight;
        Texture2D textureCursor;
        Texture2D textureGoCharacter;
        

        // Checks the type of session that is created. I.e. Is
        // the session about to be played via XBox LIVE or
        // over a LAN connection. XBox LIVE only will be used
        // in the near future.
        NetworkSessionType sessionType;

        // The maximum number of sessions to be returned 
        // before only the lowest amount are displayed
        private const int maximumSessions = 5;

        // Sessions that are currently available to the
        // player. This does not include sessions that have
        // begun play, this checks ONLY for sessions that have
        // yet to begin
        private AvailableNetworkSessionCollection availableSessions = null;

        // The sessions shown in the menu, in the same order
        // as their menu items
        private List<AvailableNetworkSession> listedSessions = new List<AvailableNetworkSession>();

        //A list of menu items to display
        List<string> menuItems = new List<string>();


        /// <summary>
        /// Initialises the screen while creating the session
        /// type. Was only used when finding sessions over a
        /// LAN connection but will be updated to XBox LIVE
        /// exclusively for this project.
        /// </summary>
        public SearchResultsScreen(NetworkSessionType sessionType)
        {
            // sessionType only affects the sign-in rule in Update: losing LIVE sign-in closes the
            // screen only for PlayerMatch.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            this.sessionType = sessionType;
        }

        //Loads the game 
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");


            //Loads the games fonts
            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            //Loads the screens textures
            textureTitleLeft = content.Load<Texture2D>("Textures/Titles/G");
            textureTitleRight = content.Load<Texture2D>("Textures/Titles/O");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");
            textureGoCharacter = content.Load<Texture2D>("Textures/MenuItems/JapaneseGo");


            
        }


        //Unloads the screens content
        public override void UnloadContent()
        {
            content.Unload();
        }

        /************************************************
                           Screen Actions
        ************************************************/
        #region Screen Updates

        //Updates the screen
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            bool gamerFound = false;

            // Make sure gamers are signed into a profile and
            // are connected to XBox Live
            if (SignedInGamer.SignedInGamers.Count > 0)
            {
                foreach (SignedInGamer localGamer in SignedInGamer.SignedInGamers)
                {
                    if (localGamer.IsSignedInToLive)
                    {
                        gamerFound = true;
                        break;
                    }
                }

                // The IsExiting checks stop ExitScreen from being called again on every frame of
                // the transition off.
                if (!gamerFound && sessionType == NetworkSessionType.PlayerMatch && !IsExiting)
                {
                    ExitScreen();
                }
            }
            else if (!IsExiting)
            {
                ExitScreen();
            }

            // Exit if another screen is covering it. This is a quick
            // fix so that this screen does not rear its ugly head at town!
            if (coveredByOtherScreen && !IsExiting)
            {
                ExitScreen();
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        /* *********************************************************
         *                  Player Controlled Actions
         * *********************************************************/
        #region Player Actions

        //Allows the gamer to navigate the menu and select a menu item
        //This code does not include asycnronous design. It would be
        //better in the game and for the player if this code was
        //Asycnronous
        public override void HandleInput(InputState input)
        {
            if (ScreenState == ScreenState.Active)
            {

                if (input.IsMenuUp(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    selectedEntry--;

                    // Wraps to the last entry, which is always "Exit Search" once results have
                    // arrived.
                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Count - 1;
                }

                if (input.IsMenuDown(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    selectedEntry++;

                    if (selectedEntry >= menuItems.Count)
                        selectedEntry = 0;
                }

                // Initiates the click sound and calls appropriate method
                // depending on the players selection
                PlayerIndex playerIndex;
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    ScreenManager.Sound_Click.Play();
                    OnSelectEntry(selectedEntry, playerIndex);
                }
            }
        }


        //Selects a specific entry from the list of options that is
        //provided for the player depending on the method that was 
        //called. 
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // The last entry is always "Exit Search"; with an empty list this is -1, which no
            // valid selection can match.
            if (entryIndex == menuItems.Count - 1)
            {
                // Exiting is ignored until the search result has arrived and the list has been
                // built.
                if (availableSessions != null)
                {
                    ExitScreen();
                }
            }
            else if ((availableSessions != null) && (entryIndex >= 0) && (entryIndex < listedSessions.Count))
            {
                try
                {
                    //Allows the session to be joined and enables the competition
                    //to flourish...but not without the client pressed A to confirm
                    //they want to be an eager participant of the show
                    IAsyncResult result = NetworkSession.BeginJoin(listedSessions[entryIndex], null, null);

                    NetworkBusyScreen screen = new NetworkBusyScreen("Joining a session...", result);

                    screen.OperationCompleted += LoadLobbyScreen;

                    // The busy screen is owned by the pad that pressed select, not by
                    // ControllingPlayer.
                    ScreenManager.AddScreen(screen, playerIndex);
                }
                catch (NetworkException networkException)
                {
                    //Alert the user that an error occurred and the variable networkException
                    //will return what the error was
                    MessageBoxScreen messageBox = new MessageBoxScreen("Failed joining the session.","Netwoking Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                    // Both buttons close this screen through FailedMessageBox.
                    messageBox.Accepted += FailedMessageBox;
                    messageBox.Cancelled += FailedMessageBox;

                    ScreenManager.AddScreen(messageBox, ControllingPlayer);
                    Console.Write(networkException.Message);
                }
                catch (GamerPrivilegeException gamerPrivilegeException)
                {
                    MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to join a session.", "Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                        messageBox.Accepted += FailedMessageBox;
                        messageBox.Cancelled += FailedMessageBox;

                    ScreenManager.AddScreen(messageBox, ControllingPlayer);
                    Console.Write(gamerPrivilegeException.Message);
                }
            }
        }

        #endregion

        //Draws the menu
        public override void Draw(GameTime gameTime)
        {

            // Setup position variables that will help in drawing
            // the other objects on the screen such as the title, 
            // sprites and menu names.
            int xPos = 0;
            int yPos = 0;

            // Makes it easier to use the spritebatch object
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Makes it easier to determine the current viewport 
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;


            // Draws a rectangle with is equal to the screen size. This
            // is meant to restrict the size of the cursors region instead of allowing it 
            // to draw all over the screen at once
            Rectangle fullScreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // Draws the text white
            Color colourWhite = new Color(255, 255, 255, TransitionAlpha);

            // Draws the text black
            Color colourBlack = new Color(0, 0, 0, TransitionAlpha);

            // Initialises the SpriteBatch object and begins drawing the screen
            spriteBatch.Begin();

            //******************
            // The title screen
            //******************
            xPos = 176;
            yPos = 80;
            spriteBatch.Draw(textureTitleLeft, new Vector2(xPos, yPos), colourWhite);
            spriteBatch.Draw(textureTitleRight, new Vector2(xPos + textureTitleLeft.Width, yPos), colourWhite);

            //*********
            // Cursor
            //*********
            xPos = 30;
            yPos += 250;

            // Draw the Cursor
            if (ScreenState == ScreenState.Active)
                spriteBatch.Draw(textureCursor, new Vector2(xPos, yPos + 60 * selectedEntry - 9), colourWhite);

            //********
            // Text
            //********
            xPos += 105;
            for (int i = 0; i < menuItems.Count; i++)
            {
                if (TransitionPosition == 0)
                {
                    if (i == selectedEntry)
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(xPos, yPos + 60 * i), colourWhite);
                    else
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(xPos, yPos + 60 * i), colourBlack);
                }
                else
                {
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(xPos, yPos + 60 * i), colourBlack);
                }
            }

            //*****************
            // Go Image Sprite
            //*****************
            xPos = 760;
            yPos = 120;
            spriteBatch.Draw(textureGoCharacter, new Vector2(xPos, yPos), colourWhite);     

            // Stops the drawing
            spriteBatch.End();
        }

        #region Networking


        /// <summary>
        /// Scans the session to see if any
        /// are currently waiting for new players
        /// </summary>
        internal void SessionsFound(object sender, OperationCompletedEventArgs e)
        {
            // If EndFind throws, availableSessions stays null and this screen, which would list
            // nothing, closes behind the message box.
            try
            {
                //Goes through every session that is available
                availableSessions = NetworkSession.EndFind(e.AsyncResult);
            }
            catch (NetworkException networkException)
            {
                //Alert the user that an error occurred and the variable networkException
                //will return what the error was
                MessageBoxScreen messageBox = new MessageBoxScreen("Could not search for the session.",
                    "Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);

                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ExitScreen();
                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(networkException.Message);
            }
            catch (GamerPrivilegeException gamerPrivilegeException)
            {
                //Alert the user that the user does not have privilege to join,
                //create, find a session. The variable will explain what the
                //error was
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to search\n"
                                                                   + "for a session.",
                                                                   "Privilege Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ExitScreen();
                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(gamerPrivilegeException.Message);
            }



            //If there are any available sessions clear existing
            //menu lists and get the new ones
            menuItems.Clear();
            listedSessions.Clear();

            if (availableSessions != null)
            {
                //Displays a list of 5 matches
                foreach (AvailableNetworkSession session in availableSessions)
                {
                    //if the number of players online is 1 and the game is
                    //public (as not to give away an invite only session)
                    //then display it on the screen
                    if (session.CurrentGamerCount < 2)
                    {
                        if (session.OpenPublicGamerSlots == 1)
                        {
                            menuItems.Add(session.HostGamertag);
                            listedSessions.Add(session);
                        }
                    }

                    //No more than five sessions to display
                    if (menuItems.Count >= maximumSessions)
                        break;
                }

                //Displays the exit session
                menuItems.Add("Exit Search");
            }
        }


        /// <summary>
        /// Opens the new lobby screen for
        /// clients to view / prepare for game
        /// </summary>
        void LoadLobbyScreen(object sender, OperationCompletedEventArgs e)
        {
            NetworkSession networkSession = null;

            try
            {
                //Joins the session via the LIVE network
                networkSession = NetworkSession.EndJoin(e.AsyncResult);
            }
            catch (NetworkException networkException)
            {
                //Alert the user that an error occurred and the variable networkException
                //will return what the error was
                MessageBoxScreen messageBox = new MessageBoxScreen("Could not create session.", "Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(networkException.Message);
            }
            catch (GamerPrivilegeException gamerPrivilegeException)
            {
                //Alert the user that the user does not have privilege to join,
                //create, find a session. The variable will explain what the
                //error was
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to join\n"
                                                                   + "a session.", "Privilege Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(gamerPrivilegeException.Message);
            }


            //No error occurred so the lobby is created with the
            //joined session
            if (networkSession != null)
            {
                // Both session types open the same lobby; any other type opens nothing.
                if (networkSession.SessionType == NetworkSessionType.SystemLink)
                {
                    SystemLinkLobby lobby = new SystemLinkLobby(networkSession);
                    lobby.ScreenManager = ScreenManager;
                    // This screen is not removed here; it is the lobby covering it that makes
                    // Update close it.
                    ScreenManager.AddScreen(lobby, ControllingPlayer);
                }
                else if (networkSession.SessionType == NetworkSessionType.PlayerMatch)
                {
                    SystemLinkLobby lobby = new SystemLinkLobby(networkSession);
                    lobby.ScreenManager = ScreenManager;
                    ScreenManager.AddScreen(lobby, ControllingPlayer);
                }

            }

        }

        /// <summary>
        /// Any failure on this screen closes it, and the player goes back to the launch menu.
        /// </summary>
        void FailedMessageBox(object sender, EventArgs e)
        {
            ExitScreen();
        }
        #endregion

    }
}
