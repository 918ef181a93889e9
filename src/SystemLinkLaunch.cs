/*
 * A system link menu with three entries: create a session, find sessions, or leave. Up and down
 * move a wrapping selection, and select calls OnSelectEntry. Creating calls
 * NetworkSession.BeginCreate and puts a NetworkBusyScreen on top. When that screen reports
 * completion, SessionCreated calls EndCreate, sets the session's rules and swaps this screen for a
 * SystemLinkLobby. Finding first pushes a SearchResultsScreen, then a busy screen whose completion
 * event goes straight to that results screen. Errors thrown when an operation starts or ends are
 * shown in message boxes whose handlers do nothing.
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
    class SystemLinkLaunch : GameScreen
    {
        /// <summary>
        /// Its own ContentManager, so UnloadContent frees only the fonts and textures loaded here.
        /// </summary>
        ContentManager content;

        SpriteFont fontMenu;
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;

        Texture2D textureTitleLeft;
        Texture2D textureTitleRight;
        Texture2D textureCursor;
        Texture2D textureGoCharacter;

        int selectedEntry = 0;
        /// <summary>
        /// Index order matters: OnSelectEntry maps 0, 1 and 2 to create, find and exit, and Draw
        /// places item i at 60*i pixels below the first.
        /// </summary>
        string[] menuItems = { "Create Game", "Find Game", "Exit System Link Multiplayer" };

        public SystemLinkLaunch()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            fontMenu = content.Load<SpriteFont>(@"Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>(@"Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>(@"Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>(@"Fonts/fontButtons");

            textureTitleLeft = content.Load<Texture2D>(@"Textures/Titles/Local");
            textureTitleRight = content.Load<Texture2D>(@"Textures/Titles/Multiplayer (Local)");
            textureCursor = content.Load<Texture2D>(@"Textures/Backgrounds/backgroundCursor");
            textureGoCharacter = content.Load<Texture2D>(@"Textures/MenuItems/JapaneseGo");
            // Plays song 0 whenever this screen's content loads.
            ScreenManager.PlaySong(0);
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Runs on every Update, covered or not, so controller one's gamer shows as at a menu
            // for as long as this screen is on the stack.
            Go.ControllerOne.Update_Presence(GamerPresenceMode.AtMenu);


            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input)
        {
            if (ScreenState == ScreenState.Active)
            {
                // The cast needs ControllingPlayer to be set. While that pad is reported
                // disconnected on an active input pass, a message box is pushed. The number shown
                // comes from ControllerOne's index plus one, so PlayerIndex.One reads "Controller
                // 1".
                if (input.GamePadWasConnected[(int)ControllingPlayer] != true)  //If the specified Player controller was disconnected, tell them about it
                {
                    String message = "Controller " + (((int)Go.ControllerOne.PlayerIndex) + 1).ToString() + " was disconnected.\n" +
                                       "Please reconnect it and press the A button.";

                    MessageBoxScreen messageBox = new MessageBoxScreen(message, "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                    ScreenManager.AddScreen(messageBox, ControllingPlayer);
                }


                if (input.IsMenuUp(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    selectedEntry--;

                    // Wraps upward: from entry 0 the selection moves to the last entry, 2.
                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;
                }

                if (input.IsMenuDown(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    selectedEntry++;

                    // Wraps downward: going past entry 2 returns to entry 0.
                    if (selectedEntry >= menuItems.Length)
                        selectedEntry = 0;
                }

                PlayerIndex playerIndex;

                // The index of the pad that pressed select is passed on, though the switch in
                // OnSelectEntry uses only the entry.
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    ScreenManager.Sound_Click.Play();

                    OnSelectEntry(selectedEntry, playerIndex);
                }
            }
        }

        /// <summary>
        /// Responds to user menu selections.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Entries outside 0 to 2 match no case and do nothing.
            switch (entryIndex)
            {
                case 0:
                    CreateSession();
                    break;

                case 1:
                    FindSession();
                    break;
                    
                case 2:
                    ScreenManager.RemoveScreen(this);
                    break;

            }
        }


        public override void Draw(GameTime gameTime) //This method draws our game screen to the viewport
        {
            int menuX = 0;
            int menuY = 0;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            Color whiteColor = new Color(255, 255, 255, TransitionAlpha);
            Color blackColor = new Color(0, 0, 0, TransitionAlpha);

            spriteBatch.Begin();

            menuX = 176;
            menuY = 80;


            // The right title is placed right after the left one, at x = 176 plus the left
            // texture's width, so the two textures read as one line.
            spriteBatch.Draw(textureTitleLeft, new Vector2(menuX, menuY), whiteColor);
            spriteBatch.Draw(textureTitleRight, new Vector2(menuX + textureTitleLeft.Width, menuY), whiteColor);
            

            menuX = 30;
            menuY += 250;

            // The cursor is drawn only while the screen is active, 9 pixels above its entry's
            // text. With entry 1 selected it sits at y = 330 + 60 - 9 = 381.
            if (ScreenState == ScreenState.Active) spriteBatch.Draw(textureCursor, new Vector2(menuX, (menuY + (60 * selectedEntry)) - 9), whiteColor);
            menuX += 105;

            for (int i = 0; i < menuItems.Length; i++)
            {
                // The selected entry turns white only when the transition has finished; while
                // fading in or out, every entry is drawn black.
                if (TransitionPosition == 0)
                {
                    if (i == selectedEntry)
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(menuX, menuY + (60 * i)), whiteColor);
                    else
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(menuX, menuY + (60 * i)), blackColor);
                }
                else
                {
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(menuX, menuY + (60 * i)), blackColor);
                }
            }

            menuX = 128;
            menuY += 364;

            menuX = 760;
            menuY = 120;
            spriteBatch.Draw(textureGoCharacter, new Vector2(menuX, menuY), whiteColor);


            spriteBatch.End();
        }

        private void CreateSession()
        {
            // Begin an asynchronous network session create operation.
            try
            {

                // Arguments: system link type, at most 1 local gamer and at most 2 gamers in
                // total, with no callback or state. The busy screen polls the result instead.
                IAsyncResult result = NetworkSession.BeginCreate(NetworkSessionType.SystemLink, 1, 2, null, null);

                // Display the "please wait" message.
                NetworkBusyScreen screen = new NetworkBusyScreen("Creating session", result);
                // SessionCreated runs from the busy screen's Update once the operation has
                // completed.
                screen.OperationCompleted += SessionCreated;
                ScreenManager.AddScreen(screen, ControllingPlayer);
            }
            catch (NetworkException e)
            {
                // Only errors thrown while starting the create are handled here; errors from
                // finishing it are handled in SessionCreated.
                MessageBoxScreen messageBox = new MessageBoxScreen("Could not create session.",
                    "Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);

                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(e.Message);
            }
            catch (GamerPrivilegeException e)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to create\n" +
                                                                   "a session.", "Privilege Error", MessageBoxScreen.MessageBoxType.OkayOnly);

                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(e.Message);
            }
        }


        #region SYSTEM LINK FIND SESSION
        /// <summary>
        /// Starts an asynchronous search for existing network sessions.
        /// </summary>
        void FindSession()
        {
            // The results screen goes on the stack before the busy screen, so it sits beneath the
            // popup and is there to receive the results.
            SearchResultsScreen searchResultScreen = new SearchResultsScreen(NetworkSessionType.SystemLink);
            searchResultScreen.ScreenManager = this.ScreenManager;

            // .Value requires ControllingPlayer to be set.
            ScreenManager.AddScreen(searchResultScreen, ControllingPlayer.Value);
            
            // Begin an asynchronous network session find operation.
            try
            {
                // Searches system link sessions that allow 1 local gamer, with no search
                // properties, callback or state.
                IAsyncResult result = NetworkSession.BeginFind(NetworkSessionType.SystemLink, 1, null, null, null);

                // Display the "please wait" message.

                NetworkBusyScreen screen = new NetworkBusyScreen("Searching for a session", result);
                // When the search completes, the busy screen hands its result directly to the
                // results screen.
                screen.OperationCompleted += searchResultScreen.SessionsFound;
                ScreenManager.AddScreen(screen, ControllingPlayer.Value);
            }
            catch (NetworkException e)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("Could not search for the session.",
                    "Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);

                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                // The results screen was already pushed, so it is removed when the search cannot
                // start, leaving only the error box on this menu.
                ScreenManager.RemoveScreen(searchResultScreen);
                ScreenManager.AddScreen(messageBox, ControllingPlayer.Value);
                Console.Write(e.Message);
            }
            catch (GamerPrivilegeException e)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to search\n" +
                                                                   "for a session.", "Privilege Error", 
                                                                   MessageBoxScreen.MessageBoxType.OkayOnly);

                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.RemoveScreen(searchResultScreen);
                ScreenManager.AddScreen(messageBox, ControllingPlayer.Value);
                Console.Write(e.Message);
            }

        }




        /// <summary>
        /// Event handler for when our network session has been created.
        /// </summary>
        void SessionCreated(object sender, OperationCompletedEventArgs e)
        {

            NetworkSession networkSession = null;
            // The local starts from Go.NetworkSession and is replaced only if EndCreate returns
            // without throwing.
            networkSession = Go.NetworkSession;
            try
            {
                // EndCreate ends the operation that BeginCreate started, using the same result the
                // busy screen reported.
                networkSession = NetworkSession.EndCreate(e.AsyncResult);
            }
            catch (NetworkException error)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("Could not create session.",
                    "Networking Error", MessageBoxScreen.MessageBoxType.OkayOnly);

                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(error.Message);
            }
            catch (GamerPrivilegeException error)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("You do not have permission to create\n" +
                                                                   "a session.", "Privilege Error", MessageBoxScreen.MessageBoxType.OkayOnly);

                messageBox.Accepted += FailedMessageBox;
                messageBox.Cancelled += FailedMessageBox;

                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                Console.Write(error.Message);

            }


            if (networkSession != null)
            {
                // Lets the host role move to another gamer, and stops new gamers joining once a
                // game is under way.
                networkSession.AllowHostMigration = true;
                networkSession.AllowJoinInProgress = false;  

                LoadLobbyScreen(networkSession);
            }
        }

        /// <summary>
        /// Once we have created or joined a network session, we display a lobby screen,
        /// which shows the list of players, displays session properties such as
        /// the game type, and where the host can check players ready and start the game.
        /// </summary>
        void LoadLobbyScreen(NetworkSession networkSession)
        {

            if (networkSession != null)
            {
                // The lobby gets this screen's manager before it is added to the stack.
                SystemLinkLobby screenLobby = new SystemLinkLobby(networkSession);
                screenLobby.ScreenManager = this.ScreenManager;


                ScreenManager.AddScreen(screenLobby, ControllingPlayer);

                // The lobby is added first and this menu removed afterwards, so backing out of the
                // lobby does not lead back to this screen.
                ScreenManager.RemoveScreen(this);
            }

        }

        #endregion

        /// <summary>
        /// Subscribed to both Accepted and Cancelled on every error box, so dismissing one either
        /// way just returns to this menu.
        /// </summary>
        private void FailedMessageBox(object sender, EventArgs e)
        {
            // don't need to do anything
        }
    }
}
