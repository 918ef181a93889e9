using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

/********************************************************
    File:           XboxLiveLaunch.cs
    Description:    The screen when first initialised 
                    this screen is dependant on the
                    GameMenu screen. Allows the user
                    to either start a new session or
                    initiate a search for the XBox 360
                    based game.
    ******************************************************/

namespace Go
{
    /// <summary>
    /// Top menu of the online mode: its four fixed entries map by index to public host, private
    /// host, search and exit, so reordering menuItems means changing OnSelectEntry to match.
    /// </summary>
    class XboxLiveLaunch : GameScreen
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
        /// Index into menuItems, kept within 0 to menuItems.Length - 1 by the wrap-around in
        /// HandleInput, and also used by Draw to place the cursor.
        /// </summary>
        int selectedEntry = 0;

        // The screen textures
        Texture2D textureTitleLeft;
        Texture2D textureTitleRight;
        Texture2D textureCursor;
        Texture2D textureGoCharacter;

        // The menu items for this menu screen.
        string[] menuItems = { "Create public game", "Create private game", "Find Game", "Exit Xbox LIVE Multiplayer" };

        //The menu screen is private
        bool isPrivate = false;

        /******************************************
                Initialises the screen
         ******************************************/
        public XboxLiveLaunch()
        {
            // Half a second each way; Draw fades all text and sprites through TransitionAlpha
            // during these transitions.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        //Loads the game 
        public override void LoadContent()
        {
            // Only created once, so calling LoadContent again reuses the same manager, and
            // UnloadContent frees everything it loaded in one call.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");


            //Loads the games fonts
            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            //Loads the screens textures
            textureTitleLeft = content.Load<Texture2D>("Textures/Titles/XBoxLive");
            textureTitleRight = content.Load<Texture2D>("Textures/Titles/Multiplayer (XBox)");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");
            textureGoCharacter = content.Load<Texture2D>("Textures/MenuItems/JapaneseGo");

            //Plays the menu music
            ScreenManager.PlaySong(0);
        }


        //Unloads the screens content
        public override void UnloadContent()
        {
            // Frees every font and texture loaded above, so none of them may be drawn after this
            // screen is unloaded.
            content.Unload();
        }

        /************************************************
                           Screen Actions
        ************************************************/


        //Allows the gamer to navigate the menu and select a menu item
        //This code does not include asycnronous design. It would be
        //better in the game and for the player if this code was
        //Asycnronous
        public override void HandleInput(InputState input)
        {
            if (ScreenState == ScreenState.Active)
            {
                // The check repeats every frame while the screen is active and the pad stays
                // disconnected, so a new message box can be pushed each frame; the message box
                // becoming active is what stops it, since this branch only runs while this screen
                // is Active.
                if (!input.GamePadWasConnected[(int)ControllingPlayer.Value])
                {
                    // PlayerIndex starts at zero, so One shows as "Controller 1".
                    int playerNumber = (int)Go.ControllerOne.PlayerIndex + 1;

                    MessageBoxScreen messageBox = new MessageBoxScreen(
                        "Controller " + playerNumber + " was disconnected.\n" + "Please reconnect it and press the A button.",
                        "Controller Disonnect",
                        MessageBoxScreen.MessageBoxType.OkayOnly);

                    ScreenManager.AddScreen(messageBox, ControllingPlayer);

                }

                if (input.IsMenuUp(ControllingPlayer))
                {

                    ScreenManager.Sound_Move.Play();
                    selectedEntry--;

                    // Moving up from the first entry wraps to the last one, for example from 0 to
                    // 3 with four items.
                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;
                }

                if (input.IsMenuDown(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    selectedEntry++;

                    // Moving down from the last entry wraps back to the first.
                    if (selectedEntry >= menuItems.Length)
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

        //Updates the screen
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Runs every frame, even while covered, so the presence shown to others stays set to
            // multiplayer for as long as this screen exists.
            Go.ControllerOne.Update_Presence(GamerPresenceMode.Multiplayer);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        //Selects a specific entry from the list of options that is
        //provided for the player depending on the method that was 
        //called. 
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            //Creates a public game mode
            if (entryIndex == 0)
            {
                // The flag has to be set before CreateSession, because SessionCreated reads it
                // later, when the asynchronous create completes.
                this.isPrivate = false;
                CreateSession();
            }

            //Creates a private game mode
            if (entryIndex == 1)
            {
                
                this.isPrivate = true;
                CreateSession();

            }

            //Finds a current game already beginning play
            //to join via invite only
            if (entryIndex == 2)
            {
                // Search results and the busy screen are pushed as separate screens; this screen
                // stays underneath them.
                FindSession();
            }

            //Exits the screen
            if (entryIndex == 3)
            {
                // Leaves the multiplayer menu at once, with no transition off, by removing the
                // screen directly instead of calling ExitScreen.
                ScreenManager.RemoveScreen(this);
            }


           
            
        }
    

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
            // Menu rows start 250 pixels below the title, at y 330, and each row is 60 pixels
            // apart; the cursor sits 9 pixels higher than its row, so entry 2 puts the cursor at y
            // 441.
            yPos += 250;

            // Draw the Cursor
            if (ScreenState == ScreenState.Active)
                spriteBatch.Draw(textureCursor, new Vector2(xPos, yPos + 60 * selectedEntry - 9), colourWhite);

            //********
            // Text
            //********
            xPos += 105;
            for (int i = 0; i < menuItems.Length; i++)
            {
                // The selected entry is only highlighted once the transition has fully finished;
                // while fading, every entry is drawn in black.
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
        /// Creates a new session on the XBox Live
        /// network. Admittance is dependant on 
        /// whether the session is private or not.
        /// </summary>
        void CreateSession()
        {
            // BeginCreate can throw straight away, for example with no permission; failures from
            // the create itself only surface later, in SessionCreated's call to EndCreate.
            try
            {
                //Creates a new session for one local gamer
                //and at most two gamers in total
                IAsyncResult result = NetworkSession.BeginCreate(NetworkSessionType.PlayerMatch, 1, 2, null, null);

                //The network session in relation to NetworkBusyScreen
                NetworkBusyScreen networkBusyScreen = new NetworkBusyScreen("Creating session", result);
                // Runs once the busy screen sees the asynchronous result complete, and it must
                // call EndCreate on that same result.
                networkBusyScreen.OperationCompleted += SessionCreated;

                //Screen Execution
                ScreenManager.AddScreen(networkBusyScreen, ControllingPlayer);
            }
            catch (NetworkException networkException)
            {
                //Alert the user that an error occurred and the variable networkException
                //will return what the error was
                MessageBoxScreen messageBox = new MessageBoxScreen("Could not create session.","Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                // Both buttons go to FailedMessageBox, which here does nothing, so this screen
                // stays open and the player can try again.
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
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to create\na session.", "Privilege Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(gamerPrivilegeException.Message);
            }
            
        }

        //Finds all sessions that are created and waiting for a player
        void FindSession()
        {
            // The results screen is added before the search starts, so it sits under the busy
            // screen and receives SessionsFound when the search finishes.
            SearchResultsScreen searchResults = new SearchResultsScreen(NetworkSessionType.PlayerMatch);
            // Set by hand before AddScreen, which may need it while the screen loads.
            searchResults.ScreenManager = ScreenManager;
            ScreenManager.AddScreen(searchResults, ControllingPlayer);
            try
            {
                //Hides any match in progress will also looking for a session
                IAsyncResult result = NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, 1, null, null, null);
                NetworkBusyScreen screen = new NetworkBusyScreen("Searching for a session", result);

                // The callback goes to the results screen, not this one, because that screen
                // builds the list of hosts from the results.
                screen.OperationCompleted += searchResults.SessionsFound;

                ScreenManager.AddScreen(screen, ControllingPlayer);
            }
            catch (NetworkException networkException)
            {
                //Alert the user that an error occurred and the variable networkException
                //will return what the error was
                MessageBoxScreen messageBox = new MessageBoxScreen("Could not search for the session.", "Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                // The results screen added above would get no results; it closes.
                ScreenManager.RemoveScreen(searchResults);
                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(networkException.Message);
            }
            catch (GamerPrivilegeException gamerPrivilegeException)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to search\nfor a session.", "Privilege Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.RemoveScreen(searchResults);
                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(gamerPrivilegeException.Message);
            }
            
        }

        //A new session is created and is officially part of the network
        void SessionCreated(object sender, OperationCompletedEventArgs e)
        {
            NetworkSession networkSession = null;
            // The value read here is replaced by EndCreate, so if EndCreate throws, this value is
            // what the null check further down sees.
            networkSession = Go.NetworkSession;

            try
            {
                // EndCreate must receive the same IAsyncResult that BeginCreate returned.
                networkSession = NetworkSession.EndCreate(e.AsyncResult);

                //Specifies that the session is private using the set flag
                //via the class instance
                if (this.isPrivate == true)
                {
                    // One private slot out of the two gamers in total, with the host taking the
                    // other, leaves no public slot, so the search results hide this session, since
                    // they require exactly one open public slot.
                    networkSession.PrivateGamerSlots = 1;
                }
                //Otherwise it is public with no private slots
                else
                {
                    networkSession.PrivateGamerSlots = 0;
                }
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
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to create\na session.", "Privilege Error", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(gamerPrivilegeException.Message);
            }

            //No error occurred so the lobby is created
            if (networkSession != null)
            {
                // These settings are applied before the lobby is opened, so the lobby starts with
                // join-in-progress turned off.
                networkSession.AllowHostMigration = true;
                networkSession.AllowJoinInProgress = false;

                // Reached only when no exception was caught here, assuming networkSession was null
                // before EndCreate was called.
                LoadLobbyScreen(networkSession);
            }
        }

        /// <summary>
        /// Opens the new lobby screen for
        /// clients to view / prepare for game
        /// </summary>
        void LoadLobbyScreen(NetworkSession networkSession)
        {
            if (networkSession != null)
            {
                // The lobby takes the session; this screen is removed right after, so it must not
                // touch the session again.
                SystemLinkLobby lobby = new SystemLinkLobby(networkSession);

                lobby.ScreenManager = ScreenManager;
                ScreenManager.AddScreen(lobby, ControllingPlayer);

                ScreenManager.RemoveScreen(this);
            }
        }
        /// <summary>
        /// Does nothing on purpose: after a failure this menu stays active so the player can choose
        /// again.
        /// </summary>
        void FailedMessageBox(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
