/*
 * Runs the pre-game setup screen for a game against the computer: the player picks who plays
 * black, board size, handicap, scoring, compensation, komi and AI level, then starts the game.
 * HandleInput is the only place the option indices change, and it keeps them in range and
 * consistent with each other (handicap limited by board size, compensation only with area
 * scoring). Draw and Draw_Board read those same index fields every frame to render the menu, a
 * preview board with handicap stones and the player names. Pressing start hands the indices and
 * names to a new SinglePlayer screen and removes this one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using static Go.Go;

namespace Go
{
    /// <summary>
    /// A menu screen whose whole state is a set of small integer indices into the string tables
    /// below; each index must stay inside its table's bounds, because Draw uses them directly as
    /// array subscripts.
    /// </summary>
    class SinglePlayerLaunch : GameScreen
    {
        /// <summary>
        /// Created lazily in LoadContent and released in UnloadContent, so every asset this screen
        /// loads has the screen's own lifetime.
        /// </summary>
        ContentManager content;

        SpriteFont fontMenu;
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;

        Texture2D textureTitleLeft;
        Texture2D textureTitleRight;

        Texture2D textureCursor;

        Texture2D texture7;
        Texture2D texture9;
        Texture2D texture13;
        Texture2D texture19;

        Texture2D textureBlackStone;
        Texture2D textureWhiteStone;

        /// <summary>
        /// Row of the highlighted menu entry, 0 through menuItems.Length - 1 (0..6); moving past
        /// either end wraps around to the other.
        /// </summary>
        int selectedEntry = 0;

        /// <summary>
        /// Row order matters: HandleInput's switch cases 0 to 5 and the exit check on 6 refer to
        /// these positions, and Draw places each row 50 pixels below the previous one.
        /// </summary>
        string[] menuItems = { "Black Stone:", "Board Size:", "Handicap:", "Scoring:", "Compensation Points:", "Komi:", "Exit Local Multiplayer" };
        /// <summary>
        /// Indexed by currentBlackStone: 0 puts the player on black, 1 puts the AI on black, 2
        /// leaves it random. Entries 0 and 1 are overwritten in the constructor, and they are also
        /// passed to SinglePlayerSetup as the two names.
        /// </summary>
        string[] blackStone = { "1", "", "Random" };
        /// <summary>
        /// The leading space on the two short sizes is part of the displayed text, which Draw
        /// measures to right-align the value.
        /// </summary>
        string[] boardSizes = { " 7 x 7", " 9 x 9", "13 x 13", "19 x 19" };
        string[] scoringTypes = { "Territory", "Area" };
        string[] compensationPoints = { "No", "Yes" };
        /// <summary>
        /// Eleven entries, so currentKomiPoints ranges over 0..10 and HandleInput wraps at exactly
        /// those bounds; adding or removing an entry means changing the 10s there too.
        /// </summary>
        string[] komiPoints = { "0.0", "0.5", "1.5", "2.5", "3.5", "4.5", "5.5", "6.5", "7.5", "8.5", "9.5" };

        /// <summary>
        /// Indices 0..2 into blackStone.
        /// </summary>
        int currentBlackStone = 0;
        /// <summary>
        /// Defaults to 3, the 19 x 19 board, which is why the handicap limit below starts at 9 to
        /// match.
        /// </summary>
        int currentBoardSizes = 3;
        /// <summary>
        /// Number of handicap stones, not an index. The value 1 is always skipped by HandleInput,
        /// so it is 0 or from 2 up to currentMaximumHandicaps.
        /// </summary>
        int currentHandicaps = 0;
        /// <summary>
        /// Recomputed from currentBoardSizes at the end of every active HandleInput call: 0, 4, 5
        /// or 9 for the four boards.
        /// </summary>
        int currentMaximumHandicaps = 9;
        int currentScoringType = 0;
        int currentCompensationPoints = 0;
        int currentKomiPoints = 0;

        /// <summary>
        /// Toggled by the X button between 0 and 1 and passed straight to SinglePlayerSetup; Draw
        /// picks the AI label from it.
        /// </summary>
        int aiLevel = 0;

        /// <summary>
        /// Both transitions take half a second. The name table is filled here instead of in the
        /// field initializer because the player's name comes from ControllerOne at construction
        /// time.
        /// </summary>
        public SinglePlayerLaunch()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Replaces the "1" placeholder so the menu and the game both show the controlling
            // player's name.
            blackStone[0] = ControllerOne.Name;
            blackStone[1] = "AI";
        }

        /// <summary>
        /// Assets load through this screen's own ContentManager; the null check means a second call
        /// reuses the existing manager instead of creating another.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            textureTitleLeft = content.Load<Texture2D>("Textures/Titles/G");
            textureTitleRight = content.Load<Texture2D>("Textures/Titles/O");

            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");

            texture7 = content.Load<Texture2D>("Textures/Boards/7x7");
            texture9 = content.Load<Texture2D>("Textures/Boards/9x9");
            texture13 = content.Load<Texture2D>("Textures/Boards/13x13");
            texture19 = content.Load<Texture2D>("Textures/Boards/19x19");

            textureBlackStone = content.Load<Texture2D>("Textures/GameItems/BlackStone");
            textureWhiteStone = content.Load<Texture2D>("Textures/GameItems/WhiteStone");

            // Starts the menu music as soon as the screen's assets are ready.
            ScreenManager.PlaySong(0);
        }

        /// <summary>
        /// Unloading the manager releases every font and texture loaded in LoadContent, so none of
        /// those fields may be drawn after this runs.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Refreshes the player's presence each frame before the base class runs its transition
        /// logic.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            ControllerOne.Update_Presence((GamerPresenceMode)44);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Input is only processed while the screen is fully active. Order inside is: controller
        /// check, start or back, the X toggle, menu movement, then value changes, and finally the
        /// handicap limit is brought in line with the board size.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (ScreenState == ScreenState.Active)
            {
                // If the first player's pad has dropped out, a message box asking to reconnect is
                // pushed on top of this screen.
                if (!input.GamePadWasConnected[(int)ControllerOne.PlayerIndex])
                {
                    // PlayerIndex is zero-based, so PlayerIndex.Two gives 1 + 1 = 2 and the text
                    // reads "Controller 2".
                    int playerNumber = (int)ControllerOne.PlayerIndex + 1;
                    MessageBoxScreen controlDisconnectErrorMenu = new MessageBoxScreen("Controller " + playerNumber + " was disconnected." + "\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                    ScreenManager.AddScreen(controlDisconnectErrorMenu, ControllerOne.PlayerIndex);
                }

                PlayerIndex player;

                // Start launches the game with the current choices; nothing is validated here
                // beyond the trial check, because HandleInput already keeps every index in range.
                if (input.IsGameStart(ControllingPlayer, out player))
                {
                    bool trialError = false;

                    // Outside the trial every board may be used; during the trial only indices 0
                    // and 1 (7 x 7 and 9 x 9) pass.
                    if (!Guide.IsTrialMode)
                        trialError = false;
                    else
                    {
                        // With the default index 3, starting in trial mode shows this box until
                        // the player steps the board size down to 1 or 0.
                        if(currentBoardSizes > 1)
                        {
                            trialError = true;
                            ScreenManager.AddScreen(new MessageBoxScreen("Only 7x7 and 9x9 boards can be" + "\n" + "played during the trial.", "Trial Mode", MessageBoxScreen.MessageBoxType.OkayOnly), player);
                        }
                    }

                    if (!trialError)
                    {
                        SinglePlayer singlePlayerScreen = new SinglePlayer();

                        // Indices, not values, are passed: board index, handicap stone count,
                        // scoring and compensation indices and the komi index, followed by the two
                        // name entries and the AI level.
                        singlePlayerScreen.SinglePlayerSetup(currentBlackStone, currentBoardSizes, currentHandicaps, currentScoringType, currentCompensationPoints, currentKomiPoints,
                            blackStone[0], blackStone[1], aiLevel);

                        ScreenManager.AddScreen(singlePlayerScreen, player);

                        // Removing this screen does not end the method; the remaining input checks
                        // still run for this call.
                        ScreenManager.RemoveScreen(this);
                    }
                }

                else if (input.IsGameBack(ControllingPlayer, out player))
                {
                    // Back closes the setup screen without starting a game.
                    ScreenManager.RemoveScreen(this);
                }

                // Handle AI Level
                if (input.IsNewButtonPress(Buttons.X, null, out player))
                {
                    // Cycles 0, 1, 0, ...; the reset happens as soon as the value passes 1.
                    aiLevel++;

                    if (aiLevel > 1)
                    {
                        aiLevel = 0;
                    }
                }

                // Handle Main Setup
                if (input.IsMenuUp(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();

                    selectedEntry--;

                    // Wraps from the first row to the last, so pressing up on row 0 selects row 6.
                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;
                }

                if (input.IsMenuDown(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();

                    selectedEntry++;

                    // Wraps from the last row back to the first.
                    if (selectedEntry >= menuItems.Length)
                        selectedEntry = 0;
                }

                // A steps the highlighted value forward exactly like Right; because of the else-if
                // chain, A wins if both are pressed in the same frame.
                if (input.IsButtonPressed_A(ControllingPlayer))
                {
                    // Row 6 closes the screen. Execution then falls through to the change sound
                    // and the switch, which has no case for 6, so no value changes.
                    if (selectedEntry == 6)
                    {
                        ScreenManager.Sound_Click.Play();

                        ScreenManager.RemoveScreen(this);
                    }

                    ScreenManager.Sound_Change.Play();

                    switch (selectedEntry)
                    {
                        case 0:
                            currentBlackStone++;
                            if (currentBlackStone > 2) currentBlackStone = 0;
                            break;
                        case 1:
                            currentBoardSizes++;
                            if (currentBoardSizes > 3) currentBoardSizes = 0;
                            break;
                        case 2:
                            // Stepping forward from 0 goes straight to 2 because one handicap
                            // stone is never offered. On a board whose limit is 0 (7 x 7) the
                            // value goes 0, 1, 2 and then resets to 0, so it stays 0.
                            currentHandicaps++;
                            if (currentHandicaps == 1) currentHandicaps = 2;
                            if (currentHandicaps > currentMaximumHandicaps) currentHandicaps = 0;
                            break;
                        case 3:
                            // Wrapping from area back to territory also clears compensation, since
                            // compensation is only allowed with area scoring.
                            currentScoringType++;
                            if (currentScoringType > 1)
                            {
                                currentScoringType = 0;
                                currentCompensationPoints = 0;
                            }
                            break;
                        case 4:
                            // With territory scoring compensation is forced to 0 and cannot be
                            // switched on; with area scoring it toggles between 0 and 1.
                            if (currentScoringType == 0)
                            {
                                currentCompensationPoints = 0;
                            }
                            else
                            {
                                currentCompensationPoints++;
                                if (currentCompensationPoints > 1) currentCompensationPoints = 0;
                            }
                            break;
                        case 5:
                            currentKomiPoints++;
                            if (currentKomiPoints > 10) currentKomiPoints = 0;
                            break;
                    }
                }

                else if (input.IsButtonPressed_Right(ControllingPlayer))
                {
                    // Same stepping rules as the A button above, applied when Right is pressed
                    // instead.
                    ScreenManager.Sound_Change.Play();

                    switch (selectedEntry)
                    {
                        case 0:
                            currentBlackStone++;
                            if (currentBlackStone > 2) currentBlackStone = 0;
                            break;
                        case 1:
                            currentBoardSizes++;
                            if (currentBoardSizes > 3) currentBoardSizes = 0;
                            break;
                        case 2:
                            currentHandicaps++;
                            if (currentHandicaps == 1) currentHandicaps = 2;
                            if (currentHandicaps > currentMaximumHandicaps) currentHandicaps = 0;
                            break;
                        case 3:
                            currentScoringType++;
                            if (currentScoringType > 1)
                            {
                                currentScoringType = 0;
                                currentCompensationPoints = 0;
                            }
                            break;
                        case 4:
                            if (currentScoringType == 0)
                            {
                                currentCompensationPoints = 0;
                            }
                            else
                            {
                                currentCompensationPoints++;
                                if (currentCompensationPoints > 1) currentCompensationPoints = 0;
                            }
                            break;
                        case 5:
                            currentKomiPoints++;
                            if (currentKomiPoints > 10) currentKomiPoints = 0;
                            break;
                    }
                }

                else if (input.IsButtonPressed_Left(ControllingPlayer))
                {
                    // Left steps every value backward, wrapping from the lowest index to the
                    // highest.
                    ScreenManager.Sound_Change.Play();

                    switch (selectedEntry)
                    {
                        case 0:
                            currentBlackStone--;
                            if (currentBlackStone < 0) currentBlackStone = 2;
                            break;
                        case 1:
                            currentBoardSizes--;
                            if (currentBoardSizes < 0) currentBoardSizes = 3;
                            break;
                        case 2:
                            // Stepping back from 2 lands on 1, which is then turned into 0, so the
                            // sequence on a 9 x 9 board is 4, 3, 2, 0, then wraps to 4.
                            currentHandicaps--;
                            if (currentHandicaps == 1) currentHandicaps = 0;
                            if (currentHandicaps < 0) currentHandicaps = currentMaximumHandicaps;
                            break;
                        case 3:
                            currentScoringType--;
                            // Moving back from territory (0) wraps to area and keeps compensation
                            // as it was; moving back from area lands on territory, and
                            // compensation is cleared to keep it off for territory scoring.
                            if (currentScoringType < 0) currentScoringType = 1;
                            else currentCompensationPoints = 0;
                            break;
                        case 4:
                            // Same rule as forward: compensation only changes under area scoring.
                            if (currentScoringType == 0)
                            {
                                currentCompensationPoints = 0;
                            }
                            else
                            {
                                currentCompensationPoints--;
                                if (currentCompensationPoints < 0) currentCompensationPoints = 1;
                            }
                            break;
                        case 5:
                            currentKomiPoints--;
                            if (currentKomiPoints < 0) currentKomiPoints = 10;
                            break;
                    }
                }

                // Each board index has its own handicap limit: 7 x 7 allows none, 9 x 9 up to 4,
                // 13 x 13 up to 5 and 19 x 19 up to 9. Draw_Board has stone positions for exactly
                // those counts.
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
                }

                // Runs after any board change so the handicap never exceeds the new limit. For
                // example, 9 stones on 19 x 19 followed by a change to 9 x 9 leaves the limit at
                // 4, so the handicap becomes 4.
                if (currentHandicaps > currentMaximumHandicaps) currentHandicaps = currentMaximumHandicaps;
            }
        }

        /// <summary>
        /// Draws the title, the menu labels, the right-aligned values, the black/white name
        /// pairing, the board preview and the button hints in one sprite batch, using the same
        /// index fields HandleInput maintains.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            int x = 0;
            int y = 0;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Covers the whole viewport.
            Rectangle fullScreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // These colors carry the transition alpha so the title and labels fade in and out with
            // the screen.
            Color white = new Color(255, 255, 255, TransitionAlpha);
            Color black = new Color(0, 0, 0, TransitionAlpha);

            // Menu labels start here and step down 50 pixels per row; the value column below uses
            // the same 300 and 50 so each value sits on its label's row.
            Vector2 textPosition = new Vector2(135, 300);

            spriteBatch.Begin();

            // The title's left half is drawn at a fixed point; the right half is placed next to it
            // in the following call.
            spriteBatch.Draw(textureTitleLeft, new Vector2(176, 80), white);
            // The second title texture is placed directly after the first, using the first's width
            // as the offset, so the two halves join edge to edge.
            spriteBatch.Draw(textureTitleRight, new Vector2(176 + textureTitleLeft.Width, 80), white);

            x = 30;
            y += 300;

            if (ScreenState == ScreenState.Active)
            {
                // The cursor is only drawn while the screen is active. It is moved 9 pixels above
                // the row's text: selectedEntry 2 puts it at 300 + 100 - 9 = 391.
                spriteBatch.Draw(textureCursor, new Vector2(30, 300 + 50 * selectedEntry - 9), white);
            }

            x += 98;

            for (int i = 0; i < menuItems.Length; i++)
            {
                // Only once the transition has finished does the selected label turn white; during
                // a transition every label is drawn black.
                if(TransitionPosition == 0)
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(textPosition.X, textPosition.Y + 50 * i), i == selectedEntry ? white : black);
                else
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(textPosition.X, textPosition.Y + 50 * i), black);
            }

            // Values are drawn only when the screen is fully on. They use fixed colors instead of
            // the faded ones, with blue marking the selected row.
            if (TransitionPosition == 0)
            {
                // Right-aligns each value at x = 755 by subtracting its measured width: a
                // 120-pixel-wide string starts at 635 and ends at 755.
                x = 755 - (int)fontMenu.MeasureString(blackStone[currentBlackStone]).X;
                spriteBatch.DrawString(fontMenu, blackStone[currentBlackStone], new Vector2(x, y), selectedEntry == 0 ? Color.Blue : Color.Black);

                x = 755 - (int)fontMenu.MeasureString(boardSizes[currentBoardSizes]).X;
                spriteBatch.DrawString(fontMenu, boardSizes[currentBoardSizes], new Vector2(x, y + 50), selectedEntry == 1 ? Color.Blue : Color.Black);

                x = 755 - (int)fontMenu.MeasureString(currentHandicaps.ToString()).X;
                spriteBatch.DrawString(fontMenu, currentHandicaps.ToString(), new Vector2(x, y + 100), selectedEntry == 2 ? Color.Blue : Color.Black);

                x = 755 - (int)fontMenu.MeasureString(scoringTypes[currentScoringType]).X;
                spriteBatch.DrawString(fontMenu, scoringTypes[currentScoringType], new Vector2(x, y + 150), selectedEntry == 3 ? Color.Blue : Color.Black);

                x = 755 - (int)fontMenu.MeasureString(compensationPoints[currentCompensationPoints]).X;
                spriteBatch.DrawString(fontMenu, compensationPoints[currentCompensationPoints], new Vector2(x, y + 200), selectedEntry == 4 ? Color.Blue : Color.Black);

                x = 755 - (int)fontMenu.MeasureString(komiPoints[currentKomiPoints]).X;
                spriteBatch.DrawString(fontMenu, komiPoints[currentKomiPoints], new Vector2(x, y + 250), selectedEntry == 5 ? Color.Blue : Color.Black);
            }

            //Draw Right Text
            x = 128;
            y += 364;

            // Fixed black and white stone icons; the names drawn beside them at x = 770 show who
            // plays which colour.
            spriteBatch.Draw(textureBlackStone, new Vector2(700, 80), white);
            spriteBatch.Draw(textureWhiteStone, new Vector2(700, 150), white);

            // Index 0 puts the player's name by the black stone and "AI" by the white one; index 1
            // swaps them; index 2 shows "?" for both because the colours are decided later.
            switch (currentBlackStone)
            {
                case 0:
                    spriteBatch.DrawString(fontInfo, blackStone[0], new Vector2(770, 97), black);
                    spriteBatch.DrawString(fontInfo, blackStone[1], new Vector2(770, 167), black);
                    break;
                case 1:
                    spriteBatch.DrawString(fontInfo, blackStone[1], new Vector2(770, 97), black);
                    spriteBatch.DrawString(fontInfo, blackStone[0], new Vector2(770, 167), black);
                    break;
                case 2:
                    spriteBatch.DrawString(fontInfo, "?", new Vector2(770, 97), black);
                    spriteBatch.DrawString(fontInfo, "?", new Vector2(770, 167), black);
                    break;
            }

            // The preview board and handicap stones use the faded white so they fade with the
            // transition.
            Draw_Board(spriteBatch, white);

            // Glyphs from the buttons font, drawn at 65% scale next to the AI level and Start Game
            // labels.
            spriteBatch.DrawString(fontButtons, "&", new Vector2(780, 490), white, 0.0f, Vector2.Zero, 0.65f, SpriteEffects.None, 1.0f);

            // The label is chosen from aiLevel; HandleInput only produces 0 and 1.
            if (aiLevel == 0)
            {
                spriteBatch.DrawString(fontInfo, "AI:  Really Easy", new Vector2(835, 537), black);
            }
            else if (aiLevel == 1)
            {
                spriteBatch.DrawString(fontInfo, "AI:  More Thoughtful", new Vector2(835, 537), black);
            }
            else if (aiLevel == 2)
            {
                spriteBatch.DrawString(fontInfo, "AI:  A Bit Better", new Vector2(835, 537), black);
            }

            // Second button glyph, at the same scale, beside the start label.
            spriteBatch.DrawString(fontButtons, "%", new Vector2(780, 550), white, 0.0f, Vector2.Zero, 0.65f, SpriteEffects.None, 1.0f);

            spriteBatch.DrawString(fontInfo, "Start Game", new Vector2(835, 597), black);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws a scaled preview of the selected board with the current handicap stones on it.
        /// Only one of the four size blocks matches any given board index.
        /// </summary>
        public void Draw_Board(SpriteBatch spriteBatch, Color color)
        {
            if (currentBoardSizes == 0)
            {
                // The source rectangle trims 5 pixels from every edge of the board texture before
                // scaling it to half size. For example, a 400-pixel-wide texture would be cropped
                // to 390 and drawn 195 wide.
                spriteBatch.Draw(texture7, new Vector2(800, 250), new Rectangle(5, 5, texture7.Width - 10, texture7.Height - 10), color, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            }

            if (currentBoardSizes == 1)
            {
                // Smaller boards get larger scales (0.5, 0.4, 0.3, 0.25) so the previews come out
                // at similar on-screen sizes. Handicap stones are always drawn at 0.4.
                spriteBatch.Draw(texture9, new Vector2(798, 248), new Rectangle(5, 5, texture9.Width - 10, texture9.Height - 10), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);

                // Each case repeats the stones of the previous case and adds more. Counts 0 and 1
                // draw nothing, and on this board no count above 4 is reachable because of the
                // limit set in HandleInput.
                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(944, 394), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(848, 298), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                }
            }

            if (currentBoardSizes == 2)
            {
                // Board index 2 allows up to 5 handicap stones: the four corners of the 9 x 9 case
                // plus one in the centre (896, 346) for 5.
                spriteBatch.Draw(texture13, new Vector2(790, 240), new Rectangle(5, 5, texture13.Width - 10, texture13.Height - 10), color, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);

                // Stone coordinates sit at fixed pixel spots that match this board's position and
                // 0.3 scale. Moving or rescaling the board means changing every coordinate in
                // these cases.
                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 5:
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(950, 400), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(842, 292), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(896, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                }
            }

            if (currentBoardSizes == 3)
            {
                // Board index 3 is drawn at quarter scale. Its handicap points form a 3 x 3 grid
                // at x = 807, 897, 987 and y = 256, 346, 436.
                spriteBatch.Draw(texture19, new Vector2(765, 215), new Rectangle(5, 5, texture19.Width - 10, texture19.Height - 10), color, 0, Vector2.Zero, 0.25f, SpriteEffects.None, 0);

                // Two to five stones fill the corners and then the centre.
                switch (currentHandicaps)
                {
                    case 2:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 3:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 4:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    case 5:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    // Six stones replace the centre with the left and right middle points.
                    case 6:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    // Seven stones are the six-stone layout plus the centre.
                    case 7:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    // Eight stones use the six-stone layout plus the top and bottom middle points,
                    // again without the centre.
                    case 8:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                    // Nine stones fill the whole 3 x 3 grid.
                    case 9:
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(987, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(807, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 256), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 436), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(textureBlackStone, new Vector2(897, 346), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), color, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                        break;
                }
            }
        }

        public void Draw_Scoring_Info(SpriteBatch spriteBatch, Color color, Color color2)
        {
            //Draw Side Text
            if (currentScoringType == 0)
            {
                // Territory explanation, shown for scoring index 0.
                spriteBatch.DrawString(fontInfo, "In TERRITORY scoring system, points are awarded", new Vector2(800, 450), color);
                spriteBatch.DrawString(fontInfo, "for capturing stones and all empty intersections", new Vector2(800, 470), color);
                spriteBatch.DrawString(fontInfo, "enclosed at the end of the game.", new Vector2(800, 490), color);
                spriteBatch.DrawString(fontInfo, "WHITE is given no compensation for BLACK's", new Vector2(800, 510), color);
                spriteBatch.DrawString(fontInfo, " handicap.", new Vector2(800, 530), color);
            }
            else if (currentScoringType == 1)
            {
                // Area explanation, shown for scoring index 1.
                spriteBatch.DrawString(fontInfo, "In AREA scoring system, points are awarded", new Vector2(800, 450), color);
                spriteBatch.DrawString(fontInfo, "for enclosed empty intersections and stones on the", new Vector2(800, 470), color);
                spriteBatch.DrawString(fontInfo, "board, but not for stones that have been captured.", new Vector2(800, 490), color);
                spriteBatch.DrawString(fontInfo, "WHITE is given compensation for BLACK's handicap.", new Vector2(800, 510), color);
                spriteBatch.DrawString(fontInfo, "(total handicap stones - 1)", new Vector2(800, 530), color);
            }

            //Draw Bottom Text
            if (currentKomiPoints == 0)
            {
                // Komi index 0 is the "0.0" entry, so no komi is mentioned.
                spriteBatch.DrawString(fontInfo, "No Komi points will be granted to WHITE.", new Vector2(800, 550), color);
            }
            else if (currentKomiPoints > 0)
            {
                // Every other index, 1 to 10, shares this text; the actual value is not printed
                // here.
                spriteBatch.DrawString(fontInfo, "WHITE will be granted Komi points for allowing", new Vector2(800, 550), color);
                spriteBatch.DrawString(fontInfo, "BLACK to play first.", new Vector2(800, 570), color);
            }
        }

        /// <summary>
        /// Returns the gamertag of whoever is signed in on the given controller slot, or a generic
        /// label when no one is.
        /// </summary>
        private string getGamertag(PlayerIndex player)
        {
            // SignedInGamers is indexed by controller slot and yields null when nobody is signed
            // in there.
            SignedInGamer signedInGamer = Gamer.SignedInGamers[player];

            // The enum's name is appended as text, so PlayerIndex.One produces "Player One".
            if (signedInGamer == null)
                return "Player " + player;

            return signedInGamer.Gamertag;
        }
    }
}
