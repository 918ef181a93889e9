/*
 * Shows a logo splash over a white top half and a light grey bottom half of the screen. It closes
 * itself after four seconds of game time, or sooner if A, B, Back or Start is pressed while the
 * screen is fully active. The fade-in lasts one second and the exit has no fade, so whatever lies
 * beneath shows at once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Go
{
    class LogoScreen : GameScreen
    {
        /// <summary>
        /// A private ContentManager lets UnloadContent release only this screen's two textures.
        /// </summary>
        ContentManager content;

        Texture2D logo;
        Texture2D blank;
        /// <summary>
        /// Seconds still to show; Update subtracts each frame's elapsed time until it reaches zero
        /// or below.
        /// </summary>
        float timer = 4.0f;

        public LogoScreen()
        {

            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            logo = content.Load<Texture2D>(@"Textures\drabelix");
            blank = content.Load<Texture2D>(@"Textures\blank");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            if (timer > 0)
                timer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            else
            {
                // Update keeps running after the timer runs out, so the IsExiting check keeps
                // ExitScreen from being called again every frame.
                if (!IsExiting)
                    ExitScreen();
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input)
        {
            // Input is ignored while the screen is still fading in. ControllingPlayer is passed on
            // unchanged, and the game adds this screen with null.
            if (ScreenState == ScreenState.Active)
            {
                if (input.IsButtonPressed_A(ControllingPlayer) ||
                    input.IsButtonPressed_B(ControllingPlayer) ||
                    input.IsButtonPressed_Back(ControllingPlayer) ||
                    input.IsButtonPressed_Start(ControllingPlayer))
                {
                    ExitScreen();
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            Color textColor = new Color(255, 255, 255, TransitionAlpha);
            Color bgColor = new Color((float)127, (float)127, (float)127, TransitionAlpha);

            Rectangle topScreen = new Rectangle(0, 0, 1280, 360);
            Rectangle bottomScreen = new Rectangle(0, 360, 1280, 360);

            spriteBatch.Begin();


            // The one-texture blank is stretched over each half: white on top (y 0 to 360),
            // Gainsboro below (y 360 to 720).
            spriteBatch.Draw(blank, topScreen, Color.White);
            spriteBatch.Draw(blank, bottomScreen, Color.Gainsboro);

            // Centres the logo on the point (640, 360); a 400x200 logo is drawn at (440, 260).
            // Only the logo carries TransitionAlpha, so it fades in while the background does not.
            spriteBatch.Draw(logo, new Vector2(640 - (logo.Width / 2), 360 - (logo.Height /2)), textColor);

            spriteBatch.End();





        }
    }
}
