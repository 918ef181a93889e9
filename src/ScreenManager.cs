using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using static Go.Go;

namespace Go
{
    /// <summary>
    /// Keeps a stack of screens in which the last entry is the topmost. It updates them top-down,
    /// draws them bottom-up, and owns shared sounds, music and the sprite batch.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// Order matters: index 0 is the bottom screen and the last index is the top screen that
        /// receives input first.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Working copy rebuilt every Update, so screens added or removed during an update do not
        /// disturb the loop over them.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        SpriteBatch spriteBatch;
        SpriteFont font;
        public Texture2D blankTexture;

        /// <summary>
        /// Set only after base.Initialize has run LoadContent. Screens added before that point are
        /// loaded by the LoadContent loop, and screens added later load in AddScreen, so no screen
        /// loads twice.
        /// </summary>
        bool isInitialized;

        bool traceEnabled;

        SoundEffect soundClick, soundMove, soundPlace, soundChange;

        public SoundEffectInstance Sound_Click;
        public SoundEffectInstance Sound_Move;
        public SoundEffectInstance Sound_Place;
        public SoundEffectInstance Sound_Change;

        public Song Song_Menu;
        public Song Song_Tutorial;
        public Song Song_Game;
        
        /// <summary>
        /// Starts at -1 so the first PlaySong call with any of 0, 1 or 2 always starts playback.
        /// </summary>
        int currentSong = -1;

        #endregion

        #region Properties


        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }


        public SpriteFont Font
        {
            get { return font; }
        }


        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
        }


        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            isInitialized = true;
        }




        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            ContentManager content = Game.Content;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("Fonts/fontDesc");
            blankTexture = content.Load<Texture2D>("Textures/blank");

            soundClick = content.Load<SoundEffect>(@"Audio\Click_Menu");
            soundPlace = content.Load<SoundEffect>(@"Audio\Place_Stone");
            soundMove = content.Load<SoundEffect>(@"Audio\Menu_Change");
            soundChange = content.Load<SoundEffect>(@"Audio\Options_Change");

            Song_Game = content.Load<Song>(@"Music\Game");
            Song_Menu = content.Load<Song>(@"Music\Menu");
            Song_Tutorial = content.Load<Song>(@"Music\Tutorial");

            Sound_Click = soundClick.CreateInstance();
            Sound_Place = soundPlace.CreateInstance();
            Sound_Move = soundMove.CreateInstance();
            Sound_Change = soundChange.CreateInstance();

            // Halves every effect and the music until SetOptions applies a player's settings.
            SoundEffect.MasterVolume = .5f;
            MediaPlayer.Volume = .5f;
            // Songs loop until PlaySong stops them for a different song.
            MediaPlayer.IsRepeating = true;
            Sound_Click.Volume = 1f;
            Sound_Place.Volume = 1f;
            Sound_Move.Volume = 1f;
            Sound_Change.Volume = 1f;
            
            
            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // While the game window is inactive, no screen receives input this frame.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Only screens transitioning on or active can take input focus or cover the
                // screens below. Screens transitioning off or hidden pass both flags through
                // unchanged.
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // Marks focus as taken so only the topmost eligible screen handles input
                        // each frame.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled) TraceScreens();
        }


        /// <summary>
        /// Prints a list of all the screens, for debugging.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
            {
                screenNames.Add(screen.GetType().Name);

                System.Diagnostics.Debug.WriteLine(string.Join(", ", screenNames.ToArray()));
            }
        }


        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Drawn from the bottom of the stack up, so higher screens and popups paint over lower
            // ones.
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }



        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            // Cleared so a screen that exited earlier can be added again without being removed
            // straight away.
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also dropped from the working copy so a screen removed during Update is not updated
            // later in the same frame.
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            // Alpha 0 leaves the frame unchanged and 1 covers it fully in black.
            Viewport viewport = GraphicsDevice.Viewport;

            // Opens its own batch, so it must be called outside any other Begin/End pair on this
            // sprite batch.
            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color(0f, 0f, 0f, alpha));

            spriteBatch.End();
        }

        /// <summary>
        /// Player volumes are stored on a 0 to 10 scale and divided by 10. For example, a
        /// SoundVolume of 7 becomes a master volume of 0.7. A player matching neither controller
        /// leaves both volumes as they are, and ControllerOne is checked first.
        /// </summary>
        public void SetOptions(PlayerIndex player)
        {
            if (ControllerOne.PlayerIndex == player)
            {
                SoundEffect.MasterVolume = ControllerOne.SoundVolume / 10f;
                MediaPlayer.Volume = ControllerOne.MusicVolume / 10f;
                                
            }
            else if (ControllerTwo.PlayerIndex == player)
            {
                SoundEffect.MasterVolume = ControllerTwo.SoundVolume / 10f;
                MediaPlayer.Volume = ControllerTwo.MusicVolume / 10f;
            }
        }

        /// <summary>
        /// Song numbers are 0 for menu, 1 for tutorial and 2 for game. Asking again for the current
        /// number does nothing, so the song keeps playing rather than restarting. Any other number
        /// stops the music and is still recorded as current.
        /// </summary>
        public void PlaySong(int song)
        {
            if (currentSong != song)
            {
                currentSong = song;
                MediaPlayer.Stop();

                switch (song)
                {
                    case 0:
                        MediaPlayer.Play(Song_Menu);
                        break;
                    case 1:
                        MediaPlayer.Play(Song_Tutorial);
                        break;
                    case 2:
                        MediaPlayer.Play(Song_Game);
                        break;
                }
            }
        }

        #endregion
    }
}
