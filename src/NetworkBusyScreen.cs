/*
 * Shows a dimmed popup with a message and animated dots while an asynchronous network operation
 * runs. Each Update polls the IAsyncResult. Once it has completed, the screen raises
 * OperationCompleted with that result and exits. Callers subscribe to the event to finish the
 * operation, as SystemLinkLaunch does with EndCreate and the search results screen.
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
    class NetworkBusyScreen : GameScreen
    {
        string message;
        /// <summary>
        /// Cleared once the operation has finished; null means there is nothing left to report.
        /// </summary>
        IAsyncResult asyncResult;
        /// <summary>
        /// Cycles 0, 1, 2; each Draw call adds one, two or three dots and moves to the next phase.
        /// </summary>
        int dotPhase = 0;

        public event EventHandler<OperationCompletedEventArgs> OperationCompleted;

        public NetworkBusyScreen(string message, IAsyncResult asyncResult)
        {
            this.message = message;
            this.asyncResult = asyncResult;

            // As a popup, the screens beneath are still drawn, behind the dimming.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.1);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Setting asyncResult to null afterwards makes this check fail on every later Update,
            // so the event is raised at most once per screen.
            if (asyncResult != null && asyncResult.IsCompleted)
            {
                if (OperationCompleted != null)
                {
                    OperationCompleted(this, new OperationCompletedEventArgs(asyncResult));
                }

                ExitScreen();
                asyncResult = null;
            }
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Darkens whatever is already in the back buffer by 0.75 before the text goes on top.
            ScreenManager.FadeBackBufferToBlack(0.75f);

             
            Vector2 drawPos = new Vector2(0,0);

            String dottedMessage = message;


            // The position is centred on the plain message, without the dots, so the dots extend
            // to the right and the text does not jump. A 300-wide message starts at X = 640 - 150
            // = 490.
            drawPos.X = (1280/2) - (ScreenManager.Font.MeasureString(message).X/2);
            drawPos.Y = (720/2) - (ScreenManager.Font.MeasureString(message).Y/2);

            spriteBatch.Begin();

            // The phase moves on every Draw call, so the dot count changes once per frame drawn
            // and not on a timer.
            switch(dotPhase)
            {
                case 0:
                    dottedMessage = dottedMessage + ".";
                    dotPhase = 1;
                    break;
                case 1:
                    dottedMessage = dottedMessage + "..";
                    dotPhase = 2;
                    break;
                case 2:
                    dottedMessage = dottedMessage + "...";
                    dotPhase = 0;
                    break;

            }


            spriteBatch.DrawString(ScreenManager.Font, dottedMessage, drawPos, Color.White);
            spriteBatch.End();


        }
    }
}
