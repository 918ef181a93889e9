/*
 * Shows a how-to-play screen: a six-entry lesson menu on the left, and on the right the chosen
 * lesson's text and small board diagrams built from loaded textures. HandleInput moves
 * selectedEntry with up/down, steps pageEntry with A, and closes the screen on Back or on A over
 * the last entry. Draw reads selectedEntry to pick one of the Draw_* helpers, and it also writes
 * maxEntry, the page count of that lesson. The next HandleInput call wraps pageEntry against that
 * value, so a lesson's page limit only applies once a frame has been drawn with it selected.
 * LoadContent must run before Draw, because every font and texture field starts out null.
 */
#region Using Statements

using System;
using System.Linq;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using static Go.Go;

#endregion Using Statements

namespace Go {
    /// <summary>
    /// The how to play screen
    /// </summary>
    internal class HowToPlay : GameScreen {
        #region Initialize

        /// <summary>
        /// Content manager owned by this screen and created in LoadContent. Everything loaded
        /// through it is released together in UnloadContent, and assets loaded through other
        /// managers are not affected.
        /// </summary>
        ContentManager content;

        /// <summary>
        /// fontMenu draws the menu entries and the section headings in Draw_Rules and Draw_Scoring.
        /// fontInfo draws the lesson body text and the page counter. fontButtons only draws the
        /// small glyph next to that counter.
        /// </summary>
        SpriteFont fontMenu; // Menus
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;

        /// <summary>
        /// The two title halves, the menu cursor and the Go character image shown for the Return
        /// entry. texture7 is the board image that is cropped and scaled for every lesson diagram,
        /// and the two stone textures are drawn on top of it.
        /// </summary>
        Texture2D textureTitleLeft; // Textures
        Texture2D textureTitleRight;
        Texture2D textureCursor;
        Texture2D texture7, textureBlackStone, textureWhiteStone;
        Texture2D textureGoCharacter;

        /// <summary>
        /// Index into menuItems of the highlighted entry. HandleInput wraps it so it stays in
        /// 0..menuItems.Length-1, and Draw uses it both to place the cursor and to pick the lesson.
        /// </summary>
        int selectedEntry = 0; // Menu navigation
        /// <summary>
        /// Order matters here. HandleInput treats the last element as the exit entry, and Draw's
        /// switch maps indices 0 to 5 to the lesson helpers, so adding or reordering entries means
        /// changing both places.
        /// </summary>
        string[] menuItems = { "Lesson 1:  Go", "Lesson 2:  Capturing Stones", "Lesson 3:  Territories", "Lesson 4:  Special Rules", "Lesson 5:  Scoring", "Return" };
        /// <summary>
        /// 1-based page within the selected lesson. It goes back to 1 whenever the selection moves,
        /// and it wraps back to 1 when it passes maxEntry.
        /// </summary>
        int pageEntry = 1;
        /// <summary>
        /// Page count of the selected lesson. It is not stored per lesson; Draw reassigns it every
        /// frame from selectedEntry, so during HandleInput it holds whatever the most recent Draw
        /// set.
        /// </summary>
        int maxEntry = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        public HowToPlay() {
            // create a delay for when the screen transitions
            this.TransitionOnTime = TimeSpan.FromSeconds(.5f);
            // Both fades last half a second. Draw bases its fading colors on TransitionAlpha and
            // its menu highlight on TransitionPosition.
            this.TransitionOffTime = TimeSpan.FromSeconds(.5f);
        }

        /// <summary>
        /// Load the textures and fonts
        /// </summary>
        public override void LoadContent() {
            // if the content layer is null, create it
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // load the fonts
            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            // The fonts are loaded into this screen's own manager, so they are released by
            // UnloadContent together with the textures.
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            // load the textures
            textureTitleLeft = content.Load<Texture2D>("Textures/Titles/G");
            textureTitleRight = content.Load<Texture2D>("Textures/Titles/O");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");

            // Only drawn when the Return entry is selected, at a fixed spot on the right-hand
            // side.
            textureGoCharacter = content.Load<Texture2D>("Textures/MenuItems/JapaneseGo");

            // This single 7x7 board image is reused for every diagram in the capture, territory
            // and Ko pages. Each draw crops and scales it the same way.
            texture7 = content.Load<Texture2D>("Textures/Boards/7x7");
            textureBlackStone = content.Load<Texture2D>("Textures/GameItems/BlackStone");
            textureWhiteStone = content.Load<Texture2D>("Textures/GameItems/WhiteStone");

        }

        /// <summary>
        /// Unload the content
        /// </summary>
        public override void UnloadContent() {
            // Releases every font and texture loaded through this screen's manager. The fields
            // still point at those objects afterwards, so LoadContent has to run again before this
            // screen is drawn.
            content.Unload();
        }

        #endregion Initialize

        #region Update

        /// <summary>
        /// Update Method
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            // Set presence mode of player one to paused
            ControllerOne.Update_Presence(GamerPresenceMode.Paused);

            // Presence is set on every update before the base update runs. It therefore stays
            // Paused for as long as this screen keeps being updated.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

        }

        #endregion Update

        #region Handle Input

        /// <summary>
        /// Respond to user input
        /// </summary>
        public override void HandleInput(InputState input) {
            // if this screen is not active, disregard the method
            if (ScreenState != ScreenState.Active)
                return;

            // check to see if the controller of player one is connected
            if (!input.GamePadWasConnected[(int) ControllingPlayer.Value]) {
                // The message shows a 1-based controller number: PlayerIndex.One has the value 0,
                // so it reads "Controller 1". The connection check is indexed through
                // ControllingPlayer.Value, which throws when ControllingPlayer is null, so this
                // screen needs a controlling player.
                MessageBoxScreen messageBox = new MessageBoxScreen("Controller " + (((int)ControllerOne.PlayerIndex) + 1) + " was disconnected.\nPlease reconnect it and press the A button.",
                                                                    "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);

                // The message box is pushed for the same controlling player. The rest of this call
                // still goes on to check Back, A and the menu directions.
                ScreenManager.AddScreen(messageBox, ControllingPlayer);
            }

            // check to see if the back button was entered
            PlayerIndex playerIndex;
            // Back closes the screen from any lesson and any page, without having to select the
            // Return entry first.
            if (input.IsGameBack(ControllingPlayer, out playerIndex)) {
                ScreenManager.RemoveScreen(this);
            }

            // chcek to see if a button was pressed
            if (input.IsButtonPressed_A(ControllingPlayer)) {
                // A on the last entry (Return) closes the screen. On any lesson entry, A advances
                // that lesson's page instead.
                if (selectedEntry == menuItems.Length - 1) { // Return

                    ScreenManager.RemoveScreen(this);
                }
                else { // next page
                    // The click plays even when the lesson has one page and the page number stays
                    // at 1.
                    ScreenManager.Sound_Click.Play();
                    // Example: in Capturing Stones maxEntry is 4. Pressing A on page 4 makes
                    // pageEntry 5, which is greater than 4, so it becomes 1 again.
                    pageEntry++;
                    if (pageEntry > maxEntry)
                        pageEntry = 1;
                }
            }

            // check to see if the move up option was entered
            if (input.IsMenuUp(ControllingPlayer)) {
                // A new selection always starts on page 1. maxEntry still holds the old lesson's
                // count until the next Draw, and a page left over from a longer lesson could
                // exceed the new lesson's count.
                pageEntry = 1;
                ScreenManager.Sound_Move.Play();
                selectedEntry--;

                // Wraps from the first entry to Return: 0 - 1 = -1 becomes menuItems.Length - 1 =
                // 5.
                if (selectedEntry < 0)
                    selectedEntry = menuItems.Length - 1;
            }

            // check to see if the move down option was entered
            if (input.IsMenuDown(ControllingPlayer)) {
                pageEntry = 1;
                ScreenManager.Sound_Move.Play();
                selectedEntry++;

                // Wraps from Return back to the first lesson: 5 + 1 = 6 equals menuItems.Length
                // and becomes 0.
                if (selectedEntry >= menuItems.Length)
                    selectedEntry = 0;

            }
        }

        #endregion Handle input

        #region Draw

        /// <summary>
        /// Draws the screen
        /// </summary>
        public override void Draw(GameTime gameTime) {
            // x and y act as a running position for the menu layout only. The lesson helpers below
            // work from their own fixed coordinates.
            int x = 0, y = 0;

            // get the graphics device, the sprite batch, the viewport, and the bounds
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // set the specific layer's colors       
            Color layer0 = new Color(255, 255, 255, TransitionAlpha); // Forward Layer
            // Both colors carry TransitionAlpha, so the title, cursor, menu text and Go character
            // fade with the screen transition. White marks the highlighted entry and black marks
            // the others.
            Color layer1 = new Color(0, 0, 0, TransitionAlpha);  // Back Layer

            // Draw Title and description            
            Vector2 descPosition = new Vector2(128, 330);

            // Draw the graphics
            spriteBatch.Begin();

            // Draw the title and cursor
            spriteBatch.Draw(textureTitleLeft, new Vector2(176, 80), layer0);
            // The second title half is placed directly to the right of the first one by offsetting
            // by the first half's width.
            spriteBatch.Draw(textureTitleRight, new Vector2(176 + textureTitleLeft.Width, 80), layer0);

            // Draw the Menu and navigation cursor
            x = 30; y += 330;
            // The cursor is drawn only while the screen is Active. Entries are 50 pixels apart and
            // the cursor sits 9 pixels above its entry; for example, selectedEntry 2 puts it at y
            // = 330 + 100 - 9 = 421.
            if (ScreenState == ScreenState.Active)
                spriteBatch.Draw(textureCursor, new Vector2(x, y + 50 * selectedEntry - 9), layer0);
            // Menu text starts 105 pixels right of the cursor, at x = 135.
            x += 105;

            // Draw the menu item based on the entry selected
            for (int i = 0; i < menuItems.Length; i++) {
                // The white highlight appears only once the transition has fully finished
                // (position 0). While the screen is fading, every entry is drawn in the black
                // layer, so none stands out.
                if (TransitionPosition == 0)
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + 50 * i), i == selectedEntry ? layer0 : layer1);
                else
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + 50 * i), layer1);
            }

            // Draw the info based on the menu entry selected
            x = 128; y += 364;
            // Besides choosing what to draw, each case sets maxEntry, the count that HandleInput
            // wraps pageEntry against. Each count must match the pages its helper actually
            // handles.
            switch (selectedEntry) {
                case 0: // Go Info
                    // Draw_Go does not look at pageEntry, so a single page is all this lesson has.
                    maxEntry = 1;
                    Draw_Go(spriteBatch);
                    break;

                case 1: // Capturing Stones
                    // Four pages, one for each capture example in Draw_Capture.
                    maxEntry = 4;
                    Draw_Capture(spriteBatch);
                    break;

                case 2: // Territories
                    // Three pages, one for each territory example in Draw_Territory.
                    maxEntry = 3;
                    Draw_Territory(spriteBatch);
                    break;

                case 3: // Rules
                    // Four pages: handicaps and suicide, passing and komi, then two Ko pages that
                    // show the position before and after a capture.
                    maxEntry = 4;
                    Draw_Rules(spriteBatch);
                    break;

                case 4: // Scoring
                    // Draw_Scoring only draws on page 1, which is this lesson's single page.
                    maxEntry = 1;
                    Draw_Scoring(spriteBatch);
                    break;

                case 5: // Return
                    maxEntry = 1;
                    // The Return entry has no lesson text, only the Go character image, faded with
                    // layer0 like the menu.
                    spriteBatch.Draw(textureGoCharacter, new Vector2(760, 120), layer0);
                    break;

                // Not reached while HandleInput keeps selectedEntry within the six menu indices.
                default:
                    break;
            }

            // Draw next page
            spriteBatch.DrawString(fontButtons,"'", new Vector2(780, 550), Color.White, 0f, Vector2.Zero, .65f, SpriteEffects.None, 1);
            // The counter is drawn for every entry, Return included; for example, the second
            // capture example shows "Next Page (2/4)". It and the glyph above it use fixed colors,
            // so they do not fade with TransitionAlpha.
            spriteBatch.DrawString(fontInfo, "Next Page (" + pageEntry + "/" + maxEntry + ")", new Vector2(835, 597), Color.Black);           

            // End drawing
            spriteBatch.End();
        }


        /// <summary>
        /// The information for go
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void Draw_Go(SpriteBatch spriteBatch) {            
            // variables used for the standard x location and line spacing
            int x = 750, y = 80, spacing = 25;

            // Letter from the desgin doc
            spriteBatch.DrawString(fontInfo, "Go, also known as weiqi in China and baduk in", new Vector2(x, y), Color.Black); y += spacing;
            // Lines are placed by hand at x = 750. Each line moves 25 pixels down, and a double
            // step between paragraphs leaves a blank line.
            spriteBatch.DrawString(fontInfo, "Korea, originated in China sometime before the", new Vector2(x, y), Color.Black); y += spacing;
            // After the double step the second paragraph starts at y = 80 + 25 + 25 + 50 = 180.
            spriteBatch.DrawString(fontInfo, " third century BC.", new Vector2(x, y), Color.Black); y += spacing * 2;

            spriteBatch.DrawString(fontInfo, "The game is played on a board with a 19x19 grid.", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "Players take turns place their stones on the", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "intersections of the grid in order to capture", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "the other player's stones and gain territory.", new Vector2(x, y), Color.Black); y += spacing * 2;

            spriteBatch.DrawString(fontInfo, "Once a stone is placed, it cannot be removed", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "unless it is captured.", new Vector2(x, y), Color.Black); y += spacing * 2;

            spriteBatch.DrawString(fontInfo, "The two color stones are black and white, with", new Vector2(x, y), Color.Black); y += spacing;
            // Only a single step follows here, so the board-size paragraph comes straight after
            // this one with no blank line between them.
            spriteBatch.DrawString(fontInfo, "black always moving first at the start of the game.", new Vector2(x, y), Color.Black); y += spacing;


            spriteBatch.DrawString(fontInfo, "Though the game is played on a 19x19 board,", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "boards of 9x9 and 13x13 are often used for", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "beginners and faster games. Additionally, a 7x7", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "option has been included in this game for", new Vector2(x, y), Color.Black); y += spacing;
            // The last line does not advance y. Following the steps above, it lands at y = 530,
            // clear of the page counter at y = 597.
            spriteBatch.DrawString(fontInfo, "even quicker games.", new Vector2(x, y), Color.Black);

        }


        /// <summary>
        /// Capturing stones info
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void Draw_Capture(SpriteBatch spriteBatch) {
            // variables used for the standard x location and line spacing
            int x = 750, y = 80, spacing = 25;

            // Letter from the desgin doc
            spriteBatch.DrawString(fontInfo, "A group of stones of the same color connected", new Vector2(x, y), Color.Black); y += spacing;
            // These lines have no paragraph gaps. Nine lines at 25-pixel steps put the last one at
            // y = 280, above the board drawn at y = 350.
            spriteBatch.DrawString(fontInfo, "vertically and horizontally is known as a chain.", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "(Diagonal stones are not connected.)", new Vector2(x, y), Color.Black); y += spacing;



            spriteBatch.DrawString(fontInfo, "Empty intersections next to a chain are known as", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "liberties. In order to capture a chain, the", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "opposing player must remove the liberties", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "around that chain.", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "When this happens, the surrounded chain of", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "stones is removed from the board.", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "Below are a few examples of capturing stones:", new Vector2(x, y), Color.Black); 

            // Draw the example layout
            spriteBatch.Draw(texture7, new Vector2(800, 350), new Rectangle(5, 5, texture7.Width - 10, texture7.Height - 10), Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

            // The board is cropped by 5 pixels on each side and drawn at half size. Stones are
            // drawn at 40% scale at positions that step by 30 pixels, one step per neighbouring
            // point. Page 1 puts two white stones at x = 895 (y = 445 and 475) with five black
            // stones around them, leaving (925, 445) open.
            if (pageEntry == 1) { // Example 1
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 415), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(925, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(895, 445), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(895, 475), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);

            } else if (pageEntry == 2) { // Example 2
                // Page 2 repeats the five black stones, adds black at (925, 445) and leaves out
                // both white stones. It shows the board once that last open point is filled and
                // the white chain is removed.
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 415), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(925, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(925, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            } else if (pageEntry == 3) { // Example 3
                // Page 3 shows a black block two stones wide and three tall (x 955–985, y
                // 475–535). It has white stones down its left side and one white stone at (955,
                // 445) above it.
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 475), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 505), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 535), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(955, 445), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(955, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(985, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(955, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(985, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(955, 535), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(985, 535), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            } else if (pageEntry == 4) { // Example 4
                // Page 4 keeps the white stones, adds white at (985, 445) and draws no black
                // block, so the diagram shows the board after that block has been removed.
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 475), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 505), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 535), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(955, 445), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(985, 445), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            } 
        }


        /// <summary>
        /// Territory Info
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void Draw_Territory(SpriteBatch spriteBatch) {
            // variables used for the standard x location and line spacing
            int x = 750, y = 80, spacing = 25;

            // Letter from the desgin doc
            spriteBatch.DrawString(fontInfo, "A territory is a group of empty intersections", new Vector2(x, y), Color.Black); y += spacing;
            // Same hand layout as the other lessons: x = 750 with 25-pixel steps, starting at y =
            // 80.
            spriteBatch.DrawString(fontInfo, "surrounded by stones of one color. Controlling", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "territory is key to winning the game, because", new Vector2(x, y), Color.Black); y += spacing;
            spriteBatch.DrawString(fontInfo, "points will be awarded for each territory owned.", new Vector2(x, y), Color.Black); y += spacing;

            // The quadruple step makes room for captions: they start at y = 180 + 100 = 280. Each
            // page adds up to three caption lines, at 280, 305 and 330, just above the board at y
            // = 350.
            spriteBatch.DrawString(fontInfo, "Below are a few examples of territories:", new Vector2(x, y), Color.Black); y += spacing * 4;

            // Draw the example layout
            spriteBatch.Draw(texture7, new Vector2(800, 350), new Rectangle(5, 5, texture7.Width - 10, texture7.Height - 10), Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

            // Page 1 has four black stones around the empty point (895, 445), and two white stones
            // at (955, 355) and (985, 385) for the corner example in the caption.
            if (pageEntry == 1) { // Example 1
                spriteBatch.DrawString(fontInfo, "Black owns the territory in the middle.", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "White owns the territory in the corner.", new Vector2(x, y), Color.Black);

                spriteBatch.Draw(textureBlackStone, new Vector2(895, 415), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(925, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(955, 355), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(985, 385), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            } else if (pageEntry == 2) { // Example 2
                spriteBatch.DrawString(fontInfo, "Black owns all the territory on the left.", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "White owns all the territory on the right.", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "No one owns the middle column.", new Vector2(x, y), Color.Black);

                // Page 2 has a full black column at x = 865 and a full white column at x = 925,
                // each with seven stones from y = 355 to 535. The column at x = 895 between them
                // stays empty.
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 355), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 385), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 415), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 535), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 355), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 385), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 415), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 445), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 475), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 505), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 535), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            } else if (pageEntry == 3) { // Example 3
                spriteBatch.DrawString(fontInfo, "Black does not own the territory because there", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "is a white stone in it. However, he does own all", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "the territories between his stones and the edge.", new Vector2(x, y), Color.Black);

                // Page 3 has black stones on all four sides of the 3x3 area x 895–955, y 415–475.
                // The single white stone at (925, 445) sits inside that area, which the caption
                // uses to explain why black does not own it.
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 415), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 385), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(925, 385), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(955, 385), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(925, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(955, 505), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(985, 415), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(985, 445), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(985, 475), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 445), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            } 
        }


        /// <summary>
        /// Rules Infor
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void Draw_Rules(SpriteBatch spriteBatch) {
            // variables used for the standard x location and line spacing
            int x = 750, y = 80, spacing = 25;

            // Every page resets y to 80 and stacks its text from there. Headings use fontMenu and
            // are followed by 35 pixels (25 plus 10) instead of the usual 25.
            if (pageEntry == 1) { // handicaps and suicide
                y = 80;
                spriteBatch.DrawString(fontMenu, "Handicaps:", new Vector2(x, y), Color.Black); y += spacing; y += 10;

                spriteBatch.DrawString(fontInfo, "A player who is slightly weaker than another", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "plays black. His handicap is that he gets to", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "move first. However, players more than a", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "little weaker canu se a larger handicap,", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "allowing them to place extra stones on the", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "dark circles around the board. If the black", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "player does this, white will then move to", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "start the game. The amount of stones able to be", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "played is based on the board size.", new Vector2(x, y), Color.Black); y += spacing * 2;

                // The second heading on this page lands at y = 365: the first heading at 80 moves
                // y to 115, then nine body lines take it to 315, and a double step brings it to
                // 365.
                spriteBatch.DrawString(fontMenu, "Suicide:", new Vector2(x, y), Color.Black); y += spacing; y += 10;
                spriteBatch.DrawString(fontInfo, "A player cannot place a stone where it will lead", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "to that stone being captured, unless playing the", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "stone promptly captures opposing stones. See", new Vector2(x, y), Color.Black); y += spacing;
                // "Page 3" here means pageEntry 3 of this same lesson, the first Ko page.
                spriteBatch.DrawString(fontInfo, "Ko on the page 3 for one exception.", new Vector2(x, y), Color.Black); 

            } else if (pageEntry == 2) { // Passing and komi
                y = 80;
                spriteBatch.DrawString(fontMenu, "Passing:", new Vector2(x, y), Color.Black); y += spacing; y += 10;
                
                spriteBatch.DrawString(fontInfo, "A player may pass his turn if he feels no plays", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "benefit him. When both players pass in", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "succession, the game ends.", new Vector2(x, y), Color.Black); y += spacing*2;

                // Here the first heading and three body lines bring the Komi heading to y = 115 +
                // 50 + 50 = 215.
                spriteBatch.DrawString(fontMenu, "Komi:", new Vector2(x, y), Color.Black); y += spacing; y += 10;
                spriteBatch.DrawString(fontInfo, "Komi are points given to white to compensate", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "him for allowing black to play first. This is", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "usually done when players are an equal match,", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, " to balance out black's handicap. In this game,", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "players can agree on a komi of 0.0 to 9.5.", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "The half point prevents a tie.", new Vector2(x, y), Color.Black); 

            } else if (pageEntry == 3) { // Ko/Page 1
                // Pages 3 and 4 share the heading and the first five body lines. Only the caption
                // and the diagram differ between them.
                y = 80;
                spriteBatch.DrawString(fontMenu, "Ko:", new Vector2(x, y), Color.Black); y += spacing; y += 10;
                spriteBatch.DrawString(fontInfo, "The Ko rule is designed to prevent a game from", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "going on forever. It says that a player may not", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "play a stone to capture one stone, if that one", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "stone captured one stone on the previous play.", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "See the example below.", new Vector2(x, y), Color.Black); y += spacing*2;

                // The captions start at y = 265 and end at y = 315. The board below is drawn at y
                // = 370, 20 pixels lower than in the other lessons, so it clears the longer text.
                spriteBatch.DrawString(fontInfo, "Here are the current positions. White can play", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "in the middle of the black stones to capture the", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "stone on the right.", new Vector2(x, y), Color.Black); 

                // Draw the example layout
                spriteBatch.Draw(texture7, new Vector2(800, 370), new Rectangle(5, 5, texture7.Width - 10, texture7.Height - 10), Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

                // Black takes the four points around the empty (895, 465). White is above, below
                // and to the right of the black stone at (925, 465), so a white stone at (895,
                // 465) would capture it.
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 495), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 435), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 465), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(925, 465), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 435), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 495), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(955, 465), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);

            } else if (pageEntry == 4) { // Ko/Page 2
                y = 80;
                spriteBatch.DrawString(fontMenu, "Ko:", new Vector2(x, y), Color.Black); y += spacing; y += 10;
                spriteBatch.DrawString(fontInfo, "The Ko rule is designed to prevent a game from", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "going on forever. It says that a player may not", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "play a stone to capture one stone, if that one", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "stone captured one stone on the previous play.", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "See the example below.", new Vector2(x, y), Color.Black); y += spacing * 2;

                spriteBatch.DrawString(fontInfo, "Black CANNOT play in the middle of white on", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "this turn. This prevents the two from going back-", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "and-forth. However, after playing somewhere", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "else on the board, he can play to take white.", new Vector2(x, y), Color.Black);

                // Draw the example layout
                spriteBatch.Draw(texture7, new Vector2(800, 370), new Rectangle(5, 5, texture7.Width - 10, texture7.Height - 10), Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

                // This is the position after that capture: there is no black stone at (925, 465),
                // and white now stands at (895, 465). The caption uses this to explain why black
                // cannot retake straight away.
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 495), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(895, 435), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureBlackStone, new Vector2(865, 465), new Rectangle(0, 0, textureBlackStone.Width, textureBlackStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 435), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(925, 495), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(955, 465), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(textureWhiteStone, new Vector2(895, 465), new Rectangle(0, 0, textureWhiteStone.Width, textureWhiteStone.Height), Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            }
        }


        /// <summary>
        /// Scroring Info
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void Draw_Scoring(SpriteBatch spriteBatch) {
            // variables used for the standard x location and line spacing
            int x = 750, y = 80, spacing = 25;

            // Only page 1 exists, which matches the maxEntry of 1 set in Draw. Vertically, the
            // intro is at 80, the first heading at 130 with its lines from 165 to 240, and the
            // second heading at 290 with its lines from 325 to 425.
            if (pageEntry == 1) { // There are two ....
                spriteBatch.DrawString(fontInfo, "There are two types of scoring systems:", new Vector2(x, y), Color.Black); y += spacing*2;

                spriteBatch.DrawString(fontMenu, "Territory Scoring:", new Vector2(x, y), Color.Black); y += spacing; y += 10;
                spriteBatch.DrawString(fontInfo, "In territory scoring, points are awared to a player", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "for capturing stones and for all territories owned", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "at thethe end of the game. White is given no", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, " compensation for black's handicap. ", new Vector2(x, y), Color.Black); y += spacing * 2;

                spriteBatch.DrawString(fontMenu, "Area Scoring:", new Vector2(x, y), Color.Black); y += spacing; y += 10;
                spriteBatch.DrawString(fontInfo, "In area scoring, points are awared to a player for", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "territories owned at the end of the game, and for", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "all stones on the board. No points are given for", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "captures, and white is compensated for black's", new Vector2(x, y), Color.Black); y += spacing;
                spriteBatch.DrawString(fontInfo, "handicap (number of handicap stones minus one).", new Vector2(x, y), Color.Black); 
            }
        }


        /// <summary>
        /// Gets the gamertag of the current player
        /// </summary>
        private string getGamertag(PlayerIndex player) {
            // Looks up the gamer signed in on the given controller. When nobody is signed in
            // there, the entry is null.
            SignedInGamer signedInGamer = SignedInGamer.SignedInGamers[player];

            // The fallback uses the enum's name; for example, PlayerIndex.Two produces "Player
            // Two".
            if (signedInGamer == null)
                return "Player " + player;
            else
                return signedInGamer.Gamertag;
        }

        #endregion Draw
    }
}
