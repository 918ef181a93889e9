#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Go
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields
        string message;
        string title;
        string[] messageLines;
        Texture2D backgroundTexture;
        SpriteFont fontTitle, fontInfo, fontButtons;
        private bool isVisible = true;
        MessageBoxType messageBoxType = MessageBoxType.OkayOnly;

        public enum MessageBoxType
        {
            Temp, OkayOnly, OkayCancel, YesNo
        }

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageBoxScreen(string message, string title, MessageBoxType type)
        {
            // The 0.2 second transitions drive TransitionAlpha, which Draw uses for the background
            // dimming.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
            this.title = title;
            this.message = message;
            this.messageBoxType = type;

            // As a popup, the screens beneath stay drawn and are darkened rather than hidden.
            IsPopup = true;
            // The message is split once here, so changing message later has no effect on what is
            // drawn.
            SplitMessage();
        }


        /// <summary>
        /// Loads the background texture needed for the MessageBoxScreen.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            backgroundTexture = content.Load<Texture2D>("Textures/MessageBox");
            fontTitle = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");
        }

        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Select and cancel are tested in that order, so when both arrive in one frame only
            // Accepted is raised.
            if (messageBoxType != MessageBoxType.Temp)
            {
                PlayerIndex playerIndex;
            
                // We pass in our ControllingPlayer, which may either be null (to
                // accept input from any player) or a specific index. If we pass a null
                // controlling player, the InputState helper returns to us which player
                // actually provided the input. We pass that through to our Accepted and
                // Cancelled events, so they can tell which player triggered them.
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    // Raise the accepted event, then exit the message box.
                    if (Accepted != null)
                        Accepted(this, new PlayerIndexEventArgs(playerIndex));
                    // Hiding the box at once stops it being drawn during the 0.2 second transition
                    // off; only the screen fade beneath keeps animating.
                    isVisible = false;
                    ExitScreen();
                }
                else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                {
                    // Raise the cancelled event, then exit the message box.
                    if (Cancelled != null)
                        Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                    isVisible = false;
                    ExitScreen();
                }
            }
        }


        #endregion

        #region Draw


        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2f / 3);
            
            // Center the message text in the viewport.
            Vector2 backgroundPosition = Vector2.Zero;
            // Positions assume a 1280x720 layout centred on (640, 360) rather than reading the
            // viewport size, so the box stays fixed if the resolution changes.
            backgroundPosition.X = 640 - (backgroundTexture.Width / 2);
            backgroundPosition.Y = 360 - (backgroundTexture.Height / 2);
            Vector2 titlePosition = Vector2.Zero;
            titlePosition.X = 640 - fontTitle.MeasureString(title).X / 2;
            titlePosition.Y = 360f - fontTitle.MeasureString(title).Y / 2 - 98;
            Vector2 linePosition = Vector2.Zero;
            Vector2 leftButtonPosition = Vector2.Zero;
            leftButtonPosition.X = 640 - (backgroundTexture.Width / 2) + 5;
            leftButtonPosition.Y = 400;
            Vector2 rightButtonPosition = Vector2.Zero;
            rightButtonPosition.X = 640 + (backgroundTexture.Width / 2) - 52;
            rightButtonPosition.Y = 400;

            if (isVisible)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(backgroundTexture, backgroundPosition, Color.White);
                spriteBatch.DrawString(fontTitle, title, titlePosition, Color.Black);

                // One line per element of messageLines, each centred horizontally on x = 640 and
                // stepped 25 pixels down from 60 above the centre; a three-line message puts its
                // lines at offsets -60, -35 and -10 before half-height correction.
                for (int i = 0; i < messageLines.Length; i++)
                {
                    linePosition.X = 640 - fontInfo.MeasureString(messageLines[i]).X / 2; ;
                    linePosition.Y = 360 - fontInfo.MeasureString(messageLines[i]).Y / 2 -60 + (i * 25);
                    spriteBatch.DrawString(fontInfo, messageLines[i], linePosition, Color.Black); 
                }

                    // Temp draws no buttons, and HandleInput ignores input for it, so something
                    // else must call ExitScreen to close a Temp box.
                    if(messageBoxType == MessageBoxType.OkayOnly)
                    {
                        // The glyphs "'" and ")" come from fontButtons and are drawn at 0.6 scale
                        // as button icons; their labels are offset from the icon's top-left by
                        // hand-tuned amounts.
                        spriteBatch.DrawString(fontButtons, "'",
                            rightButtonPosition, Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(fontTitle, "Okay", new Vector2(rightButtonPosition.X - 82, rightButtonPosition.Y + 36),
                            Color.Black);
                    }
                    else if(messageBoxType == MessageBoxType.OkayCancel)
                    {
                        spriteBatch.DrawString(fontButtons, ")", leftButtonPosition,
                            Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(fontTitle, "Cancel", new Vector2(leftButtonPosition.X + 47, leftButtonPosition.Y + 36),
                            Color.Black);
                        spriteBatch.DrawString(fontButtons, "'",
                            rightButtonPosition, Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(fontTitle, "Okay", new Vector2(rightButtonPosition.X - 82, rightButtonPosition.Y + 36),
                            Color.Black);
                    }
                    else if(messageBoxType == MessageBoxType.YesNo)
                    {
                        spriteBatch.DrawString(fontButtons, ")", leftButtonPosition,
                            Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 1);
                        spriteBatch.DrawString(fontTitle, "No", new Vector2(leftButtonPosition.X + 47, leftButtonPosition.Y + 36),
                            Color.Black);
                        spriteBatch.DrawString(fontButtons, "'",
                            rightButtonPosition, Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 1);
                        // "Yes" is shorter than "Okay", so it is shifted by 52 instead of 82 to
                        // keep it close to the right-hand icon.
                        spriteBatch.DrawString(fontTitle, "Yes", new Vector2(rightButtonPosition.X - 52, rightButtonPosition.Y + 36),
                            Color.Black);
                    }

                spriteBatch.End();
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Split the message up into string elements when it has a newline flag in it.
        /// </summary>
        public void SplitMessage()
        {
            int numberOfNewLines = 0;
            // Counting first means a message without '\n' is wrapped as a single element, giving
            // the same result Split would, but without allocating a separator array.
            for (int i = 0; i < message.Length; i++)
            {
                if (message[i] == '\n')
                {
                    numberOfNewLines++;
                }
            }
            if (numberOfNewLines > 0)
            {
                // A trailing '\n' yields an empty final element, which still takes a 25 pixel
                // line; "\r" is not removed, so "\r\n" endings leave a '\r' in each line.
                messageLines = message.Split(new char[] { '\n' });
            }
            else
            {
                this.messageLines = new string[1];
                this.messageLines[0] = message;
            }
        }

        #endregion
    }
}
