/*
 * Title screen that draws the two logo letters, a two-entry menu with a cursor and a character
 * picture, and sends the player either to the main menu or to an exit confirmation box.
 * LoadContent loads all art into a content manager owned by this screen, starts song 0 and
 * subscribes to the static profile sign-in and sign-out events. While Go.profileCheck is true,
 * those events raise a message box; closing it clears the screen stack above the bottom screen and
 * builds a fresh background and title screen. selectedEntry is shared by HandleInput, which moves
 * and wraps it, and Draw, which places the cursor and highlight from it.
 */
namespace Go
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    class PressStartScreen : GameScreen
    {
        // backGround and Initial Menu Design of titlemenu Screen
        #region Fields
        ContentManager content;
        SpriteFont fontMenu;
        Texture2D textureG, textureO, textureCursor, textureGoCharacter;

        /// <summary>
        /// Index into menuItems, kept within 0 to menuItems.Length - 1 by the wrapping in
        /// HandleInput.
        /// </summary>
        int selectedEntry = 0;
        string[] menuItems = { "Press Start to Begin", "Exit" };
        #endregion
        #region Initialization

        public PressStartScreen()
        {
            // Half a second to fade in and no fade out; Draw feeds TransitionAlpha into every
            // colour, so the whole screen fades with it.
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        public override void LoadContent()
        {
            // The manager is made only once, so a second LoadContent reuses it, and UnloadContent
            // frees everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            textureG = content.Load<Texture2D>("Textures/Titles/G");
            textureO = content.Load<Texture2D>("Textures/Titles/O");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");
            textureGoCharacter = content.Load<Texture2D>("Textures/MenuItems/JapaneseGo");
            // These static event subscriptions stay after UnloadContent, so the notices still come
            // on the main menu; MessageBoxHandler removes them when it makes a new title screen.
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(OnGamerSignedIn);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(OnGamerSignedOut);

            //music background
            ScreenManager.PlaySong(0);
        }

        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion
        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #endregion
        #region Handle Input
         public override void HandleInput(InputState input)
         {
            // Input is ignored unless this screen is active, so a message box on top keeps the
            // selection from moving underneath it.
            if (ScreenState == ScreenState.Active)
            {
                if (input.IsMenuUp(ControllingPlayer))
                {
                    this.ScreenManager.Sound_Move.Play();
                    selectedEntry--;

                    // Wraps around: with two items, Up from entry 0 goes to entry 1.
                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;
                }

                if (input.IsMenuDown(ControllingPlayer))
                {
                    this.ScreenManager.Sound_Move.Play();
                    selectedEntry++;

                    if (selectedEntry >= menuItems.Length)
                        selectedEntry = 0;
                }

                PlayerIndex playerIndex;
                // playerIndex reports which pad pressed select, and it is passed on so the next
                // screen belongs to that player.
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    this.ScreenManager.Sound_Click.Play();
                    OnSelectEntry(selectedEntry, playerIndex);
                }
            }
        }

        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            switch (entryIndex)
            {
                // Menu Option 1
                case 0:
                    // The main menu is added before this screen removes itself, so the stack is
                    // never left without a menu screen.
                    this.ScreenManager.AddScreen(new MainMenu(), playerIndex);
                    this.ScreenManager.RemoveScreen(this);
                    break;

                // Menu Option 2
                case 1:
                 // Exit does not quit at once; it asks first.
                 OnCancel(playerIndex);
                 break;
            }
        }

        protected void OnCancel(PlayerIndex playerIndex)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit the game?", "Exit?", MessageBoxScreen.MessageBoxType.YesNo);
            // Only Accepted is wired, so answering No just closes the box and returns to this
            // menu.
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }
        void confirmwarning(IAsyncResult result)
        {
            int? chosenButton = Guide.EndShowMessageBox(result);
        }
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
        #endregion
        #region Draw
        public override void Draw(GameTime gameTime)
        {
            int x = 0;
            int y = 0;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullScreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Color colorWhite = new Color(255, 255, 255, TransitionAlpha);
            Color colorBlack = new Color(0, 0, 0, TransitionAlpha);
            spriteBatch.Begin();
            x = 176;
            y = 80;
            spriteBatch.Draw(textureG, new Vector2(x, y), colorWhite);
            // O is placed right after G, offset by G's width.
            spriteBatch.Draw(textureO, new Vector2(x + textureG.Width, y), colorWhite);
         
            x = 30;
            // Menu rows start at y = 330 and are 60 apart.
            y = y + 250;

            if (ScreenState == ScreenState.Active)
                spriteBatch.Draw(textureCursor, new Vector2(x, y + 60 * selectedEntry - 9), colorWhite);

            // Text starts at x = 135, 105 pixels right of the cursor.
            x = x + 105;   
            for (int i = 0; i < menuItems.Length; i++)
            {
                // The white highlight appears only once the screen has fully transitioned on;
                // until then every item is drawn black.
                if (TransitionPosition == 0f)
                {
                    if (i == selectedEntry)
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + 60 * i), colorWhite);//highlight
                    else
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + 60 * i), colorBlack);//non-highlight
                }
                else
                {
                    spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + 60 * i), colorBlack);//non-highlight   
                }
            }

            // Fixed position, not scaled to the viewport size.
            x = 760;
            y = 120;
            spriteBatch.Draw(textureGoCharacter, new Vector2(x, y), colorWhite);

            spriteBatch.End();
        }
        #endregion
        #region Signing In and Out
        void OnGamerSignedOut(object sender, SignedOutEventArgs e)
        {
            // The notice appears only when Go.profileCheck is true; otherwise a sign-out changes
            // nothing here.
            if (Go.profileCheck == true)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("A profile has\nsigned out. You will be returned to the\ntitle screen.", "Profile Sign Out", MessageBoxScreen.MessageBoxType.OkayOnly);
                // Accepted and Cancelled share one handler, so dismissing the box either way
                // resets to the title screen.
                messageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(this.MessageBoxHandler);
                messageBox.Cancelled += new EventHandler<PlayerIndexEventArgs>(this.MessageBoxHandler);
                ScreenManager.AddScreen(messageBox, e.Gamer.PlayerIndex);
            }
        }

        void OnGamerSignedIn(object sender, SignedInEventArgs e)
        {
            // Same rule as for sign-out: nothing happens unless Go.profileCheck is true.
            if (Go.profileCheck == true)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("A new profile has\nsigned in. You will be returned to the\ntitle screen.", "Profile Sign In", MessageBoxScreen.MessageBoxType.OkayOnly);
                messageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(this.MessageBoxHandler);
                messageBox.Cancelled += new EventHandler<PlayerIndexEventArgs>(this.MessageBoxHandler);
                ScreenManager.AddScreen(messageBox, e.Gamer.PlayerIndex);
            }
        }

        void MessageBoxHandler(object sender, PlayerIndexEventArgs e)
        {
            GameScreen[] screens = ScreenManager.GetScreens();
            // The loop walks down from the top and stops before index 0, so the bottom screen
            // stays; with four screens it removes 3, 2 and 1.
            for (int i = screens.Length - 1; i != 0; i--)
            {
                ScreenManager.RemoveScreen(screens[i]);
            }
            // The new title screen subscribes in its place.
            SignedInGamer.SignedIn -= OnGamerSignedIn;
            SignedInGamer.SignedOut -= OnGamerSignedOut;
            // The background goes in first so the new title screen is drawn over it; a null player
            // index lets any pad control them.
            ScreenManager.AddScreen(new BackgroundScreenMenu(), null);
            ScreenManager.AddScreen(new PressStartScreen(), null);
        }
        #endregion
    }
}
