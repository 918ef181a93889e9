/*
 * Shows the in-game pause overlay: four fixed entries plus a read-only panel of score values
 * handed to the constructor, so the panel shows the game as it stood when the menu opened.
 * HandleInput wraps selectedEntry over the four entries and acts on the A button, while Back or
 * Start resume directly. Resuming and confirmed quitting both go through ClosePauseMenu. That
 * method removes a fixed number of screens counted from the top of the screen manager's list, so
 * it depends on the screens stacked beneath this menu. Draw lays out the title, the entries with
 * their cursor, and the scoring panel drawn by Draw_Scoring_Info.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Go
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    internal class PauseMenu : GameScreen
    {
        #region Fields

            //The Content Manager Object
            private ContentManager content;

            //The Fonts Used
            SpriteFont fontMenu;
            SpriteFont fontDesc;
            SpriteFont fontInfo;
            SpriteFont fontButtons;

            //The Five Textures Used
            Texture2D textureGame;
            Texture2D texturePaused;
            Texture2D textureCursor;
            Texture2D textureBlackStone;
            Texture2D textureWhiteStone;

            //The Index of the selected Menu Entry
            int selectedEntry = 0;

            //List of All the Menu Entries
            string[] menuItems = { "Return to Game", "Options", "How to Play", "Exit Game" };

            //Scoring Attributes
            string blackPlayer = "";
            /// <summary>
            /// These scoring fields are set once in the constructor and only read by
            /// Draw_Scoring_Info, so the panel does not change while the menu is open.
            /// </summary>
            string whitePlayer = "";
            int blackCaps = 0;
            int blackStones = 0;
            int whiteCaps = 0;
            int whiteStones = 0;
            int whiteComp = 0;
            float whiteKomi = 0f;
            /// <summary>
            /// Elapsed game time in seconds, which Draw_Scoring_Info formats into hours, minutes
            /// and seconds.
            /// </summary>
            float gameTimer = 0f;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenu(int theBlackCaps, int theBlackStones, int theWhiteCaps, int theWhiteStones, int theWhiteComp, float theWhiteKomi, float theGameTime, string theBlackPlayer, string theWhitePlayer)
        {
            // Transitions happen immediately for the bounce effect.
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            // With zero on and off times, the menu appears and disappears within a single frame.
            TransitionOffTime = TimeSpan.FromSeconds(0.0);

            //List Scoring Attributes
            blackCaps = theBlackCaps;
            blackStones = theBlackStones;
            whiteCaps = theWhiteCaps;
            whiteStones = theWhiteStones;
            whiteComp = theWhiteComp;
            whiteKomi = theWhiteKomi;
            blackPlayer = theBlackPlayer;
            whitePlayer = theWhitePlayer;
            gameTimer = theGameTime;
        }
        /// <summary>
        /// Load Game Graphics
        /// </summary>
        public override void LoadContent()
        {
            // Tell Game's Content Manager to Load Any Art and Media needed
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            //Load Fonts
            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            //Load Textures
            textureGame = content.Load<Texture2D>("Textures/Titles/Game (Pause)");
            texturePaused = content.Load<Texture2D>("Textures/Titles/Paused");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");
            textureBlackStone = content.Load<Texture2D>("Textures/GameItems/BlackStone");
            textureWhiteStone = content.Load<Texture2D>("Textures/GameItems/WhiteStone");
        }

        /// <summary>
        /// Unloads the resources while switching screens.
        /// </summary>
        public override void UnloadContent()
        {
            // Release the graphics resources.
            content.Unload();
        }

        /// <summary>
        /// Updates the Game and its Items
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                   bool coveredByOtherScreen)
        {
            //Update Gamer Presence
            Go.ControllerOne.Update_Presence(GamerPresenceMode.Paused);

            //Call this function from parent GameScreen Class
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Handle user Input
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // As in the main menu, input is read only while this is the active screen.
            if (ScreenState == ScreenState.Active)
            {
                // Check whether the controller is still connected.
                if (!input.GamePadWasConnected[(int)ControllingPlayer.Value])
                {
                    // The zero-based PlayerIndex is shown to the user as a one-based number.
                    int playerNum = (int)Go.ControllerOne.PlayerIndex + 1;
                    // If not, prompt the user to reconnect the controller.
                    MessageBoxScreen reconnect = new MessageBoxScreen("Controller " + playerNum.ToString() + " was disconnected.\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                    ScreenManager.AddScreen(reconnect, ControllingPlayer);
                }

                // Move to the previous menu entry?
                if (input.IsMenuUp(ControllingPlayer))
                {
                    //Play Move Sound
                    ScreenManager.Sound_Move.Play();
                    selectedEntry--;
                    // Moving up from "Return to Game" wraps to "Exit Game" at index 3.
                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;

                }

                // Move to the next menu entry?
                if (input.IsMenuDown(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    selectedEntry++;
                    // Moving down from index 3 wraps back to "Return to Game" at 0.
                    if (selectedEntry >= menuItems.Length)
                        selectedEntry = 0;
                }
                MessageBoxScreen confirmQuitMessageBox;

                // Accept or cancel the menu?
                if (input.IsButtonPressed_A(ControllingPlayer))
                {
                    //Play Click Sound
                    ScreenManager.Sound_Click.Play();
                    // The cases compare against PauseMenuEntry values cast to int, so those values
                    // have to line up with the positions in menuItems. Reordering one requires
                    // reordering the other.
                    switch (selectedEntry)
                    {
                        case (int)PauseMenuEntry.ResumeGame:
                            // Resuming removes this menu and one screen below it, without
                            // quitting.
                            ClosePauseMenu(false);
                            break;
                        case (int)PauseMenuEntry.GameOptions:
                            // Options and How to Play open on top and leave this menu in place to
                            // return to.
                            ScreenManager.AddScreen(new GameOptions(), ControllingPlayer);
                            break;
                        case (int)PauseMenuEntry.HowToPlay:
                            ScreenManager.AddScreen(new HowToPlay(), ControllingPlayer);
                            break;
                        case (int)PauseMenuEntry.QuitGame:
                            //If exit is selected, send to another box asking if a save is wanted
                            confirmQuitMessageBox = new MessageBoxScreen("Do you want to exit this game?\nYou will be returned to the main menu.", "Exit?", MessageBoxScreen.MessageBoxType.YesNo);
                            // Only a Yes answer reaches ClosePauseMenu_Accept; No closes the box
                            // and leaves the pause menu open.
                            confirmQuitMessageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(ClosePauseMenu_Accept);
                            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
                            break;
                    }
                }

                // Back or Start resumes in the same way as choosing Return to Game.
                if (input.IsButtonPressed_Back(ControllingPlayer) || input.IsButtonPressed_Start(ControllingPlayer))
                    ClosePauseMenu(false);
            }
        }
        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        private void ClosePauseMenu_Accept(object sender, PlayerIndexEventArgs e)
        {
            // Runs when the quit confirmation is accepted and takes the longer removal path.
            ClosePauseMenu(true);
        }
        /// <summary>
        /// Close this pause menu
        /// </summary>
        public void ClosePauseMenu(bool exitGame)
        {
            int firstToRemove = 0;
            // Every index below comes from this one array, read before any removal, so earlier
            // removals do not change which screens are targeted.
            GameScreen[] screens = ScreenManager.GetScreens();

            if (exitGame)
            {
                // Quitting removes the fourth, third and second screens from the top and keeps the
                // topmost one. With six screens, indices 2, 3 and 4 go and 5 stays. At least four
                // screens must exist.
                firstToRemove = screens.Length - 4;
                ScreenManager.RemoveScreen(screens[firstToRemove]);
                ScreenManager.RemoveScreen(screens[firstToRemove + 1]);
                ScreenManager.RemoveScreen(screens[firstToRemove + 2]);
            }
            else
            {
                // Resuming removes the top two screens: with six screens, indices 4 and 5 go. At
                // least two screens must exist.
                firstToRemove = screens.Length - 2;
                ScreenManager.RemoveScreen(screens[firstToRemove]);
                ScreenManager.RemoveScreen(screens[firstToRemove + 1]);
            }
        }

        /// <summary>
        /// Draws the Pause Menu Screen on the Screen Manager
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //Starting Coordinates
            int xpos = 0;
            int ypos = 0;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            //Define Color Variations
            Color white = new Color(255, 255, 255, TransitionAlpha);
            Color black = new Color(0, 0, 0, TransitionAlpha);

            //Begin SpriteBatch
            spriteBatch.Begin();

            //Draw Screen Title
            xpos = 176;
            ypos = 80;
            spriteBatch.Draw(textureGame, new Vector2(xpos, ypos), white);
            // The Paused title sits immediately to the right of the Game title, offset by the Game
            // texture's width.
            spriteBatch.Draw(texturePaused, new Vector2(xpos + textureGame.Width, ypos), white);

            //Draw Menu Items
            xpos = 30;
            // Rows are 60 pixels apart starting at y = 330, and the cursor sits 9 pixels higher.
            // Entry 3, "Exit Game", draws its text at y = 510 and the cursor at y = 501.
            ypos = 330;

            //Draw Yellow Cursor
            if (ScreenState == ScreenState.Active)
                spriteBatch.Draw(textureCursor, new Vector2(xpos, ypos + 60 * selectedEntry - 9), white);

            xpos += 105;
            for (int index = 0; index < menuItems.Length; index++)
            {
                // The selected row is drawn white only once the transition has finished; otherwise
                // every row is black.
                if (TransitionPosition == 0)
                    spriteBatch.DrawString(fontMenu, menuItems[index], new Vector2(xpos, ypos + 60 * index), (index == selectedEntry) ? white : black);
                else
                    spriteBatch.DrawString(fontMenu, menuItems[index], new Vector2(xpos, ypos + 60 * index), black);
            }

            //Draw Screen Options
            xpos = 128;
            ypos += 364;

            //Draw Game Info
            Draw_Scoring_Info(spriteBatch, black, white);

            //End and Close Sprite Batch
            spriteBatch.End();

        }

        /// <summary>
        /// Draws the scoring info in the instructions screen
        /// This will show how many stones have been captured on both sides
        /// </summary>
        public void Draw_Scoring_Info(SpriteBatch spriteBatch, Color color, Color color2)
        {
            //Draw Black and White Stones
            spriteBatch.Draw(textureBlackStone, new Vector2(890, 80), color2);
            // The two stones at x 890 and 1030 head the Black and White columns.
            spriteBatch.Draw(textureWhiteStone, new Vector2(1030, 80), color2);

            //Draw Scoring Attribute Names
            spriteBatch.DrawString(fontInfo, "_______", new Vector2(890, 125), color);
            spriteBatch.DrawString(fontInfo, "_______", new Vector2(1030, 125), color);
            spriteBatch.DrawString(fontInfo, "Player Names:", new Vector2(700, 145), color);
            spriteBatch.DrawString(fontInfo, "Stones in Play:", new Vector2(700, 175), color);
            spriteBatch.DrawString(fontInfo, "Stones Captured:", new Vector2(700, 205), color);
            spriteBatch.DrawString(fontInfo, "Compensation:", new Vector2(700, 235), color);
            spriteBatch.DrawString(fontInfo, "Komi:", new Vector2(700, 265), color);
            spriteBatch.DrawString(fontInfo, "Game Time:", new Vector2(700, 305), color);

            //Draw Scoring Attributes
            spriteBatch.DrawString(fontInfo, blackPlayer, new Vector2(943 - fontInfo.MeasureString(blackPlayer.ToString()).X, 145), color);
            spriteBatch.DrawString(fontInfo, whitePlayer, new Vector2(1084 - fontInfo.MeasureString(whitePlayer.ToString()).X, 145), color);
            spriteBatch.DrawString(fontInfo, blackStones.ToString(), new Vector2(943 - fontInfo.MeasureString(blackStones.ToString()).X, 175), color);
            spriteBatch.DrawString(fontInfo, whiteStones.ToString(), new Vector2(1084 - fontInfo.MeasureString(whiteStones.ToString()).X, 175), color);
            spriteBatch.DrawString(fontInfo, blackCaps.ToString(), new Vector2(943 - fontInfo.MeasureString(blackCaps.ToString()).X, 205), color);
            spriteBatch.DrawString(fontInfo, whiteCaps.ToString(), new Vector2(1084 - fontInfo.MeasureString(whiteCaps.ToString()).X, 205), color);
            // Black's compensation and komi are fixed at "0" and "0.0"; only White's values come
            // from the constructor.
            spriteBatch.DrawString(fontInfo, "0", new Vector2(943 - fontInfo.MeasureString("0").X, 235), color);
            spriteBatch.DrawString(fontInfo, whiteComp.ToString(), new Vector2(1084 - fontInfo.MeasureString(whiteComp.ToString()).X, 235), color);
            spriteBatch.DrawString(fontInfo, "0.0", new Vector2(943 - fontInfo.MeasureString("0.0").X, 265), color);
            // A zero float formats as "0", so it is drawn as "0.0" to match the Black column.
            // Other values use the default format, so 6.5 shows as "6.5".
            if (whiteKomi == 0)
                spriteBatch.DrawString(fontInfo, "0.0", new Vector2(1084 - fontInfo.MeasureString("0.0").X, 265), color);
            else
                spriteBatch.DrawString(fontInfo, whiteKomi.ToString(), new Vector2(1084 - fontInfo.MeasureString(whiteKomi.ToString()).X, 265), color);

            // This default covers anything under one second, where none of the branches below
            // apply: 0.4 gives "0 seconds".
            string gameTime = "0 seconds";
            // Hours, Minutes and Seconds are the components of the span, so 3725 seconds reads as
            // 1, 2 and 5.
            TimeSpan span = TimeSpan.FromSeconds(gameTimer);
            // When there are hours, all three parts appear. 3725 seconds gives "1 hour, 2 minutes,
            // 5 seconds", and a zero minute part still shows as "0 minutes".
            if (span.Hours > 0)
            {
                if (span.Hours > 1)
                    gameTime = span.Hours + " hours, ";
                else
                    gameTime = span.Hours + " hour, ";

                if (span.Minutes != 1)
                    gameTime += span.Minutes + " minutes, ";
                else
                    gameTime += span.Minutes + " minute, ";

                if (span.Seconds != 1)
                    gameTime += span.Seconds + " seconds";
                else
                    gameTime += span.Seconds + " second";
            }
            else if (span.Minutes > 0)
            {
                // Minutes without hours include the seconds part, so 61 seconds gives "1 minute, 1
                // second".
                if (span.Minutes > 1)
                    gameTime = span.Minutes + " minutes, ";
                else
                    gameTime = span.Minutes + " minute, ";

                if (span.Seconds != 1)
                    gameTime += span.Seconds + " seconds";
                else
                    gameTime += span.Seconds + " second";
            }
            else if (span.Seconds > 0)
            {
                // With seconds alone, the singular is used only for exactly one: 1 gives "1
                // second" and 45 gives "45 seconds".
                if (span.Seconds > 1)
                    gameTime = span.Seconds + " seconds";
                else
                    gameTime = span.Seconds + " second";
            }
            // The time is right aligned to White's 1084 edge, like the other values in that
            // column.
            spriteBatch.DrawString(fontInfo, gameTime, new Vector2(1084 - fontInfo.MeasureString(gameTime).X, 305), color);
        }

    }
}
