using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Go
{
    /// <summary>
    /// The full-screen background behind the menus. It sits below them on the stack and stays
    /// drawn while they cover it, and it hides the board behind the pause and game-over menus.
    /// </summary>
    class BackgroundScreenMenu : GameScreen
    {
        ContentManager content;
        Texture2D blank;

        public BackgroundScreenMenu()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            blank = content.Load<Texture2D>("Textures/blank");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Passes false for coveredByOtherScreen, so the menus above never hide the background.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            spriteBatch.Begin();
            spriteBatch.Draw(blank, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.Gray);
            spriteBatch.End();
        }
    }
}
