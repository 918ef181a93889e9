/*
 * Runs the title-screen menu, whose entries depend on whether the controlling player's profile is
 * signed out, signed in locally, or signed in to Xbox LIVE. Each Update reads the sign-in status
 * and assigns State. The State setter rebuilds menuItems only when the state really changes, and
 * clamps selectedEntry to the new length. HandleInput moves selectedEntry with wraparound and
 * hands it to OnSelectEntry, which maps the index back to an action through a per-state switch;
 * that switch has to follow the same order as the lists the setter builds. Draw renders the title,
 * the list with a cursor beside the selected row, and a purchase hint in trial mode.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Go
{
    /// <summary>
    /// The main menu is the first screen displayed in the game.
    /// </summary>
    internal class MainMenu : GameScreen
    {
        #region Enums

            /// <summary>
            /// Picks which menu layout is shown. Empty has no list of its own and no branch in
            /// OnSelectEntry, so choosing an entry does nothing until the first Update replaces it.
            /// </summary>
            private enum MainMenuState
            {
                Empty,
                SignedOut,
                SignedInLocal,
                SignedInLive
            }
        
        #endregion

        #region Fields

            //The Content Manager Object
            private ContentManager content;

            //The Fonts Used on the Menu
            SpriteFont fontMenu;
            SpriteFont fontInfo;
            SpriteFont fontButtons;

            //The Four Textures Used on the Menu
            Texture2D textureG;
            Texture2D textureO;
            Texture2D textureCursor;
            Texture2D textureGoCharacter;

            /// <summary>
            /// Starting as Empty guarantees that the first assignment in Update is a change. That
            /// change builds a real list in place of the single blank entry added by the
            /// constructor.
            /// </summary>
            MainMenuState state = MainMenuState.Empty;
            /// <summary>
            /// Assigning a new value rebuilds menuItems to match it. Assigning the current value
            /// returns at once, which matters because Update assigns the state every frame.
            /// </summary>
            MainMenuState State
            {
                get { return this.state; }
                set
                {
                    if (state == value)
                        return;

                    state = value;
                    if (menuItems != null)
                        switch (state)
                        {
                            // Seven entries. This order fixes the indices that the SignedInLive
                            // branch of OnSelectEntry expects, with Exit at index 6.
                            case MainMenuState.SignedInLive: this.menuItems.Clear();
                                this.menuItems.Add("Single Player");
                                this.menuItems.Add("Local Multiplayer");
                                this.menuItems.Add("System Link Multiplayer");
                                this.menuItems.Add("Xbox LIVE Multiplayer");
                                this.menuItems.Add("Options");
                                this.menuItems.Add("How to Play");
                                this.menuItems.Add("Exit");
                                break;

                            // Six entries without the LIVE option, so Options moves up to index 3
                            // and Exit sits at 5, matching the SignedInLocal branch.
                            case MainMenuState.SignedInLocal: this.menuItems.Clear();
                                this.menuItems.Add("Single Player");
                                this.menuItems.Add("Local Multiplayer");
                                this.menuItems.Add("System Link Multiplayer");
                                this.menuItems.Add("Options");
                                this.menuItems.Add("How to Play");
                                this.menuItems.Add("Exit");
                                break;

                            // Sign In comes first and System Link is left out, so Single Player
                            // shifts to index 1. The SignedOut branch in OnSelectEntry depends on
                            // this order.
                            case MainMenuState.SignedOut: this.menuItems.Clear();
                                this.menuItems.Add("Sign In");
                                this.menuItems.Add("Single Player");
                                this.menuItems.Add("Local Multiplayer");
                                this.menuItems.Add("Options");
                                this.menuItems.Add("How to Play");
                                this.menuItems.Add("Exit");
                                break;
                        }
                    // A shorter list keeps the cursor on its last entry.
                    if (selectedEntry >= menuItems.Count)
                        selectedEntry = menuItems.Count - 1;
                }
            }

            //The Index of the selected Menu Entry
            int selectedEntry = 0;

            //List of All the Menu Entries
            List<string> menuItems = new List<string>();

        #endregion

        #region Initialization

            /// <summary>
            /// Constructor
            /// </summary>
            public MainMenu()
            {
                // Transitions are now set up to run for 0.5 seconds
                this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
                // No off transition, so the menu disappears at once when it is removed.
                this.TransitionOffTime = TimeSpan.FromSeconds(0.0);

                //Reset menu entry collection
                this.menuItems.Add("");

                Go.profileCheck = true;

                ScreenName = "Main Menu";
            }

            /// <summary>
            /// Load Menu Graphics
            /// </summary>
            public override void LoadContent()
            {
                // Tell Game's Content Manager to Load Any Art and Media needed
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                //Load Fonts
                fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
                fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
                fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

                //Load Textures
                textureG = content.Load<Texture2D>("Textures/Titles/G");
                textureO = content.Load<Texture2D>("Textures/Titles/O");
                textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");
                textureGoCharacter = content.Load<Texture2D>("Textures/MenuItems/JapaneseGo");

                //Initialize the Player's Controller
                Go.ControllerOne = new Player((PlayerIndex)ControllingPlayer);
            }

            /// <summary>
            /// Unloads the resources while switching screens.
            /// </summary>
            public override void UnloadContent()
            {
                // Release the graphics resources.
                content.Unload();
            }

        #endregion

        #region Update and Draw

            /// <summary>
            /// Updates the Game and its Items
            /// </summary>
            public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                           bool coveredByOtherScreen)
            {
                // Sign-in is read every frame, so signing in or out through the guide changes the
                // menu on the next Update without any event handling here.
                bool signedInToLive = false;
                // When no controller has a signed-in gamer at all, the signed-out layout is used.
                if (SignedInGamer.SignedInGamers.Count == 0)
                {
                    State = MainMenuState.SignedOut;
                }
                else
                {
                    // The indexer gives null when the controlling player's pad has no profile,
                    // even if other pads do. That case also falls to SignedOut, so only the
                    // controlling player's profile decides the layout.
                    if (SignedInGamer.SignedInGamers[Go.ControllerOne.PlayerIndex] != null)
                    {
                        //Check if the player is signed in to Xbox LIVE
                        if (SignedInGamer.SignedInGamers[Go.ControllerOne.PlayerIndex].IsSignedInToLive)
                            signedInToLive = true;

                        State = (signedInToLive ? MainMenuState.SignedInLive : MainMenuState.SignedInLocal);
                    }
                    else
                        State = MainMenuState.SignedOut;

                }

                //Update Gamer Presence
                Go.ControllerOne.Update_Presence(GamerPresenceMode.AtMenu);

                if (!coveredByOtherScreen)
                {
                    // Song 0 is requested every frame while nothing covers the menu. How to Play
                    // requests song 1 when it opens, and once it is gone this call asks for song 0
                    // again.
                    ScreenManager.PlaySong(0);
                }

                //Call this function from parent GameScreen Class
                base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            }

            /// <summary>
            /// Handle user Input
            /// </summary>
            public override void HandleInput(InputState input)
            {
                // Input is ignored unless this is the active screen, for example while a message
                // box or a launch screen sits on top.
                if (ScreenState == ScreenState.Active)
                {
                    // Check whether the controller is still connected.
                    if (!input.GamePadWasConnected[(int)ControllingPlayer.Value])
                    {
                        // PlayerIndex is zero based, so PlayerIndex.Two is shown to the user as
                        // "Controller 2".
                        int playerNum = (int)Go.ControllerOne.PlayerIndex + 1;
                        // If not, prompt the user to reconnect the controller.
                        MessageBoxScreen reconnect = new MessageBoxScreen("Controller " + playerNum.ToString() + " was disconnected.\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                        ScreenManager.AddScreen(reconnect, ControllingPlayer);
                    }

                    //Check to see if the Trial Version Info should be displayed
                    if (input.IsButtonPressed_X(ControllingPlayer) && Guide.IsTrialMode)
                        if (CanPlayerBuyGame((PlayerIndex)ControllingPlayer))
                            Guide.ShowMarketplace(ControllingPlayer.Value);
                        else
                            ScreenManager.AddScreen(new MessageBoxScreen("You do not have the proper\nprivileges to purchase content.", "Trial Mode", MessageBoxScreen.MessageBoxType.OkayOnly), ControllingPlayer);

                    // Move to the previous menu entry?
                    if (input.IsMenuUp(ControllingPlayer))
                    {

                        // Moving up from the first entry wraps around: in a six-entry list, 0
                        // becomes -1 and then 5.
                        ScreenManager.Sound_Move.Play();
                        selectedEntry--;

                        if (selectedEntry < 0)
                            selectedEntry = menuItems.Count - 1;

                    }

                    // Move to the next menu entry?
                    if (input.IsMenuDown(ControllingPlayer))
                    {
                        ScreenManager.Sound_Move.Play();
                        // Moving down past the last entry wraps to the top: in the seven-entry
                        // LIVE list, 6 becomes 7 and then 0.
                        selectedEntry++;

                        if (selectedEntry >= menuItems.Count)
                            selectedEntry = 0;
                    }

                    // Accept or cancel the menu?
                    PlayerIndex playerIndex;
                    // playerIndex receives the pad that pressed select and is handed to
                    // OnSelectEntry, which assigns each new screen to that index.
                    if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                    {
                        ScreenManager.Sound_Click.Play();
                        OnSelectEntry(selectedEntry, playerIndex);
                    }
                }
            }

            /// <summary>
            /// Handler for when the user has chosen a menu entry.
            /// </summary>
            protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
            {
                // The same index means different actions in different states. For example, index 0
                // signs in when SignedOut but starts Single Player otherwise, so each branch must
                // mirror the list the State setter builds for that state.
                switch (State)
                {
                    case MainMenuState.SignedOut:
                        switch (entryIndex)
                        {
                            case 0:
                                // The sign-in request is skipped while the guide is already on
                                // screen. ShowSignIn(1, false) asks for one pane and accepts local
                                // as well as LIVE profiles.
                                if (!Guide.IsVisible)
                                    Guide.ShowSignIn(1, false);
                                break;
                            case 1:
                                ScreenManager.AddScreen(new SinglePlayerLaunch(), playerIndex);
                                break;
                            case 2:
                                ScreenManager.AddScreen(new LocalMultiplayerLaunch(), playerIndex);
                                break;
                            case 3:
                                ScreenManager.AddScreen(new GameOptions(), playerIndex);
                                break;
                            case 4:
                                // Song 1 is requested before How to Play opens; Update switches
                                // back to song 0 once the menu is uncovered.
                                ScreenManager.PlaySong(1);
                                ScreenManager.AddScreen(new HowToPlay(), playerIndex);
                                break;
                            case 5:
                                OnCancel(playerIndex);
                                break;
                        }

                        break;
                    case MainMenuState.SignedInLocal:
                        switch (entryIndex)
                        {
                            case 0:
                                ScreenManager.AddScreen(new SinglePlayerLaunch(), playerIndex);
                                break;
                            case 1:
                                ScreenManager.AddScreen(new LocalMultiplayerLaunch(), playerIndex);
                                break;
                            case 2:
                                // Trial players get a message box instead of the System Link
                                // screen, while the entry stays visible in the list.
                                if (!Guide.IsTrialMode)
                                    ScreenManager.AddScreen(new SystemLinkLaunch(), playerIndex);
                                else
                                    ScreenManager.AddScreen(new MessageBoxScreen("This feature is not available in\nthe trial.", "Trial Mode", MessageBoxScreen.MessageBoxType.OkayOnly), playerIndex);
                                break;
                            case 3:
                                ScreenManager.AddScreen(new GameOptions(), playerIndex);
                                break;
                            case 4:
                                ScreenManager.PlaySong(1);
                                ScreenManager.AddScreen(new HowToPlay(), playerIndex);
                                break;
                            case 5:
                                OnCancel(playerIndex);
                                break;
                        }
                        break;
                    case MainMenuState.SignedInLive:
                        switch (entryIndex)
                        {
                            case 0:
                                ScreenManager.AddScreen(new SinglePlayerLaunch(), playerIndex);
                                break;
                            case 1:
                                ScreenManager.AddScreen(new LocalMultiplayerLaunch(), playerIndex);
                                break;
                            case 2:
                                if (!Guide.IsTrialMode)
                                    ScreenManager.AddScreen(new SystemLinkLaunch(), playerIndex);
                                else
                                    ScreenManager.AddScreen(new MessageBoxScreen("This feature is not available in\nthe trial.", "Trial Mode", MessageBoxScreen.MessageBoxType.OkayOnly), playerIndex);
                                break;
                            case 3:
                                // Same trial gate for the LIVE entry, which exists only in the
                                // SignedInLive list.
                                if (!Guide.IsTrialMode)
                                    ScreenManager.AddScreen(new XboxLiveLaunch(), playerIndex);
                                else
                                    ScreenManager.AddScreen(new MessageBoxScreen("This feature is not available in\nthe trial.", "Trial Mode", MessageBoxScreen.MessageBoxType.OkayOnly), playerIndex);
                                break;
                            case 4:
                                ScreenManager.AddScreen(new GameOptions(), playerIndex);
                                break;
                            case 5:
                                ScreenManager.PlaySong(1);
                                ScreenManager.AddScreen(new HowToPlay(), playerIndex);
                                break;
                            case 6:
                                OnCancel(playerIndex);
                                break;
                        }
                        break;
                }


            }

            /// <summary>
            /// Handler for when the user has cancelled the menu.
            /// </summary>
            protected void OnCancel(PlayerIndex playerIndex)
            {

                // Exiting needs a Yes on this box. Only its Accepted event ends the game, so
                // declining leaves the menu exactly as it was.
                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit the game?", "Exit?", MessageBoxScreen.MessageBoxType.YesNo);

                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
            }

            /// <summary>
            /// Subscribed in OnCancel; it ends the whole game through Game.Exit.
            /// </summary>
            void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
            {
                ScreenManager.Game.Exit();
            }

            /// <summary>
            /// Draws the Menu Screen on the Screen Manager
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
                spriteBatch.Draw(textureG, new Vector2(xpos, ypos), white);
                // The O is placed directly after the G by offsetting it by the G texture's width:
                // a 200-pixel-wide G puts the O at x = 376.
                spriteBatch.Draw(textureO, new Vector2(xpos + textureG.Width, ypos), white);

                //Draw Menu Items
                xpos = 30;
                // Rows are 50 pixels apart starting at y = 300, and the cursor sits 9 pixels above
                // its row. Entry 2 therefore draws its text at y = 400 and the cursor at y = 391.
                ypos = 300;

                //Draw Yellow Cursor
                if (ScreenState == ScreenState.Active)
                    spriteBatch.Draw(textureCursor, new Vector2(xpos, ypos + 50 * selectedEntry - 9), white);

                // Text starts 105 pixels to the right of the cursor's x of 30, at x = 135.
                xpos += 105;
                for (int index = 0; index < menuItems.Count; index++)
                {
                    // The white highlight appears only when the screen is fully on
                    // (TransitionPosition 0); during the half-second transition every entry is
                    // drawn black.
                    if (TransitionPosition == 0)
                    {
                        if (index == selectedEntry)
                            spriteBatch.DrawString(fontMenu, menuItems[index], new Vector2(xpos, ypos + 50 * index), white);
                        else
                            spriteBatch.DrawString(fontMenu, menuItems[index], new Vector2(xpos, ypos + 50 * index), black);
                    }
                    else
                        spriteBatch.DrawString(fontMenu, menuItems[index], new Vector2(xpos, ypos + 50 * index), black);
                }

                //Draw Screen Options
                xpos = 128;
                ypos += 364;

                xpos = 760;
                ypos = 120;
                spriteBatch.Draw(textureGoCharacter, new Vector2(xpos, ypos), white);

                // Matches the X-button check in HandleInput that opens the marketplace in trial
                // mode. The button-font glyph is drawn at 65% scale next to the hint text.
                if (Guide.IsTrialMode)
                {
                    spriteBatch.DrawString(fontButtons, "&", new Vector2(780, 550), white, 0.0f, Vector2.Zero, 0.65f, SpriteEffects.None, 1);
                    spriteBatch.DrawString(fontInfo, "Purchase Full Version", new Vector2(835, 597), black);
                }

                //End and Close Sprite Batch
                spriteBatch.End();
            }
        #endregion

        #region Trial Mode Functions

            /// <summary>
            /// Whether the specified player has permission to buy the app.
            /// </summary>
            private bool CanPlayerBuyGame(PlayerIndex player)
            {
                // The indexer gives null when no profile is signed in on that pad. Such a player
                // gets false, and so sees the no-privileges message box instead of the
                // marketplace.
                SignedInGamer gamer = SignedInGamer.SignedInGamers[player];
                if (gamer == null)
                    return false;

                // With a profile present, its purchase privilege alone decides the result.
                return gamer.Privileges.AllowPurchaseContent;
            }

        #endregion

    }
}
