/*
 * Presents a settings menu for a two-player game on one console and, on start, hands the chosen
 * settings to a LocalMultiplayerScreen. HandleInput moves a cursor over seven rows and steps the
 * selected setting with wrap-around. Each choice is stored as an index into a string array, except
 * the handicap, which is kept as a stone count. After every input pass the handicap is capped to
 * the limit of the chosen board. Draw reads the same fields each frame to show the values
 * right-aligned, which player holds which colour, a small board preview with its handicap stones,
 * and button hints. The second player's name comes from a second pad that presses X, or else from
 * a placeholder built from the first player's name.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Go
{
    /// <summary>
    /// This screen lets two local players choose the settings of a local
    /// multiplayer game (stone colours, board size, handicap, scoring and komi)
    /// before the game is started.
    /// </summary>
    class LocalMultiplayerLaunch : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created on the first LoadContent and emptied by UnloadContent, so every font and texture
        /// below lives only as long as this screen's content manager.
        /// </summary>
        ContentManager content;

        SpriteFont fontMenu;
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;

        /// <summary>
        /// The two title halves are drawn side by side, the right one starting exactly where the
        /// left one ends.
        /// </summary>
        Texture2D textureTitleLeft, textureTitleRight;
        Texture2D textureCursor;
        /// <summary>
        /// Board images for the preview; Draw_Board picks one of them by currentBoardSizes.
        /// </summary>
        Texture2D texture7, texture9, texture13, texture19;
        /// <summary>
        /// Used both for the colour legend beside the player names and, scaled down to 0.4, as the
        /// handicap stones on the preview board.
        /// </summary>
        Texture2D textureBlackStone, textureWhiteStone;

        /// <summary>
        /// Index of the highlighted row, 0 to 6. HandleInput's switches use the same numbers, so
        /// reordering menuItems means renumbering those cases and the exit check for row 6.
        /// </summary>
        int selectedEntry = 0;
        /// <summary>
        /// Seven rows drawn 50 pixels apart from y = 300. The last row is an action rather than a
        /// setting, so no value is drawn beside it.
        /// </summary>
        string[] menuItems = { "Black Stone:", "Board Size:", "Handicap:", "Scoring:", "Compensation Points:", "Komi:", "Exit Local Multiplayer" };
        /// <summary>
        /// Choices for who plays black: index 0 holds the first player's name, index 1 the second
        /// player's, and index 2 leaves it to chance. The constructor and the X-button handler
        /// overwrite the first two entries.
        /// </summary>
        string[] blackStone = { "1", "", "Random" };
        /// <summary>
        /// The index 0 to 3 into this array is what LocalPlayerSetup receives, not the side length
        /// of the board.
        /// </summary>
        string[] boardSizes = { " 7 x 7", " 9 x 9", "13 x 13", "19 x 19" };
        string[] scoringTypes = { "Territory", "Area" };
        string[] compensationPoints = { "No", "Yes" };
        /// <summary>
        /// Eleven komi labels, so currentKomiPoints runs from 0 to 10. The strings are only shown
        /// here; the index is what gets passed on.
        /// </summary>
        string[] komiPoints = { "0.0", "0.5", "1.5", "2.5", "3.5", "4.5", "5.5", "6.5", "7.5", "8.5", "9.5" };

        /// <summary>
        /// Each current* field except currentHandicaps is an index into the matching array above.
        /// currentHandicaps is a stone count, either 0 or in the range 2 to
        /// currentMaximumHandicaps. The defaults start at the 19 x 19 board, whose limit of 9
        /// matches the starting currentMaximumHandicaps.
        /// </summary>
        int currentBlackStone = 0,
            currentBoardSizes = 3,
            currentHandicaps = 0,
            currentMaximumHandicaps = 9,
            currentScoringType = 0,
            currentCompensationPoints = 0,
            currentKomiPoints = 0;

        #endregion

        #region Base_Class_Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public LocalMultiplayerLaunch()
        {
            // Half-second fade in and out; Draw's TransitionAlpha and TransitionPosition checks
            // follow these times.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Fills the first two colour choices with player names; the Random entry keeps its
            // declared text.
            blackStone[0] = Go.ControllerOne.Name;

            //If no second controller has been activated, create a dummy
            //player name for the second player.
            if (Go.ControllerTwo.Name == null)
                blackStone[1] = Go.ControllerOne.Name + " [1]";
            else
                blackStone[1] = Go.ControllerTwo.Name;

        }//end LocalMultiplayerLaunch()

        /// <summary>
        /// Loads every asset through this screen's own ContentManager and starts song 0. The null
        /// check means that a second call reuses the existing manager instead of creating another
        /// one.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Asset names are relative to the Content root given to the manager above.
            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");
            
            textureTitleLeft = content.Load<Texture2D>("Textures/Titles/Local");
            textureTitleRight = content.Load<Texture2D>("Textures/Titles/Multiplayer (Local)");

            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");

            texture7 = content.Load<Texture2D>("Textures/Boards/7x7");
            texture9 = content.Load<Texture2D>("Textures/Boards/9x9");
            texture13 = content.Load<Texture2D>("Textures/Boards/13x13");
            texture19 = content.Load<Texture2D>("Textures/Boards/19x19");

            textureBlackStone = content.Load<Texture2D>("Textures/GameItems/BlackStone");
            textureWhiteStone = content.Load<Texture2D>("Textures/GameItems/WhiteStone");

            // Song 0 starts each time this screen loads its content.
            ScreenManager.PlaySong(0);

        }//end LoadContent()

        public override void UnloadContent()
        {
            // Releases every asset that this screen's ContentManager loaded in LoadContent, in a
            // single call.
            content.Unload();

        }//end UnloadContent()

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Reports the first player as being at a menu on every update, before the base update
            // runs.
            Go.ControllerOne.Update_Presence(GamerPresenceMode.AtMenu);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

        }//end Update()

        /// <summary>
        /// Does nothing unless the screen is Active. In one pass it checks for unplugged pads,
        /// start or back, second-pad activation, cursor movement and value changes, and then
        /// recomputes the handicap limit. Start and back are checked before the value changes, so a
        /// start press launches with the values set in earlier frames.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (ScreenState == ScreenState.Active)
            {
                //===== Check if a controller was accidentaly disconnected. =====
                if (!input.GamePadWasConnected[(int)Go.ControllerOne.PlayerIndex])
                {
                    // PlayerIndex is zero-based, so PlayerIndex.Two gives 2 in the message shown
                    // to the players.
                    int playerNum = (int)Go.ControllerOne.PlayerIndex + 1;
                    MessageBoxScreen messageBox = new MessageBoxScreen("Controller " + playerNum + " was disconnected.\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                    // The box is tied to the disconnected pad's index, matching the prompt that
                    // asks for that pad's A button.
                    ScreenManager.AddScreen(messageBox, Go.ControllerOne.PlayerIndex);

                }//end if
                else if (!input.GamePadWasConnected[(int)Go.ControllerTwo.PlayerIndex])
                {
                    // Checked only when the first pad is still connected, so at most one
                    // disconnect message is raised per frame.
                    int playerNum = (int)Go.ControllerTwo.PlayerIndex + 1;
                    MessageBoxScreen messageBox = new MessageBoxScreen("Controller " + playerNum + " was disconnected.\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                    ScreenManager.AddScreen(messageBox, Go.ControllerTwo.PlayerIndex);

                }//end else if
                //===== END Check if a controller was accidentaly disconnected. =====

                PlayerIndex playerIndex;

                #region Go_To_Next_Screen

                // A start press from the controlling player launches the game unless trial mode
                // blocks the chosen board. playerIndex receives the pad that pressed start and
                // becomes the controlling player of the new screen.
                if (input.IsGameStart(ControllingPlayer, out playerIndex))
                {
                    bool notValid = false;

                    // In trial mode only board indices 0 and 1 (7 x 7 and 9 x 9) pass. Since the
                    // default is index 3, a trial player must lower the size first or this message
                    // box appears.
                    if (Guide.IsTrialMode)
                    {
                        notValid = false;

                        if (currentBoardSizes > 1)
                        {
                            notValid = true;
                            // The message goes to the pad that pressed start. notValid stops the
                            // launch for this press only; the settings are kept, so the player can
                            // change the board and press start again.
                            ScreenManager.AddScreen(new MessageBoxScreen("Only 7x7 and 9x9 boards can be\nplayed during the trial.", "Trial Mode", MessageBoxScreen.MessageBoxType.OkayOnly), playerIndex);

                        }//end if

                    }//end if
                    else notValid = false;

                    if (!notValid)
                    {
                        // With no second pad activated, the first player's object is reused as the
                        // second controller, so one pad plays both sides while blackStone[1] keeps
                        // the placeholder name.
                        if (Go.ControllerTwo.Name == null)
                            Go.ControllerTwo = Go.ControllerOne;

                        LocalMultiplayerScreen localMultiplayerScreen = new LocalMultiplayerScreen();

                        // Passes the raw indices rather than the displayed strings, together with
                        // both names. The receiving screen has to read them with the same array
                        // orders as this class, for example board index 3 for 19 x 19 and komi
                        // index 2 for 1.5.
                        localMultiplayerScreen.LocalPlayerSetup(currentBlackStone, currentBoardSizes,
                            currentHandicaps, currentScoringType, currentCompensationPoints,
                            currentKomiPoints, blackStone[0], blackStone[1]);

                        ScreenManager.AddScreen(localMultiplayerScreen, playerIndex);
                        ScreenManager.RemoveScreen(this);

                    }//end if

                }//end if
                else if (input.IsGameBack(ControllingPlayer, out playerIndex))
                    ScreenManager.RemoveScreen(this);

                #endregion

                // X from any pad (null means no controlling-player filter) activates a second
                // controller, but only if none is set yet and the pressing pad is not the first
                // player's pad.
                if (input.IsNewButtonPress(Buttons.X, null, out playerIndex))
                {
                    if (Go.ControllerTwo.Name == null && Go.ControllerOne.PlayerIndex != playerIndex)
                    {
                        // The new Player's Name replaces the placeholder in blackStone[1]. This
                        // also hides the activation hint in Draw, because the two strings now
                        // match.
                        Go.ControllerTwo = new Player(playerIndex);
                        blackStone[1] = Go.ControllerTwo.Name;

                    }//end if

                }//end if

                #region Set_Values

                // Up and down wrap around the seven rows: up from row 0 goes to row 6, and down
                // from row 6 goes to row 0.
                if (input.IsMenuUp(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();

                    selectedEntry--;
                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;

                }//end if
                if (input.IsMenuDown(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();

                    selectedEntry++;
                    if (selectedEntry >= menuItems.Length)
                        selectedEntry = 0;

                }//end if

                // A and Right apply the same forward step to the selected row, and Left applies
                // the reverse step. Because they form an if / else-if chain, only one of the three
                // acts in a frame.
                if (input.IsButtonPressed_A(ControllingPlayer))
                {
                    // Row 6 is the exit row; choosing it with A closes the screen.
                    if (selectedEntry == 6)
                    {
                        ScreenManager.Sound_Click.Play();
                        ScreenManager.RemoveScreen(this);

                    }//end if

                    ScreenManager.Sound_Change.Play();

                    switch (selectedEntry)
                    {
                        // The colour choice cycles 0, 1, 2 and back to 0.
                        case 0:
                            currentBlackStone++;

                            if (currentBlackStone > 2)
                                currentBlackStone = 0;
                            break;
                        case 1:
                            // The board index cycles 0 to 3 and wraps. A new size can lower
                            // currentMaximumHandicaps, which is applied after the switches.
                            currentBoardSizes++;

                            if (currentBoardSizes > 3)
                                currentBoardSizes = 0;
                            break;
                        case 2:
                            // Handicap skips 1: from 0 the step reaches 1 and is bumped to 2. Past
                            // the board limit it wraps to 0. With a limit of 0 (7 x 7), the bumped
                            // value 2 exceeds the limit, so the row stays at 0.
                            currentHandicaps++;

                            if (currentHandicaps == 1)
                                currentHandicaps = 2;

                            if (currentHandicaps > currentMaximumHandicaps)
                                currentHandicaps = 0;
                            break;
                        case 3:
                            // Wrapping from Area back to Territory also clears compensation. This
                            // keeps the rule that compensation can be Yes only under Area scoring.
                            currentScoringType++;

                            if (currentScoringType > 1)
                            {
                                currentScoringType = 0;
                                currentCompensationPoints = 0;

                            }//end if
                            break;
                        case 4:
                            // Under Territory scoring the compensation row is held at No. Only
                            // under Area does it toggle between 0 and 1.
                            if (currentScoringType == 0)
                                currentCompensationPoints = 0;
                            else
                            {
                                currentCompensationPoints++;

                                if (currentCompensationPoints > 1)
                                    currentCompensationPoints = 0;
                            }
                            break;
                        case 5:
                            // The komi index cycles 0 to 10, one step per entry in komiPoints.
                            currentKomiPoints++;

                            if (currentKomiPoints > 10)
                                currentKomiPoints = 0;
                            break;

                    }//end switch

                }//end if
                else if (input.IsButtonPressed_Right(ControllingPlayer))
                {
                    // Same steps as the A branch. Row 6 has no case here, so Right on the exit row
                    // only plays the sound.
                    ScreenManager.Sound_Change.Play();

                    switch (selectedEntry)
                    {
                        case 0:
                            currentBlackStone++;

                            if (currentBlackStone > 2)
                                currentBlackStone = 0;
                            break;
                        case 1:
                            currentBoardSizes++;

                            if (currentBoardSizes > 3)
                                currentBoardSizes = 0;
                            break;
                        case 2:
                            currentHandicaps++;

                            if (currentHandicaps == 1)
                                currentHandicaps = 2;

                            if (currentHandicaps > currentMaximumHandicaps)
                                currentHandicaps = 0;
                            break;
                        case 3:
                            currentScoringType++;

                            if (currentScoringType > 1)
                            {
                                currentScoringType = 0;
                                currentCompensationPoints = 0;

                            }//end if
                            break;
                        case 4:
                            if (currentScoringType == 0)
                                currentCompensationPoints = 0;
                            else
                            {
                                currentCompensationPoints++;

                                if (currentCompensationPoints > 1)
                                    currentCompensationPoints = 0;
                            }
                            break;
                        case 5:
                            currentKomiPoints++;

                            if (currentKomiPoints > 10)
                                currentKomiPoints = 0;
                            break;

                    }//end switch

                }//end if
                else if (input.IsButtonPressed_Left(ControllingPlayer))
                {
                    ScreenManager.Sound_Change.Play();

                    switch (selectedEntry)
                    {
                        case 0:
                            // Reverse of the forward step: 0 wraps to 2.
                            currentBlackStone--;

                            if (currentBlackStone < 0)
                                currentBlackStone = 2;
                            break;
                        case 1:
                            // 0 wraps to 3, the 19 x 19 board.
                            currentBoardSizes--;

                            if (currentBoardSizes < 0)
                                currentBoardSizes = 3;
                            break;
                        case 2:
                            // Going down also skips 1, so the steps run 2, then 1, then 0. From 0
                            // it wraps to the current board limit, for example 9 on 19 x 19. On 7
                            // x 7 the limit is 0, so the value stays put.
                            currentHandicaps--;

                            if (currentHandicaps == 1)
                                currentHandicaps = 0;

                            if (currentHandicaps < 0)
                                currentHandicaps = currentMaximumHandicaps;
                            break;
                        case 3:
                            // A step that lands on 0 (Area back to Territory) resets compensation.
                            // Wrapping from Territory to Area leaves compensation unchanged, and
                            // it is already 0 because Territory holds it there.
                            currentScoringType--;

                            if (currentScoringType < 0)
                                currentScoringType = 1;
                            else
                                currentCompensationPoints = 0;
                            break;
                        case 4:
                            if (currentScoringType == 0)
                                currentCompensationPoints = 0;
                            else
                            {
                                // Under Area, 0 wraps to 1; with only two values this toggles just
                                // like the forward step.
                                currentCompensationPoints--;

                                if (currentCompensationPoints < 0)
                                    currentCompensationPoints = 1;
                            }
                            break;
                        case 5:
                            // 0 wraps to 10, the last komi entry.
                            currentKomiPoints--;

                            if (currentKomiPoints < 0)
                                currentKomiPoints = 10;
                            break;

                    }//end switch

                }//end if

                // Recomputed every pass after the changes above, so a board change made in this
                // same frame already sets the handicap limit. 7 x 7 allows none, 9 x 9 up to 4, 13
                // x 13 up to 5 and 19 x 19 up to 9.
                switch (currentBoardSizes)
                {
                    case 0:
                        currentMaximumHandicaps = 0;
                        break;
                    case 1:
                        currentMaximumHandicaps = 4;
                        break;
                    case 2:
                        currentMaximumHandicaps = 5;
                        break;
                    case 3:
                        currentMaximumHandicaps = 9;
                        break;

                }//end switch

                // Clamps rather than resets. Going from 19 x 19 with 7 stones to 9 x 9 leaves 4
                // stones, and on 7 x 7 any value becomes 0.
                if (currentHandicaps > currentMaximumHandicaps)
                    currentHandicaps = currentMaximumHandicaps;

                #endregion

            }//end if

        }//end HandleInput()

        /// <summary>
        /// Draws the whole screen in one SpriteBatch pass: title, cursor, rows, their values, the
        /// colour legend, the board preview and the button hints. Labels and values share a
        /// 50-pixel row pitch from y = 300. The values appear only once the transition has
        /// finished.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            int x = 0,
                y = 0;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // A white tint faded with the screen transition, used for images and the highlighted
            // row; textColor applies the same fade to black for ordinary text.
            Color color = new Color(255f, 255f, 255f, TransitionAlpha);
            Color textColor = new Color(0f, 0f, 0f, TransitionAlpha);

            // Left edge and top of the first menu row; row i is drawn at y = 300 + 50 * i.
            Vector2 position = new Vector2(135, 300);

            spriteBatch.Begin();

            #region Write_Title

            // The right half starts at x = 176 plus the left half's width, so the two images join
            // whatever their sizes.
            spriteBatch.Draw(textureTitleLeft, new Vector2(176, 80), color);
            spriteBatch.Draw(textureTitleRight, new Vector2(176 + textureTitleLeft.Width, 80), color);

            #endregion

            // y starts at 300, the same y as the first menu row. Each value row below
            // is drawn 50 pixels lower, so it lines up with its label.
            x = 30;
            y += 300;

            #region Draw_Cursor

            // The cursor is drawn only while the screen is Active, so during a transition no
            // cursor appears. The -9 offset lifts it slightly above the text row; row 2, for
            // example, puts it at y = 391.
            if (ScreenState == ScreenState.Active)
                spriteBatch.Draw(textureCursor, new Vector2(30, 300 + 50 * selectedEntry - 9), color);

            #endregion

            x += 98;

            #region Draw_Menu_Items

            for (int i = 0; i < menuItems.Length; i++)
            {
                // While the screen is transitioning every row is black. Only once it is fully on
                // does the selected row switch to the white tint.
                if (TransitionPosition == 0)
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(position.X, position.Y + 50 * i), (i == selectedEntry) ? color : textColor);
                else
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(position.X, position.Y + 50 * i), textColor);

            }//end for

            #endregion

            #region Draw_Option_Values

            // Each value is right-aligned to x = 755 by subtracting its measured width, so a value
            // 120 pixels wide starts at x = 635. The selected row's value is drawn in blue.
            if (TransitionPosition == 0)
            {
                x = 755 - (int)(fontMenu.MeasureString(blackStone[currentBlackStone]).X);
                spriteBatch.DrawString(fontMenu, blackStone[currentBlackStone], new Vector2(x, y), (selectedEntry == 0) ? Color.Blue : Color.Black);

                x = 755 - (int)(fontMenu.MeasureString(boardSizes[currentBoardSizes]).X);
                spriteBatch.DrawString(fontMenu, boardSizes[currentBoardSizes], new Vector2(x, y + 50), (selectedEntry == 1) ? Color.Blue : Color.Black);

                // Handicap has no label array, so its count is printed as a number.
                x = 755 - (int)(fontMenu.MeasureString(currentHandicaps.ToString()).X);
                spriteBatch.DrawString(fontMenu, currentHandicaps.ToString(), new Vector2(x, y + 100), (selectedEntry == 2) ? Color.Blue : Color.Black);

                x = 755 - (int)(fontMenu.MeasureString(scoringTypes[currentScoringType]).X);
                spriteBatch.DrawString(fontMenu, scoringTypes[currentScoringType], new Vector2(x, y + 150), (selectedEntry == 3) ? Color.Blue : Color.Black);

                x = 755 - (int)(fontMenu.MeasureString(compensationPoints[currentCompensationPoints]).X);
                spriteBatch.DrawString(fontMenu, compensationPoints[currentCompensationPoints], new Vector2(x, y + 200), (selectedEntry == 4) ? Color.Blue : Color.Black);

                x = 755 - (int)(fontMenu.MeasureString(komiPoints[currentKomiPoints]).X);
                spriteBatch.DrawString(fontMenu, komiPoints[currentKomiPoints], new Vector2(x, y + 250), (selectedEntry == 5) ? Color.Blue : Color.Black);

            }//end if

            #endregion

            x = 128;
            y += 364;

            #region Color_Chooser_Codes

            // In the legend the black stone image sits at y = 80 and the white one at y = 150; the
            // names are drawn 17 pixels lower, beside each stone.
            spriteBatch.Draw(textureBlackStone, new Vector2(700, 80), color);
            spriteBatch.Draw(textureWhiteStone, new Vector2(700, 150), color);

            // Choice 0 puts the first player beside black and the second beside white, choice 1
            // swaps them, and choice 2 (Random) shows a question mark for both.
            switch (currentBlackStone)
            {
                case 0:
                    spriteBatch.DrawString(fontInfo, blackStone[0], new Vector2(770, 97), textColor);
                    spriteBatch.DrawString(fontInfo, blackStone[1], new Vector2(770, 167), textColor);
                    break;
                case 1:
                    spriteBatch.DrawString(fontInfo, blackStone[1], new Vector2(770, 97), textColor);
                    spriteBatch.DrawString(fontInfo, blackStone[0], new Vector2(770, 167), textColor);
                    break;
                case 2:
                    spriteBatch.DrawString(fontInfo, "?", new Vector2(770, 97), textColor);
                    spriteBatch.DrawString(fontInfo, "?", new Vector2(770, 167), textColor);
                    break;

            }//end switch

            #endregion

            #region Draw_Board_Handicaps

            // The preview board with its handicap stones, drawn to the right of the value column.
            Draw_Board(spriteBatch, color);

            #endregion

            // Compares string values. While no second pad is active, the placeholder in
            // blackStone[1] differs from the null Name, so the X hint is shown. After activation
            // both hold the same name and the hint is hidden.
            if (blackStone[1] != Go.ControllerTwo.Name)
            {
                #region Second_Controller_Codes

                // The glyph is a button icon from fontButtons, drawn at 65% size in the white
                // tint, with its label beside it.
                spriteBatch.DrawString(fontButtons, "&", new Vector2(780, 490), color, 0, Vector2.Zero, .65f, SpriteEffects.None, 1);
                spriteBatch.DrawString(fontInfo, "Activate Second Controller", new Vector2(835, 537), textColor);

                #endregion

            }//end if

            #region Start_Game_Codes

            // The start hint is always shown, 60 pixels below the position of the
            // second-controller hint.
            spriteBatch.DrawString(fontButtons, "%", new Vector2(780, 550), color, 0, Vector2.Zero, .65f, SpriteEffects.None, 1);
            spriteBatch.DrawString(fontInfo, "Start Game", new Vector2(835, 597), textColor);

            #endregion

            spriteBatch.End();

        }//end Draw()

        #endregion

        #region Screen_Specific_Methods

        /// <summary>
        /// Draws the chosen board image scaled down with 5 pixels cropped from every side, then
        /// overlays the current handicap at fixed stone positions for that board. Each size has its
        /// own origin and scale; 19 x 19, for example, is drawn at a quarter scale from (765, 215).
        /// A handicap of 0 matches no case, so the board is drawn bare, and 7 x 7 never shows
        /// stones because its limit is 0.
        /// </summary>
        public void Draw_Board(SpriteBatch spriteBatch, Color color)
        {
            if (currentBoardSizes == 0)
                spriteBatch.Draw(texture7, new Vector2(800, 250), new Rectangle(5, 5, texture7.Width - 10, texture7.Height - 10), color, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);

            else if (currentBoardSizes == 1)
            {
                // The source rectangle starts at (5, 5) and is 10 pixels smaller in each
                // dimension, which trims 5 pixels from each edge before the 0.4 scale is applied.
                spriteBatch.Draw(texture9, new Vector2(798, 248), new Rectangle(5, 5, texture9.Width - 10, texture9.Height - 10), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);

                // Stones are added corner by corner: 2 places two opposite corners, 3 adds a third
                // corner and 4 fills all four. The cases stop at this board's limit of 4.
                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;

                }//end switch

            }//end else if
            else if (currentBoardSizes == 2)
            {
                spriteBatch.Draw(texture13, new Vector2(790, 240), new Rectangle(5, 5, texture13.Width - 10, texture13.Height - 10), color, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);

                // Same corner order as 9 x 9, with case 5 adding a centre stone at (896, 346). The
                // cases stop at this board's limit of 5.
                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 5:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(896, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;

                }//end switch

            }//end else if
            else if (currentBoardSizes == 3)
            {
                spriteBatch.Draw(texture19, new Vector2(765, 215), new Rectangle(5, 5, texture19.Width - 10, texture19.Height - 10), color, 0, Vector2.Zero, .25f, SpriteEffects.None, 0);

                // Nine positions on a 3 by 3 grid, with x at 807, 897 or 987 and y at 256, 346 or
                // 436. The corners come first, then 5 adds the centre, 6 swaps the centre for the
                // left and right middle points, 7 adds the centre back, 8 swaps it for the top and
                // bottom middle points, and 9 uses all nine.
                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 5:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 6:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 7:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 8:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;
                    case 9:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, .4f, SpriteEffects.None, 0);
                        break;

                }//end switch

            }//end if

        }//end Draw_Board()

        /// <summary>
        /// Writes a short explanation of the current scoring system and komi at x = 800, starting
        /// at y = 450 with 20 pixels between lines. Territory and Area each get five lines; the
        /// komi note takes one line for index 0 and two lines otherwise.
        /// </summary>
        public void Draw_Scoring_Info(SpriteBatch spriteBatch, Color color, Color color2)
        {
            if (currentScoringType == 0)
            {
                spriteBatch.DrawString(fontInfo, "In TERRITORY scoring system, points are awarded", new Vector2(800, 450), color);
                spriteBatch.DrawString(fontInfo, "for capturing stones and all empty intersections", new Vector2(800, 470), color);
                spriteBatch.DrawString(fontInfo, "enclosed at the end of the game.", new Vector2(800, 490), color);

                spriteBatch.DrawString(fontInfo, "WHITE is given no compensation for BLACK's", new Vector2(800, 510), color);
                spriteBatch.DrawString(fontInfo, " handicap.", new Vector2(800, 530), color);

            }//end if
            else if (currentScoringType == 1)
            {
                spriteBatch.DrawString(fontInfo, "In AREA scoring system, points are awarded", new Vector2(800, 450), color);
                spriteBatch.DrawString(fontInfo, "for enclosed empty intersections and stones on the", new Vector2(800, 470), color);
                spriteBatch.DrawString(fontInfo, "board, but not for stones that have been captured.", new Vector2(800, 490), color);

                spriteBatch.DrawString(fontInfo, "WHITE is given compensation for BLACK's handicap.", new Vector2(800, 510), color);
                spriteBatch.DrawString(fontInfo, "(total handicap stones - 1)", new Vector2(800, 530), color);

            }//end else if

            // Index 0 is the 0.0 entry, so only it gets the no-komi sentence; every other index
            // gets the two-line note.
            if (currentKomiPoints == 0)
                spriteBatch.DrawString(fontInfo, "No Komi points will be granted to WHITE.", new Vector2(800, 550), color);
            else if (currentKomiPoints > 0)
            {
                spriteBatch.DrawString(fontInfo, "WHITE will be granted Komi points for allowing", new Vector2(800, 550), color);
                spriteBatch.DrawString(fontInfo, "BLACK to play first.", new Vector2(800, 570), color);

            }//end

        }//end Draw_Scoring_Info()

        /// <summary>
        /// Helper returns the name of a gamer.
        /// </summary>
        string getGamertag(PlayerIndex player)
        {
            // Gamer.SignedInGamers is indexed by pad. An empty slot yields null and a fallback
            // label built from the enum name, so PlayerIndex.Two gives "Player Two".
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            if (gamer == null)
                return "Player " + player;
            else
                return gamer.Gamertag;

        }//end getGamertag()

        #endregion
    }
}
