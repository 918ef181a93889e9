/*
 * Runs the pre-game lobby for a two-player networked Go match. It lets the host edit the match
 * options, shows who is in the session and who is ready, and starts the game once everyone is
 * ready. Each HandleInput call on the host writes the full option set into one packet and sends
 * it. The client's Update reads those packets in ProcessPackets and overwrites its own copies, so
 * both screens show the host's values. When the host calls StartGame, the GameStarted handler
 * passes the options and the live session to a SystemLinkGame screen and removes this one. Leaving
 * by Back, by the exit entry, on a network error or when the session ends disposes the session and
 * sets the field to null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Media;

namespace Go
{
    /// <summary>
    /// Screen that owns the NetworkSession until the game starts; it implements IDisposable so the
    /// packet reader, the packet writer and the session can be released together through Dispose.
    /// </summary>
    class SystemLinkLobby : GameScreen, IDisposable
    {
        #region fields

        /// <summary>
        /// The live session shared by every member; it is set to null once disposed, which is why
        /// Update, Draw_Player_Info, ProcessPackets and the event handlers test it before use.
        /// </summary>
        NetworkSession networkSession;
        /// <summary>
        /// One writer reused for every option packet the host sends from HandleInput;
        /// ProcessPackets must read the values in the order they are written here.
        /// </summary>
        PacketWriter packetWriter = new PacketWriter();
        /// <summary>
        /// One reader reused for each packet received in ProcessPackets; Dispose closes it along
        /// with the writer.
        /// </summary>
        PacketReader packetReader = new PacketReader();
        /// <summary>
        /// The delegates are kept in fields so that LoadContent adds, and UnloadContent removes,
        /// the very same handler instances on the session's events.
        /// </summary>
        EventHandler<NetworkSessionEndedEventArgs> sessionEndedHandler;
        EventHandler<GameStartedEventArgs> gameStartedHandler;
        EventHandler<GamerJoinedEventArgs> gamerJoinedHandler;

        // ContentManager
        ContentManager content;
        // SpriteFonts we use to draw the UI text.
        SpriteFont fontMenu;
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;
        // Textures for the titles, the cursor, the boards and the stones.
        Texture2D textureTitleLeft;
        Texture2D textureTitleRight;
        Texture2D textureCursor;
        Texture2D texture7, texture9, texture13, texture19;
        Texture2D textureBlackStone, textureWhiteStone;
        Texture2D textureReady;

        // Tracks the index of the currently highlighted menu entry.
        int selectedEntry = 0;
        // These are all the strings that we use on the screen. 
        string[] menuItems = { "Black Stone:", "Board Size:", "Handicap:", "Scoring:", "Compensation Points:", "Komi:", "Exit Local Multiplayer" };
        /// <summary>
        /// Entries 0 and 1 are overwritten on every Update with the host's and the client's
        /// gamertag, while entry 2 stays as the random choice; currentBlackStone indexes this
        /// array, so the shown value is a player name or the random label.
        /// </summary>
        string[] blackStone = { "1", "", "Random" };
        /// <summary>
        /// currentBoardSizes indexes this array from 0 to 3; the same index picks the board texture
        /// in Draw_Board and the handicap maximum at the end of HandleInput.
        /// </summary>
        string[] boardSizes = { " 7 x 7", " 9 x 9", "13 x 13", "19 x 19" };
        /// <summary>
        /// Index 0 is Territory and 1 is Area; compensation can only be switched on while index 1
        /// is selected.
        /// </summary>
        string[] scoringTypes = { "Territory", "Area" };
        string[] compensationPoints = { "No", "Yes" };
        /// <summary>
        /// Eleven entries, which is why HandleInput wraps currentKomiPoints between 0 and 10 in
        /// both directions.
        /// </summary>
        string[] komiPoints = { "0.0", "0.5", "1.5", "2.5", "3.5", "4.5", "5.5", "6.5", "7.5", "8.5", "9.5" };
        // Current Game Options
        int currentBlackStone = 0;
        /// <summary>
        /// Starts at 3, the 19 x 19 entry, which matches the starting maximum of 9 below, the value
        /// HandleInput assigns for that board size.
        /// </summary>
        int currentBoardSizes = 3;
        /// <summary>
        /// Number of handicap stones; input steps keep it at 0 or between 2 and
        /// currentMaximumHandicaps, and a value of 1 is always skipped.
        /// </summary>
        int currentHandicaps = 0;        
        /// <summary>
        /// Recomputed from the board size on every host HandleInput call and sent to the client,
        /// which uses it to check the received handicap count.
        /// </summary>
        int currentMaximumHandicaps = 9;        
        int currentScoringType = 0;
        /// <summary>
        /// 0 means No and 1 means Yes; every step that lands on Territory scoring sets it back to
        /// 0.
        /// </summary>
        int currentCompensationPoints = 0;
        int currentKomiPoints = 0;
        #endregion

        #region constructor
        /// <summary>
        /// Throws ArgumentNullException for a null session before keeping it; the two transition
        /// times set how long this screen takes to fade on and off.
        /// </summary>
        public SystemLinkLobby(NetworkSession networkSession)
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            if (networkSession == null) throw new ArgumentNullException("networkSession");
            this.networkSession = networkSession;

            // create event handlers.
            gamerJoinedHandler = networkSession_GamerJoined;
            // Only the delegates are created here; they are attached to the session in
            // LoadContent, not in the constructor.
            gameStartedHandler = networkSession_GameStarted;
            sessionEndedHandler = networkSession_SessionEnded;
        }
        #endregion

        // Load graphics content for the game.
        public override void LoadContent()
        {
            // Create a new content manager to load content
            if (content == null) content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Four fonts: fontMenu for labels and values, fontInfo for names and prompts,
            // fontButtons for the button glyphs, and fontDesc, which is loaded with the others.
            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            // Initialise the Textures            
            textureTitleLeft = content.Load<Texture2D>("Textures/Titles/Local");
            // The two title halves are drawn side by side in Draw, so the right one's position
            // depends on the left one's width.
            textureTitleRight = content.Load<Texture2D>("Textures/Titles/Multiplayer (Local)");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");
            texture7 = content.Load<Texture2D>("Textures/Boards/7x7");
            texture9 = content.Load<Texture2D>("Textures/Boards/9x9");
            texture13 = content.Load<Texture2D>("Textures/Boards/13x13");
            texture19 = content.Load<Texture2D>("Textures/Boards/19x19");
            textureBlackStone = content.Load<Texture2D>("Textures/GameItems/BlackStone");
            textureWhiteStone = content.Load<Texture2D>("Textures/GameItems/WhiteStone");
            textureReady = content.Load<Texture2D>("Textures/MenuItems/Ready");

            // Attaching here pairs with the removal in UnloadContent, so the handlers stay
            // registered only while this screen's content is loaded.
            networkSession.GamerJoined += gamerJoinedHandler;
            networkSession.GameStarted += gameStartedHandler;
            networkSession.SessionEnded += sessionEndedHandler;            

            ScreenManager.PlaySong(0);
        }

        // Unload graphics content once the game is over
        public override void UnloadContent()
        {
            // A session handed to the game no longer raises this lobby's handlers.
            if (networkSession != null)
            {
                networkSession.GamerJoined -= gamerJoinedHandler;
                networkSession.GameStarted -= gameStartedHandler;
                networkSession.SessionEnded -= sessionEndedHandler;
            }
            // Unload releases every asset loaded through this ContentManager, so none of the fonts
            // or textures may be drawn after this call.
            content.Unload();
        }

        #region Update and Draw
        /// <summary>
        /// Runs every frame. networkSession.Update processes network traffic and raises the session
        /// events, so GameStarted and SessionEnded handlers run from inside this call.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {            
            // Once the session has been disposed and set to null, the whole block is skipped,
            // including the presence update, and only base.Update still runs.
            if (networkSession != null)
            {
            try
            {
                // Must run first: the gamer lists, the ready flags and the session state read
                // below are only current after the session has been pumped.
                networkSession.Update();

                // Both branches give the same layout on either machine: index 0 holds the host's
                // gamertag and index 1 the client's. On the client, RemoteGamers[0] is the host in
                // a two-gamer session, so it goes to index 0. While no one else has joined, the
                // other slot is the empty string.
                if (networkSession.IsHost)
                {
                    // ControllingPlayer must hold a value here; this lookup, like the one in the
                    // client branch, reads the controlling player's signed-in gamer by index.
                    blackStone[0] = Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag;
                    if (networkSession.RemoteGamers.Count > 0)
                        blackStone[1] = networkSession.RemoteGamers[0].Gamertag;
                    else
                        blackStone[1] = "";                    
                }
                else
                {
                    if (networkSession.RemoteGamers.Count > 0)
                        blackStone[0] = networkSession.RemoteGamers[0].Gamertag;
                    else
                        blackStone[0] = "";
                    blackStone[1] = Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag;
                }

                // Reads option packets every frame; on the host this reads nothing, because the
                // loop in ProcessPackets only runs for a non-host session.
                ProcessPackets();

                // if the guide is visible we switch off IsReady
                if (Guide.IsVisible)
                {
                    // Opening the guide clears the local ready flag, so IsEveryoneReady stays
                    // false and the host cannot start the game while this player is in the guide.
                    networkSession.LocalGamers[0].IsReady = false;
                }
                                
                if (networkSession.IsHost)
                {
                    // The game starts only when every gamer is ready, there are at least two
                    // gamers and the session is still in the Lobby state; the state test stops
                    // StartGame from being called again on the frames after the game has started.
                    if (networkSession.IsEveryoneReady && networkSession.AllGamers.Count > 1 &&
                        networkSession.SessionState == NetworkSessionState.Lobby)
                    {
                        // StartGame leads to the GameStarted event, which the lobby handles by
                        // creating the game screen on both machines.
                        networkSession.StartGame();
                    }
                }
            }
            catch (NetworkException e)
            {
                // A network error disposes the session and sets it to null, then exits the screen;
                // the null check on later frames skips the session block while the screen fades
                // out.
                if (networkSession != null)
                {
                    networkSession.Dispose();
                    networkSession = null;
                }
                ExitScreen();

                System.Console.Write(e);
            }     

            // Sets the rich presence of the player object Go.ControllerOne to StartingGame. This
            // happens on every frame that began with a session, including the frame in which a
            // network error cleared it.
            Go.ControllerOne.Update_Presence(GamerPresenceMode.StartingGame);
            }      

            // base.Update runs whether or not a session exists, so the screen's transition keeps
            // advancing while it exits.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        // Responds to user input, changing the selected entry and accepting or cancelling the menu.
        public override void HandleInput(InputState input)
        {
            // Throws for a null InputState before any input is read.
            if (input == null) throw new ArgumentNullException("input");

            // Input is handled only while the screen is Active, so nothing is read while it is
            // fading on or off or is covered by another screen.
            if (ScreenState == ScreenState.Active)
            {
                // Toggle ready
                if (input.IsButtonPressed_X(ControllingPlayer))
                {
                    // Both host and client can toggle their own ready flag. Back is only checked
                    // when X was not pressed, so a single call never does both.
                    networkSession.LocalGamers[0].IsReady = !networkSession.LocalGamers[0].IsReady;
                }
                else
                {
                    PlayerIndex playerIndex;
                    // Back disposes the session and removes the screen at once; the early return
                    // skips the host block below, which would otherwise use the session that was
                    // just cleared.
                    if (input.IsGameBack(ControllingPlayer, out playerIndex))
                    {
                        if (networkSession != null)
                        {
                            networkSession.Dispose();
                            networkSession = null;
                        }

                        // The screen is removed directly instead of fading out with ExitScreen,
                        // unlike the network-error path in Update.
                        ScreenManager.RemoveScreen(this);
                        return;
                    }
                }

                // Everything below runs only on the host. A client can toggle ready and leave, but
                // it changes options only through packets.
                if (networkSession.IsHost)
                {
                    // Invite someone
                    if (input.IsButtonPressed_Y(ControllingPlayer))
                    {
                        if (networkSession != null)
                        {
                            // The invite guide opens only while the host is still alone in the
                            // session and the session type is PlayerMatch.
                            if (networkSession.RemoteGamers.Count == 0 && networkSession.SessionType == NetworkSessionType.PlayerMatch)
                                Guide.ShowGameInvite(ControllingPlayer.Value, null);
                        }
                    }
                    
                    if (input.IsMenuUp(ControllingPlayer))
                    {
                        ScreenManager.Sound_Move.Play();
                        // Moving up from entry 0 wraps to the last entry, 6 (Exit).
                        selectedEntry--;

                        if (selectedEntry < 0)
                            selectedEntry = menuItems.Length - 1;
                    }

                    if (input.IsMenuDown(ControllingPlayer))
                    {
                        ScreenManager.Sound_Move.Play();
                        // Moving down from entry 6 wraps back to 0; both directions play the move
                        // sound.
                        selectedEntry++;

                        if (selectedEntry >= menuItems.Length)
                            selectedEntry = 0;
                    }

                    // Select an item
                    if (input.IsButtonPressed_A(ControllingPlayer))
                    {
                        // Entry 6 is Exit: it plays a click and tears down the session and screen
                        // the same way Back does, then returns so no packet is sent.
                        if (selectedEntry == 6)
                        {
                            ScreenManager.Sound_Click.Play();
                            if (networkSession != null)
                            {
                                networkSession.Dispose();
                                networkSession = null;
                            }

                            ScreenManager.RemoveScreen(this);
                            return;
                        }
                        else
                        {
                            ScreenManager.Sound_Change.Play();
                            // Pressing A on an option row steps it forward exactly as Right does,
                            // with the change sound.
                            switch (selectedEntry)
                            {
                                case 0: // Black Stone
                                    {
                                        currentBlackStone++;
                                        if (currentBlackStone > 2)
                                            currentBlackStone = 0;
                                    }
                                    break;
                                case 1: // Board Sizes
                                    {
                                        currentBoardSizes++;
                                        if (currentBoardSizes > 3)
                                            currentBoardSizes = 0;
                                    }
                                    break;
                                case 2: // Handicaps
                                    {                                        
                                        currentHandicaps++;
                                        // Stepping forward from 0 gives 1, which is turned into 2,
                                        // and any value past the maximum wraps to 0. With a
                                        // maximum of 4 the cycle is 0, 2, 3, 4, 0. With a maximum
                                        // of 0 (7 x 7), 0 becomes 2 and then wraps straight back
                                        // to 0.
                                        if (currentHandicaps == 1) currentHandicaps = 2;
                                        if (currentHandicaps > currentMaximumHandicaps)
                                            currentHandicaps = 0;
                                    }
                                    break;
                                case 3: // Scoring Types
                                    {
                                        currentScoringType++;
                                        // Wrapping from Area back to Territory also resets
                                        // compensation to No, so compensation stays at 0 under
                                        // Territory scoring.
                                        if (currentScoringType > 1)
                                        {
                                            currentScoringType = 0;
                                            currentCompensationPoints = 0;
                                        }                                        
                                    }
                                    break;
                                case 4: // Compensation Points
                                    {
                                        // Under Territory scoring this row is held at No, and
                                        // pressing does nothing but reassign 0; it toggles only
                                        // under Area scoring.
                                        if (currentScoringType == 0)
                                        {
                                            currentCompensationPoints = 0;
                                        }
                                        else
                                        {
                                            currentCompensationPoints++;
                                            if (currentCompensationPoints > 1)
                                                currentCompensationPoints = 0;
                                        }
                                    }
                                    break;
                                case 5: // Komi Points
                                    {
                                        currentKomiPoints++;
                                        // Wraps after 10, the last index of komiPoints.
                                        if (currentKomiPoints > 10)
                                            currentKomiPoints = 0;
                                    }
                                    break;
                            }
                        }
                    }
                    else if (input.IsButtonPressed_Right(ControllingPlayer))
                    {
                        // Right steps the selected option forward using the same rules as A,
                        // including the skip of a handicap of 1 and the compensation reset when
                        // scoring wraps.
                        ScreenManager.Sound_Change.Play();
                        switch (selectedEntry)
                        {
                            case 0: // Black Stone
                                {
                                    currentBlackStone++;
                                    if (currentBlackStone > 2)
                                        currentBlackStone = 0;
                                }
                                break;
                            case 1: // Board Sizes
                                {
                                    currentBoardSizes++;
                                    if (currentBoardSizes > 3)
                                        currentBoardSizes = 0;
                                }
                                break;
                            case 2: // Handicaps
                                {                                    
                                    currentHandicaps++;
                                    if (currentHandicaps == 1) currentHandicaps = 2;
                                    if (currentHandicaps > currentMaximumHandicaps)
                                        currentHandicaps = 0;
                                }
                                break;
                            case 3: // Scoring Types
                                {
                                    currentScoringType++;
                                    if (currentScoringType > 1)
                                    {
                                        currentScoringType = 0;
                                        currentCompensationPoints = 0;
                                    }
                                }
                                break;
                            case 4: // Compensation Points
                                {
                                    if (currentScoringType == 0)
                                    {
                                        currentCompensationPoints = 0;
                                    }
                                    else
                                    {
                                        currentCompensationPoints++;
                                        if (currentCompensationPoints > 1)
                                            currentCompensationPoints = 0;
                                    }
                                }
                                break;
                            case 5: // Komi Points
                                {
                                    currentKomiPoints++;
                                    if (currentKomiPoints > 10)
                                        currentKomiPoints = 0;
                                }
                                break;
                        }
                    }
                    else if (input.IsButtonPressed_Left(ControllingPlayer))
                    {
                        // Left steps the selected option backward; each row wraps from its first
                        // index to its last.
                        ScreenManager.Sound_Change.Play();
                        switch (selectedEntry)
                        {
                            case 0: // Black Stone
                                {
                                    currentBlackStone--;
                                    if (currentBlackStone < 0)
                                        currentBlackStone = 2;
                                }
                                break;
                            case 1: // Board Sizes
                                {
                                    currentBoardSizes--;
                                    if (currentBoardSizes < 0)
                                        currentBoardSizes = 3;
                                }
                                break;
                            case 2: // Handicaps
                                {                                    
                                    currentHandicaps--;
                                    // Stepping back from 2 lands on 1, which becomes 0, and going
                                    // below 0 wraps to the maximum. With a maximum of 4 the cycle
                                    // is 4, 3, 2, 0, 4. With a maximum of 0 the value stays at 0.
                                    if (currentHandicaps == 1) currentHandicaps = 0;
                                    if (currentHandicaps < 0)
                                        currentHandicaps = currentMaximumHandicaps;
                                }
                                break;
                            case 3: // Scoring Types
                                {
                                    // Moving from Area (1) to Territory (0) resets compensation.
                                    // Moving back from Territory wraps to Area and leaves
                                    // compensation as it was, which is already 0 under Territory.
                                    currentScoringType--;
                                    if (currentScoringType < 0)
                                        currentScoringType = 1;
                                    else
                                        currentCompensationPoints = 0;
                                }
                                break;
                            case 4: // Compensation Points
                                {
                                    if (currentScoringType == 0)
                                    {
                                        currentCompensationPoints = 0;
                                    }
                                    else
                                    {
                                        // Under Area scoring, Left toggles between Yes and No by
                                        // stepping down and wrapping from 0 to 1.
                                        currentCompensationPoints--;
                                        if (currentCompensationPoints < 0)
                                            currentCompensationPoints = 1;
                                    }
                                }
                                break;
                            case 5: // Komi Points
                                {
                                    currentKomiPoints--;
                                    // Below 0, komi wraps to index 10, the last entry.
                                    if (currentKomiPoints < 0)
                                        currentKomiPoints = 10;
                                }
                                break;
                        }                        
                    }

                    // The maximum is recomputed from the board size after every host input call,
                    // even when no key was pressed: 0 for 7 x 7, 4 for 9 x 9, 5 for 13 x 13 and 9
                    // for 19 x 19. The handicap steps above used the maximum from the previous
                    // call, so the clamp below corrects the count after a board change.
                    switch (currentBoardSizes)
                    {
                        case 0: currentMaximumHandicaps = 0; break;
                        case 1: currentMaximumHandicaps = 4; break;
                        case 2: currentMaximumHandicaps = 5; break;
                        case 3: currentMaximumHandicaps = 9; break;
                    }

                    // Clamps the handicap count to the new maximum. For example, stepping Left
                    // from 19 x 19 with 7 handicaps gives 13 x 13, a maximum of 5, and a count
                    // lowered to 5.
                    if (currentHandicaps > currentMaximumHandicaps)
                    {
                        currentHandicaps = currentMaximumHandicaps;
                    }

                    // All eight values are written on every host call, changed or not, in this
                    // order: entry, black stone, board size, komi, compensation, maximum
                    // handicaps, scoring, handicaps. ProcessPackets reads them in the same order,
                    // so the two lists must change together.
                    packetWriter.Write(selectedEntry);
                    packetWriter.Write(currentBlackStone);
                    packetWriter.Write(currentBoardSizes);
                    packetWriter.Write(currentKomiPoints);
                    packetWriter.Write(currentCompensationPoints);
                    packetWriter.Write(currentMaximumHandicaps);
                    packetWriter.Write(currentScoringType);
                    packetWriter.Write(currentHandicaps);

                    // And send it to everyone else in the game.
                    networkSession.LocalGamers[0].SendData(packetWriter, SendDataOptions.None);
                }
            }
        }

        /// <summary>
        /// Draws the titles, the menu with its current values, the two players by stone colour, a
        /// board preview and the readiness panel in one SpriteBatch pass. Draw_Board and
        /// Draw_Player_Info draw inside the Begin/End pair opened here.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            int xOffset = 0, yOffset = 0, valueX;
            var spriteBatch = ScreenManager.SpriteBatch;            
            var viewport = ScreenManager.GraphicsDevice.Viewport;
            var fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            var whiteColor = new Color(255f, 255f, 255f, TransitionAlpha);
            var blackColor = new Color(0f, 0f, 0f, TransitionAlpha);          
            Vector2 position = new Vector2(135, 300);

            #region drawing
            spriteBatch.Begin();

            spriteBatch.Draw(textureTitleLeft, new Vector2(176, 80), whiteColor);
            // The right title starts where the left one ends, because its x is offset by the left
            // texture's width.
            spriteBatch.Draw(textureTitleRight, new Vector2(176 + textureTitleLeft.Width, 80), whiteColor);            

            // If the screen is active, draw the cursor beside the selected entry
            xOffset = 30;
            yOffset = 300;
            if (ScreenState == ScreenState.Active)
            {
                // The cursor uses the same 50-pixel row spacing as the labels and sits 9 pixels
                // above its row; for example, selectedEntry 2 gives y = 300 + 100 - 9 = 391.
                spriteBatch.Draw(textureCursor, new Vector2(30, yOffset + 50 * selectedEntry - 9), whiteColor);
            }

            xOffset += 98;
            for (int i = 0; i < menuItems.Length; i++)
            {
                // While the screen is fully on (TransitionPosition 0), the selected label is white
                // and the rest are black; during a transition every label is drawn in black.
                if (TransitionPosition == 0)
                {
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(position.X, position.Y + 50 * (i)), i == selectedEntry ? whiteColor : blackColor);
                }
                else
                {
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(position.X, position.Y + 50 * (i)), blackColor);
                }
            }

            // Values are drawn only while fully on. Each is right-aligned at x = 755 by
            // subtracting its measured width, so a value 45 pixels wide starts at x = 710. The
            // value for row k sits at y = 300 + 50 * k, beside its label, and turns blue when that
            // row is selected. The Exit row has no value.
            if (TransitionPosition == 0)
            {
                valueX = 755 - (int)fontMenu.MeasureString(blackStone[currentBlackStone]).X;
                spriteBatch.DrawString(fontMenu, blackStone[currentBlackStone], new Vector2(valueX, yOffset), selectedEntry == 0 ? Color.Blue : Color.Black);
                valueX = 755 - (int)fontMenu.MeasureString(boardSizes[currentBoardSizes]).X;
                spriteBatch.DrawString(fontMenu, boardSizes[currentBoardSizes], new Vector2(valueX, yOffset + 50), selectedEntry == 1 ? Color.Blue : Color.Black);
                // The handicap count is drawn as the number itself instead of through a string
                // table.
                valueX = 755 - (int)fontMenu.MeasureString(currentHandicaps.ToString()).X;
                spriteBatch.DrawString(fontMenu, currentHandicaps.ToString(), new Vector2(valueX, yOffset + 100), selectedEntry == 2 ? Color.Blue : Color.Black);
                valueX = 755 - (int)fontMenu.MeasureString(scoringTypes[currentScoringType]).X;
                spriteBatch.DrawString(fontMenu, scoringTypes[currentScoringType], new Vector2(valueX, yOffset + 150), selectedEntry == 3 ? Color.Blue : Color.Black);
                valueX = 755 - (int)fontMenu.MeasureString(compensationPoints[currentCompensationPoints]).X;
                spriteBatch.DrawString(fontMenu, compensationPoints[currentCompensationPoints], new Vector2(valueX, yOffset + 200), selectedEntry == 4 ? Color.Blue : Color.Black);
                valueX = 755 - (int)fontMenu.MeasureString(komiPoints[currentKomiPoints]).X;
                spriteBatch.DrawString(fontMenu, komiPoints[currentKomiPoints], new Vector2(valueX, yOffset + 250), selectedEntry == 5 ? Color.Blue : Color.Black);
            }

            // Draw the Game Info
            xOffset = 128;
            yOffset += 364;
            // The stone icons stay at fixed positions; the switch below writes a name beside each.
            spriteBatch.Draw(textureBlackStone, new Vector2(700, 80), whiteColor);
            spriteBatch.Draw(textureWhiteStone, new Vector2(700, 150), whiteColor);

            // Case 0 puts blackStone[0], the host's name, beside the black stone and the client's
            // beside the white; case 1 swaps them; case 2, the random choice, shows a question
            // mark for both.
            switch (currentBlackStone)
            {
                case 0:
                    spriteBatch.DrawString(fontInfo, blackStone[0], new Vector2(770, 97), blackColor);
                    spriteBatch.DrawString(fontInfo, blackStone[1], new Vector2(770, 167), blackColor);
                    break;
                case 1:
                    spriteBatch.DrawString(fontInfo, blackStone[1], new Vector2(770, 97), blackColor);
                    spriteBatch.DrawString(fontInfo, blackStone[0], new Vector2(770, 167), blackColor);
                    break;
                case 2:
                    spriteBatch.DrawString(fontInfo, "?", new Vector2(770, 97), blackColor);
                    spriteBatch.DrawString(fontInfo, "?", new Vector2(770, 167), blackColor);
                    break;
            }

            // The preview is drawn with whiteColor, so it fades with the transition alpha like the
            // titles.
            Draw_Board(spriteBatch, whiteColor);
            
            // Draw the Players readiness
            Draw_Player_Info(spriteBatch, blackColor, whiteColor);
            
            spriteBatch.End();
            #endregion          
        }

        // Draw the board
        public void Draw_Board(SpriteBatch spriteBatch, Color color)
        {
            // Draw the board and handicaps
            if (currentBoardSizes == 0)
            {
                // Every board texture is drawn with 5 pixels trimmed from each edge by the source
                // rectangle, and each size has its own scale and position. The 7 x 7 preview never
                // gets handicap stones because its maximum is 0.
                spriteBatch.Draw(texture7, new Vector2(800, 250), new Rectangle(5, 5, texture7.Width - 10, texture7.Height - 10), color, 0f, Vector2.Zero, .5f, SpriteEffects.None, 0);
            }
            else if (currentBoardSizes == 1)
            {
                // Handicap stones are drawn at a scale of .4 at fixed screen positions. A count
                // with no case here, including 0, draws no stones; for 9 x 9, cases 2 to 4 cover
                // every count its maximum of 4 allows.
                spriteBatch.Draw(texture9, new Vector2(798, 248), new Rectangle(5, 5, texture9.Width - 10, texture9.Height - 10), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);

                // Each case repeats the stones of the case before it and adds one, so the layout
                // grows corner by corner.
                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                }
            }
            else if (currentBoardSizes == 2)
            {
                // For 13 x 13, cases 2 to 5 cover every count up to its maximum of 5; case 5 adds
                // the centre stone at (896, 346) to the four corners.
                spriteBatch.Draw(texture13, new Vector2(790, 240), new Rectangle(5, 5, texture13.Width - 10, texture13.Height - 10), color, 0f, Vector2.Zero, .3f, SpriteEffects.None, 0);

                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 5:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(896, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                }
            }
            else if (currentBoardSizes == 3)
            {
                // For 19 x 19, cases 2 to 9 cover every count up to its maximum of 9. From 5
                // upward, odd counts include the centre stone at (897, 346) and even counts leave
                // it out. For example, 6 places the four corners plus two side stones, and 7 adds
                // the centre to those.
                spriteBatch.Draw(texture19, new Vector2(765, 215), new Rectangle(5, 5, texture19.Width - 10, texture19.Height - 10), color, 0f, Vector2.Zero, .25f, SpriteEffects.None, 0);

                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 5:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 6:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 7:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 8:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 9:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0f, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                }
            }         
        }

        // Draws Who is in the game and if they are ready
        public void Draw_Player_Info(SpriteBatch spriteBatch, Color color, Color color2)
        {
            // The local gamer always takes the first row (y 500) and the first remote gamer the
            // second row (y 530). Names are right-aligned at x = 1080, and the ready texture is
            // drawn just to their right when that gamer is ready.
            if (networkSession != null)
            {
                // In Draw's call, color is blackColor, used for text, and color2 is whiteColor,
                // used for textures and button glyphs.
                bool localIsReady = false;
                bool remoteIsReady = false;
                string localGamertag = "";
                string remoteGamertag = "";
                // Reading LocalGamers[0] relies on the session having at least one local gamer.
                localIsReady = networkSession.LocalGamers[0].IsReady;
                localGamertag = networkSession.LocalGamers[0].Gamertag;
                // Until someone joins, the second row has an empty name and no ready mark.
                if (networkSession.RemoteGamers.Count > 0)
                {
                    remoteIsReady = networkSession.RemoteGamers[0].IsReady;
                    remoteGamertag = networkSession.RemoteGamers[0].Gamertag;
                }
                else { remoteIsReady = false; remoteGamertag = ""; }                
                
                spriteBatch.DrawString(fontInfo, localGamertag, new Vector2(1080 - fontInfo.MeasureString(localGamertag).X, 500), color);
                spriteBatch.DrawString(fontInfo, remoteGamertag, new Vector2(1080 - fontInfo.MeasureString(remoteGamertag).X, 530), color);
                if (localIsReady)
                {
                    spriteBatch.Draw(textureReady, new Vector2(1085, 490), color2);
                }
                if (remoteIsReady)
                {
                    spriteBatch.Draw(textureReady, new Vector2(1085, 520), color2);
                }

                if (networkSession != null)
                {
                    // The invite prompt is drawn on both host and client for any PlayerMatch
                    // session, using a glyph from fontButtons scaled to .65 beside the text.
                    if (networkSession.SessionType == NetworkSessionType.PlayerMatch)
                    {
                        spriteBatch.DrawString(fontButtons, "(", new Vector2(780, 450), color2, 0f, Vector2.Zero, .65f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(fontInfo, "Invite Friend", new Vector2(835, 497), color);
                    }
                }
                // The ready prompt and its button glyph are hidden once the local gamer is ready.
                if (!localIsReady)
                {
                    spriteBatch.DrawString(fontButtons, "&", new Vector2(780, 500), color2, 0f, Vector2.Zero, .65f, SpriteEffects.None, 1);
                    spriteBatch.DrawString(fontInfo, "Ready", new Vector2(835, 547), color);
                }                
            }
        }

        #endregion

        #region private functions

        string getGamertag(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null) return "Player " + player.ToString();            
            else return gamer.Gamertag;
        }

        /// <summary>
        /// Half-open range check: true from 0 to length - 1, so (6, 7) is true while (7, 7) and
        /// (-1, 7) are false.
        /// </summary>
        static bool IsInRange(int index, int length)
        {
            return index >= 0 && index < length;
        }
        #endregion
        #region packets
        /// <summary>
        /// Drains every waiting packet in one call, so when several arrive between frames, only the
        /// values of the last valid one remain. Because the loop condition requires a non-host
        /// session, only the client applies options here.
        /// </summary>
        void ProcessPackets()
        {
            // The count check ensures that LocalGamers[0] exists before data is read from it.
            if (networkSession != null && networkSession.LocalGamers.Count > 0)
            {
                while (networkSession.LocalGamers[0].IsDataAvailable && !networkSession.IsHost)
                {
                    NetworkGamer sender;                    

                    // Read a single packet from the network.
                    networkSession.LocalGamers[0].ReceiveData(packetReader, out sender);

                    // Discard packets the host sent to itself.
                    if (networkSession.IsHost && sender.IsHost)
                        continue;

                    // The eight Int32 values are read in the order HandleInput writes them, and
                    // all of them before any check.
                    int receivedEntry = packetReader.ReadInt32();

                    int receivedBlackStone = packetReader.ReadInt32();
                    int receivedBoardSizes = packetReader.ReadInt32();
                    int receivedKomiPoints = packetReader.ReadInt32();
                    int receivedCompensationPoints = packetReader.ReadInt32();
                    int receivedMaximumHandicaps = packetReader.ReadInt32();
                    int receivedScoringType = packetReader.ReadInt32();
                    int receivedHandicaps = packetReader.ReadInt32();

                    // Ignore settings that do not match the lobby's options.
                    if (!IsInRange(receivedEntry, menuItems.Length) ||
                        !IsInRange(receivedBlackStone, blackStone.Length) ||
                        !IsInRange(receivedBoardSizes, boardSizes.Length) ||
                        !IsInRange(receivedKomiPoints, komiPoints.Length) ||
                        !IsInRange(receivedCompensationPoints, compensationPoints.Length) ||
                        !IsInRange(receivedScoringType, scoringTypes.Length) ||
                        receivedMaximumHandicaps < 0 ||
                        receivedHandicaps < 0 || receivedHandicaps > receivedMaximumHandicaps)
                        continue;

                    // This point is reached only if every index fits its array, the maximum is at
                    // least 0 and the handicap count lies between 0 and that maximum; otherwise
                    // the whole packet is skipped and no field changes. Copying selectedEntry
                    // makes the client highlight the host's row.
                    selectedEntry = receivedEntry;

                    currentBlackStone = receivedBlackStone;
                    currentBoardSizes = receivedBoardSizes;
                    currentKomiPoints = receivedKomiPoints;
                    currentCompensationPoints = receivedCompensationPoints;
                    // The received maximum replaces the local one as well, so the client holds the
                    // same bound the host used.
                    currentMaximumHandicaps = receivedMaximumHandicaps;
                    currentScoringType = receivedScoringType;
                    currentHandicaps = receivedHandicaps;
                }
            }
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Handles the session ending: the screen exits unless it is already exiting, then the
        /// session is disposed and set to null, so Update and Draw_Player_Info skip it from then
        /// on.
        /// </summary>
        void networkSession_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            // end this screen
            if (!IsExiting)
            {
                ExitScreen();
            }
            if (networkSession != null)
            {
                networkSession.Dispose();
                networkSession = null;
            }            
        }

        /// <summary>
        /// Runs when the session raises GameStarted, from inside networkSession.Update. The new
        /// game screen gets the options, both gamertags in host-then-client order and the live
        /// session, which is not disposed here. The null check skips the hand-off if the session is
        /// already gone.
        /// </summary>
        void networkSession_GameStarted(object sender, GameStartedEventArgs e)
        {
            if (networkSession != null)
            {
                SystemLinkGame game = new SystemLinkGame();
                game.SystemLinkSetup(currentBlackStone, currentBoardSizes, currentHandicaps, currentScoringType, currentCompensationPoints, currentKomiPoints, blackStone[0], blackStone[1], networkSession);
                ScreenManager.AddScreen(game, ControllingPlayer.Value);
                // Removing this screen goes with UnloadContent detaching the lobby's handlers, as
                // the comment there notes, so the game keeps the session without the lobby
                // reacting to it.
                ScreenManager.RemoveScreen(this);
            }            
        }

        void networkSession_GamerJoined(object sender, GamerJoinedEventArgs e)
        {
            for (int i = 0; i < networkSession.AllGamers.Count; i++)
            {
                if (networkSession.AllGamers[i] == e.Gamer)
                {
                }
            }

            if (networkSession.LocalGamers.Count > 0 && !e.Gamer.IsLocal)
            {
            }
        }

        #endregion

        #region disposing
        // Explicit destructor for IDisposable
        ~SystemLinkLobby()
        {
            // The finalizer passes false, and Dispose(bool) releases nothing in that case, so the
            // reader, writer and session are only released through an explicit Dispose call.
            Dispose(false);            
        }

        // Implementation of IDisposable
        public void Dispose()
        {
            // Releases the managed objects, then suppresses finalization, since the finalizer
            // would do nothing more.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Function that deallocates memory
        protected virtual void Dispose(bool disposing)
        {
            // get exclusive lock on the instance of this class
            lock (this)
            {
                // only deallocate if "true" was passed to the disposing parameter.
                if (disposing)
                {
                    // deallocate packetWriter
                    if (packetWriter != null)
                    {
                        // Each object is closed and then set to null, so a second Dispose call
                        // skips every step.
                        packetWriter.Close();
                        packetWriter = null;
                    }

                    // deallocate packetReader
                    if (packetReader != null)
                    {
                        packetReader.Close();
                        packetReader = null;
                    }

                    // deallocate networkSession
                    if (networkSession != null)
                    {
                        // The session is disposed here as well, so disposing the lobby also ends
                        // any session it still holds.
                        networkSession.Dispose();
                        networkSession = null;
                    }
                }
            }
        }
        #endregion
    }
}
