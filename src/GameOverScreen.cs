/*
 * Shows the end-of-game scoring for a Go match and a two-entry menu. The constructor stores the
 * tallies, LoadContent loads fonts and textures through a screen-owned ContentManager, and
 * UnloadContent releases them. HandleInput moves the selection, and on confirm it calls
 * CloseGameOverScreen, which removes the last two or three screens from the ScreenManager's list.
 * Draw renders the title and menu, then calls Draw_Scoring_Info. That method computes each side's
 * final score under one of two scoring systems, formats the game time, names the winner and sets
 * controller one's presence on every Draw call.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Go
{
    /// <summary>
    /// The game over screen shows the final scoring once a game has ended.
    /// </summary>
    internal class GameOverScreen : GameScreen
    {
        #region Fields

        ContentManager content;

        SpriteFont fontMenu;
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;

        Texture2D textureGame;
        Texture2D textureOver;
        Texture2D textureCursor;
        Texture2D textureBlackStone;
        Texture2D textureWhiteStone;

		/// <summary>
		/// Index into menuItems. HandleInput wraps it at both ends, so it stays within
		/// 0..menuItems.Length-1.
		/// </summary>
		int selectedEntry = 0;
        /// <summary>
        /// The order matters: index 0 reviews the board and index 1 exits, matching the switch in
        /// HandleInput and the cursor row in Draw.
        /// </summary>
        string[] menuItems = { "Review Board", "Exit Game" };

        string blackPlayer = "";
        string whitePlayer = "";
        int blackCaps = 0;
        int blackStones = 0;
        int blackTerritory = 0;
        int whiteCaps = 0;
        int whiteStones = 0;
        int whiteTerritory = 0;
        /// <summary>
        /// Added to White's total only under scoring system 1.
        /// </summary>
        int whiteComp = 0;
        /// <summary>
        /// Added to White's total under both scoring systems.
        /// </summary>
        float whiteKomi = 0.0f;
        /// <summary>
        /// With 0, the score counts captures plus territory. With 1, it counts stones on the board
        /// plus territory. With any other value, both finals stay 0.0 and Draw_Scoring_Info reports
        /// a tie.
        /// </summary>
        int scoringSystem;
        /// <summary>
        /// Elapsed game time in seconds, converted with TimeSpan.FromSeconds when drawn.
        /// </summary>
        float gameTimer = 0.0f;

        #endregion

        #region Constructor

        /// <summary>
        /// The parameter order differs from the field grouping: the territories and the scoring
        /// type come after the player names, so callers must pass them in that position.
        /// </summary>
        public GameOverScreen(int theBlackCaps, int theBlackStones, int theWhiteCaps, int theWhiteStones, int theWhiteComp, float theWhiteKomi, float theGameTime, string theBlackPlayer, string theWhitePlayer, int theBlackTerritory, int theWhiteTerritory, int scoringType)
        {
            // With zero transition times the screen appears and disappears at once, with no fade.
            this.TransitionOnTime = TimeSpan.FromSeconds(0.0);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.0);

            this.blackCaps = theBlackCaps;
            this.blackStones = theBlackStones;
            this.blackTerritory = theBlackTerritory;
            this.whiteCaps = theWhiteCaps;
            this.whiteStones = theWhiteStones;
            this.whiteTerritory = theWhiteTerritory;
            this.whiteComp = theWhiteComp;
            this.whiteKomi = theWhiteKomi;
            this.scoringSystem = scoringType;

            blackPlayer = theBlackPlayer;
            whitePlayer = theWhitePlayer;
            gameTimer = theGameTime;
        }

        #endregion

        #region Load/Update Content

        /// <summary>
        /// Load the content for this screen
        /// </summary>
        public override void LoadContent()
        {
            // The manager is created only once, so calling this again reuses the existing one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            textureGame = content.Load<Texture2D>("Textures/Titles/Game (Over)");            
            textureOver = content.Load<Texture2D>("Textures/Titles/Over");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");

            textureBlackStone = content.Load<Texture2D>("Textures/GameItems/BlackStone");
            textureWhiteStone = content.Load<Texture2D>("Textures/GameItems/WhiteStone");
        }

        /// <summary>
        /// Unload the content
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's own ContentManager.
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // This screen has no per-frame logic of its own beyond the base screen behaviour.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
			// Input is handled only while this screen is active, so the menu cannot move while
			// another screen has focus.
			if (this.ScreenState == ScreenState.Active)
			{
                // This reads ControllingPlayer.Value, so it needs a controlling player; a null
                // Nullable throws here.
                if (!input.GamePadWasConnected[(int)ControllingPlayer.Value])
                {
                    // The number shown comes from Go.ControllerOne's PlayerIndex plus one, for
                    // example PlayerIndex.Two gives "Controller 2".
                    int playerNum = (int)Go.ControllerOne.PlayerIndex + 1;
                    MessageBoxScreen messageBox = new MessageBoxScreen("Controller " + playerNum + " was disconnected." +
                        "\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);

                    ScreenManager.AddScreen(messageBox, ControllingPlayer);
                }

                if (input.IsMenuUp(ControllingPlayer))
                {
					ScreenManager.Sound_Move.Play();
                    // Moving up from the first entry wraps to the last: 0 - 1 = -1 becomes 1.
                    selectedEntry--;

                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;
                }

                if (input.IsMenuDown(ControllingPlayer))
                {
					ScreenManager.Sound_Move.Play();
                    // Moving down from the last entry wraps to the first: 1 + 1 = 2 becomes 0.
                    selectedEntry++;

                    if (selectedEntry >= menuItems.Length)
                        selectedEntry = 0;
                }

                // Both the A and Start buttons confirm the highlighted entry.
                if (input.IsButtonPressed_A(ControllingPlayer) || input.IsButtonPressed_Start(ControllingPlayer))
                {
					ScreenManager.Sound_Click.Play();

                    // "Review Board" closes two screens and "Exit Game" closes three; see
                    // CloseGameOverScreen.
                    switch (selectedEntry)
                    {
                        case 0:
                            CloseGameOverScreen(false);
                            break;
                        case 1:
                            CloseGameOverScreen(true);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes one snapshot of the screen list and removes entries counted from its end. It needs
        /// at least three screens to exit or two to review, or an index falls below zero. Because
        /// indices come from the snapshot, the earlier removals do not shift the later ones.
        /// </summary>
        public void CloseGameOverScreen(bool exitGame)
        {
            int firstToRemove = 0;
            GameScreen[] screens = ScreenManager.GetScreens();

            if (exitGame)
            {
                // For exitGame, this removes the top three screens. With five screens, for
                // example, indices 2, 3 and 4 are removed.
                firstToRemove = screens.Length - 3;
                ScreenManager.RemoveScreen(screens[firstToRemove]);
                ScreenManager.RemoveScreen(screens[firstToRemove + 1]);
                ScreenManager.RemoveScreen(screens[firstToRemove + 2]);
            }
            else
            {
                // For review, this removes only the top two screens, leaving the third from the
                // top in place.
                firstToRemove = screens.Length - 2;
                ScreenManager.RemoveScreen(screens[firstToRemove]);
                ScreenManager.RemoveScreen(screens[firstToRemove + 1]);
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            int x = 0, y = 0;
            // Make some handy references
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle safeArea = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // Both colours carry TransitionAlpha, so text and sprites fade together with the
            // screen's transition.
            Color white = new Color(255, 255, 255, TransitionAlpha);
            Color black = new Color(0, 0, 0, TransitionAlpha);

            spriteBatch.Begin();

            // Draw Title
            x = 176;
            y = 80;

            // The "Over" title image is placed immediately right of the "Game" image by offsetting
            // x by that texture's width.
            spriteBatch.Draw(textureGame, new Vector2(x, y), white);
            spriteBatch.Draw(textureOver, new Vector2(x + textureGame.Width, y), white);

            // Draw Menu items
            x = 30;
            // Menu rows start at y 330 and are spaced 60 pixels apart.
            y += 250;

            // The cursor sits 9 pixels above its row and only appears while the screen is active.
            // With entry 1 selected it is drawn at y 330 + 60 - 9 = 381.
            if (this.ScreenState == ScreenState.Active)
                spriteBatch.Draw(textureCursor, new Vector2(x, y + (60 * selectedEntry) - 9), white);
            x += 105;

            for (int i = 0; i < menuItems.Length; i++)
            {
                // The selected entry is drawn white only when the transition is fully complete;
                // otherwise every entry is drawn black.
                if(TransitionPosition == 0)
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + (60 * i)), (i == selectedEntry) ? white : black);
                else
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + (60 * i)), black);       
            }
            
            x = 128;
            y += 364;

            // The text colour is black; the white colour tints only the stone icons.
            Draw_Scoring_Info(spriteBatch, black, white);
            spriteBatch.End();
        }

        /// <summary>
        /// Labels are left-aligned at x 700. Black's values are right-aligned at x 943 and White's
        /// at x 1084, each by subtracting the string's measured width from that edge.
        /// </summary>
        public void Draw_Scoring_Info(SpriteBatch spriteBatch, Color color, Color color2)
        {
            float finalBlack = 0.0f;
            float finalWhite = 0.0f;

            // Under system 0, for example, Black with 5 captures and 20 territory scores 25. White
            // with 3 captures, 18 territory and 6.5 komi scores 27.5.
            if (scoringSystem == 0)
            {
                finalBlack = blackCaps + blackTerritory;
                finalWhite = whiteCaps + whiteTerritory + whiteKomi;
            }
            else if (scoringSystem == 1)
            {
                // Under system 1, White also gets the compensation, for example 40 stones + 18
                // territory + 2 compensation + 6.5 komi = 66.5.
                finalBlack = blackStones + blackTerritory;
                finalWhite = whiteStones + whiteTerritory + whiteComp + whiteKomi;
            }

            // The stone icons head the two value columns at x 890 for Black and x 1030 for White.
            spriteBatch.Draw(textureBlackStone, new Vector2(800 + 90, 80), color2);      
            spriteBatch.Draw(textureWhiteStone, new Vector2(800 + 230, 80), color2);

            spriteBatch.DrawString(fontInfo, "_______", new Vector2(800 + 90, 125), color);
            spriteBatch.DrawString(fontInfo, "_______", new Vector2(800 + 230, 125), color);

            spriteBatch.DrawString(fontInfo, "Player Names:", new Vector2(800 - 100, 145), color);
            spriteBatch.DrawString(fontInfo, blackPlayer, new Vector2((800 + 143) - fontInfo.MeasureString(blackPlayer.ToString()).X, 145), color);
            spriteBatch.DrawString(fontInfo, whitePlayer, new Vector2((800 + 284) - fontInfo.MeasureString(whitePlayer.ToString()).X, 145), color);

            spriteBatch.DrawString(fontInfo, "Stones in Play:", new Vector2(800 - 100, 175), color);
            spriteBatch.DrawString(fontInfo, blackStones.ToString(), new Vector2((800 + 143) - fontInfo.MeasureString(blackStones.ToString()).X, 175), color);
            spriteBatch.DrawString(fontInfo, whiteStones.ToString(), new Vector2((800 + 284) - fontInfo.MeasureString(whiteStones.ToString()).X, 175), color);

            spriteBatch.DrawString(fontInfo, "Stones Captured:", new Vector2(800 - 100, 205), color);
            spriteBatch.DrawString(fontInfo, blackCaps.ToString(), new Vector2((800 + 143) - fontInfo.MeasureString(blackCaps.ToString()).X, 205), color);
            spriteBatch.DrawString(fontInfo, whiteCaps.ToString(), new Vector2((800 + 284) - fontInfo.MeasureString(whiteCaps.ToString()).X, 205), color);

            spriteBatch.DrawString(fontInfo, "Territories:", new Vector2(800 - 100, 235), color);
            spriteBatch.DrawString(fontInfo, blackTerritory.ToString(), new Vector2((800 + 143) - fontInfo.MeasureString(blackTerritory.ToString()).X, 235), color);
            spriteBatch.DrawString(fontInfo, whiteTerritory.ToString(), new Vector2((800 + 284) - fontInfo.MeasureString(whiteTerritory.ToString()).X, 235), color);

            spriteBatch.DrawString(fontInfo, "Compensation:", new Vector2(800 - 100, 265), color);
            // Black's compensation and komi columns always show fixed zeros; only White's come
            // from fields.
            spriteBatch.DrawString(fontInfo, "0", new Vector2((800 + 143) - fontInfo.MeasureString("0").X, 265), color);
            spriteBatch.DrawString(fontInfo, whiteComp.ToString(), new Vector2((800 + 284) - fontInfo.MeasureString(whiteComp.ToString()).X, 265), color);

            spriteBatch.DrawString(fontInfo, "Komi:", new Vector2(800 - 100, 295), color);
            spriteBatch.DrawString(fontInfo, "0.0", new Vector2((800 + 143) - fontInfo.MeasureString("0.0").X, 295), color);         
            
            // A zero komi is written as "0.0" to match Black's column, because 0.0f.ToString()
            // gives "0". A value such as 6.5 prints through ToString and so follows the current
            // culture.
            if (whiteKomi == 0.0f)
                spriteBatch.DrawString(fontInfo, "0.0", new Vector2((800 + 284) - fontInfo.MeasureString("0.0").X, 295), color);
            else
                spriteBatch.DrawString(fontInfo, whiteKomi.ToString(), new Vector2((800 + 284) - fontInfo.MeasureString(whiteKomi.ToString()).X, 295), color);

            spriteBatch.DrawString(fontInfo, "_________________________________________________", new Vector2(800 - 100, 300), color);
            spriteBatch.DrawString(fontInfo, "Final Score:", new Vector2(800 - 100, 325), color);
            spriteBatch.DrawString(fontInfo, finalBlack.ToString(), new Vector2((800 + 143) - fontInfo.MeasureString(finalBlack.ToString()).X, 325), color);
            spriteBatch.DrawString(fontInfo, finalWhite.ToString(), new Vector2((800 + 284) - fontInfo.MeasureString(finalWhite.ToString()).X, 325), color);
            spriteBatch.DrawString(fontInfo, "Game Time:", new Vector2(800 - 100, 350), color);

            // TimeSpan.Hours, Minutes and Seconds are components, not totals. Hours runs 0–23, so
            // whole days of play are not shown.
            TimeSpan convertTimer = TimeSpan.FromSeconds(gameTimer);
            // This default remains when every component is zero, for example a game shorter than
            // one second.
            string theTime = "0 seconds";
            // For example, 3725 seconds is 1 hour, 2 minutes and 5 seconds, giving "1 hour, 2
            // minutes, 5 seconds".
            if (convertTimer.Hours > 0)
            {
                // Singular wording is used only for a count of one, for example "1 hour, 0 minutes, 1 second".
                if(convertTimer.Hours > 1)
                    theTime = convertTimer.Hours + " hours, ";
                else
                    theTime = convertTimer.Hours + " hour, ";

                // Only exactly one minute is singular, so zero minutes prints as "0 minutes".
                if (convertTimer.Minutes != 1)
                    theTime = theTime + convertTimer.Minutes + " minutes, ";
                else
                    theTime = theTime + convertTimer.Minutes + " minute, ";

                if (convertTimer.Seconds != 1)
                    theTime = theTime + convertTimer.Seconds + " seconds";
                else
                    theTime = theTime + convertTimer.Seconds + " second";
            }
            else if (convertTimer.Minutes > 0)
            {
                // For example, 61 seconds gives "1 minute, 1 second".
                if (convertTimer.Minutes > 1)
                    theTime = convertTimer.Minutes + " minutes, ";
                else
                    theTime = convertTimer.Minutes + " minute, ";

                if (convertTimer.Seconds != 1)
                    theTime = theTime + convertTimer.Seconds + " seconds";
                else
                    theTime = theTime + convertTimer.Seconds + " second";
            }
            else if (convertTimer.Seconds > 0)
            {
                // Reached only when the time is under one minute, for example 45 seconds gives "45
                // seconds".
                if (convertTimer.Seconds > 1)
                    theTime = convertTimer.Seconds + " seconds";
                else
                    theTime = convertTimer.Seconds + " second";
            }

            spriteBatch.DrawString(fontInfo, theTime, new Vector2((800 + 284) - fontInfo.MeasureString(theTime).X, 350), color);

            // The winner is decided by comparing the two float totals computed above.
            if (finalBlack > finalWhite)
            {
                // The text is right-aligned at x 920 in the font it is drawn with.
                spriteBatch.DrawString(fontMenu, "Black Wins!", new Vector2(920 - fontMenu.MeasureString("Black Wins!").X, 500), color);
                // The congratulation line and the winner's name below it share the same right edge
                // as the heading.
                spriteBatch.DrawString(fontMenu, "Congratulations,", new Vector2(920 - fontMenu.MeasureString("Congratulations,").X, 550), color);
                spriteBatch.DrawString(fontMenu, blackPlayer, new Vector2(920 - fontMenu.MeasureString(blackPlayer).X, 590), color);

                // Controller one's presence is WonTheGame when its Name equals the black player's
                // name, and GameOver otherwise. This runs on each Draw call.
                if (Go.ControllerOne.Name == blackPlayer)
                {
                    Go.ControllerOne.Update_Presence(GamerPresenceMode.WonTheGame);
                }
                else
                {
                    Go.ControllerOne.Update_Presence(GamerPresenceMode.GameOver);
                }
            }
            else if (finalBlack < finalWhite)
            {
                spriteBatch.DrawString(fontMenu, "White Wins!", new Vector2(920 - fontMenu.MeasureString("White Wins!").X, 500), color);
                spriteBatch.DrawString(fontMenu, "Congratulations,", new Vector2(920 - fontMenu.MeasureString("Congratulations,").X, 550), color);
                spriteBatch.DrawString(fontMenu, whitePlayer, new Vector2(920 - fontMenu.MeasureString(whitePlayer).X, 590), color);

                // When White wins the outcome is reversed: controller one gets GameOver only if
                // its Name equals the black player's name.
                if (Go.ControllerOne.Name == blackPlayer)
                {
                    Go.ControllerOne.Update_Presence(GamerPresenceMode.GameOver);
                }
                else
                {
                    Go.ControllerOne.Update_Presence(GamerPresenceMode.WonTheGame);
                }
            }
            else if (finalBlack == finalWhite)
            {
                spriteBatch.DrawString(fontMenu, "Tie Game!", new Vector2(920 - fontMenu.MeasureString("Tie Game!").X, 500), color);

                // A tie sets ScoreIsTied for controller one whatever its name.
                Go.ControllerOne.Update_Presence(GamerPresenceMode.ScoreIsTied);
            }
        }

        #endregion
    }
}
