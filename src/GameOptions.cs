/*
 * Presents an in-game settings screen where the controlling player sets cursor speed, effects
 * volume, music volume and rumble, can view credits, and leaves through a keep-changes prompt.
 * LoadContent copies the current values from whichever of ControllerOne or ControllerTwo owns the
 * screen into local fields. HandleInput edits only those local copies as the player moves through
 * the menu, and Draw renders them each frame. Leaving, by the back input or the last menu entry,
 * opens a yes/no message box. Accepting writes the copies back to the matching controller and
 * calls ScreenManager.SetOptions; declining just removes the screen, so the edits are dropped.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using static Go.Go;

namespace Go
{
    internal class GameOptions : GameScreen
    {
        /// <summary>
        /// Created on the first LoadContent call and reused after that. UnloadContent unloads it,
        /// which releases the fonts and textures this screen loaded through it.
        /// </summary>
        ContentManager content;

        SpriteFont fontMenu;
        SpriteFont fontDesc;
        SpriteFont fontInfo;
        SpriteFont fontButtons;

        Texture2D textureGame;
        Texture2D textureSettings;
        Texture2D textureCursor;

        /// <summary>
        /// Index into menuItems. The wrap-around in HandleInput keeps it within 0 to 5.
        /// </summary>
        int selectedEntry = 0;
        /// <summary>
        /// HandleInput and Draw refer to these entries by hard-coded position: 0 to 3 are the
        /// adjustable values, 4 shows the credits and 5 exits. Reordering or inserting entries
        /// means updating those indexes too.
        /// </summary>
        string[] menuItems = { "Cursor Speed:", "Effects Volume:", "Music Volume:", "Rumble:", "Credits", "Exit Game Settings" };
        /// <summary>
        /// Indexed by currentRumble, so 0 means rumble on and 1 means off. This matches the
        /// true/false mapping in LoadContent and in the accept handler.
        /// </summary>
        string[] rumble = { "On", "Off" };

        /// <summary>
        /// Working copies edited by HandleInput. They reach the controller only when the player
        /// accepts the save prompt. Cursor speed stays in 1 to 10 and both volumes stay in 0 to 10,
        /// always moving in whole steps.
        /// </summary>
        float cursorSpeed;
        float effectsVolume;
        float musicVolume;
        int currentRumble = 0;

        public GameOptions()
        {
            // Both fades take half a second. While fading, TransitionPosition is non-zero and Draw
            // hides the values and the highlight.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The null check keeps a repeated LoadContent call from creating a second content
            // manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            fontMenu = content.Load<SpriteFont>("Fonts/fontMenu");
            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");
            fontDesc = content.Load<SpriteFont>("Fonts/fontDesc");
            fontButtons = content.Load<SpriteFont>("Fonts/fontButtons");

            textureGame = content.Load<Texture2D>("Textures/Titles/Game (Options)");
            textureSettings = content.Load<Texture2D>("Textures/Titles/Settings");
            textureCursor = content.Load<Texture2D>("Textures/Backgrounds/backgroundCursor");

            // Compares the nullable ControllingPlayer with each controller's index to decide whose
            // saved settings seed the working copies.
            if (ControllingPlayer == ControllerOne.PlayerIndex)
            {
                cursorSpeed = ControllerOne.CursorSpeed;
                effectsVolume = ControllerOne.SoundVolume;
                musicVolume = ControllerOne.MusicVolume;
                currentRumble = ControllerOne.RumbleOn ? 0 : 1;
            }
            else if (ControllingPlayer == ControllerTwo.PlayerIndex)
            {
                cursorSpeed = ControllerTwo.CursorSpeed;
                effectsVolume = ControllerTwo.SoundVolume;
                musicVolume = ControllerTwo.MusicVolume;
                currentRumble = ControllerTwo.RumbleOn ? 0 : 1;
            }
            else
            {
                // Defaults for a player that matches neither controller. The accept handler writes
                // back only to a matching controller, so values edited from these defaults are not
                // stored anywhere.
                cursorSpeed = 5;
                effectsVolume = 5;
                musicVolume = 5;
                currentRumble = 0;
            }
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Reports the ConfiguringSettings presence through ControllerOne on every frame this
            // screen updates, whichever player controls it.
            ControllerOne.Update_Presence(GamerPresenceMode.ConfiguringSettings);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input)
        {
            // All input is ignored unless the screen is Active, for example during its fade-in or
            // fade-out.
            if (ScreenState == ScreenState.Active)
            {
                #region controller input

                // ControllingPlayer.Value throws if the screen has no controlling player, so this
                // screen must be added with one.
                if (!input.GamePadWasConnected[(int)ControllingPlayer.Value])
                {
                    MessageBoxScreen message = new MessageBoxScreen("Controller " + ((int)ControllingPlayer.Value + 1) + " was disconnected.\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                    ScreenManager.AddScreen(message, ControllingPlayer);
                }

                PlayerIndex player;

                // exits options menu
                if (input.IsGameBack(ControllingPlayer, out player))
                    ExitOptionsScreen();

                // move cursor position up in menu
                if (input.IsMenuUp(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    // Moving up from the first entry wraps to the last one, for example 0 becomes
                    // -1 and then 5.
                    selectedEntry--;

                    if (selectedEntry < 0)
                        selectedEntry = menuItems.Length - 1;
                }

                // move cursor position down in menu
                if (input.IsMenuDown(ControllingPlayer))
                {
                    ScreenManager.Sound_Move.Play();
                    selectedEntry++;

                    // Moving down from the last entry wraps back to the first one, for example 5
                    // becomes 6 and then 0.
                    if (selectedEntry >= menuItems.Length)
                        selectedEntry = 0;
                }

                // selection function pressed
                if (input.IsButtonPressed_A(ControllingPlayer))
                {
                    // Only the last entry exits on A; pressing A on entries 0 to 3 changes the
                    // value instead.
                    if (selectedEntry == 5) // exit only when pressed on
                    {
                        ScreenManager.Sound_Click.Play();
                        ExitOptionsScreen();
                    }

                    ScreenManager.Sound_Change.Play();
                    // A always steps the highlighted value forward. The credits entry (4) and the
                    // exit entry (5) match no case, so the value switch changes nothing for them.
                    switch (selectedEntry)
                    {
                        case 0: // cursor speed
                            // The value wraps past its maximum, for example 10 becomes 11 and then
                            // 1. The minimum cursor speed is 1, not 0.
                            cursorSpeed++;
                            if (cursorSpeed > 10)
                                cursorSpeed = 1;
                            break;

                        case 1: // effects volume
                            // Volumes run from 0 to 10, so 10 becomes 11 and then wraps to 0.
                            effectsVolume++;
                            if (effectsVolume > 10)
                                effectsVolume = 0;
                            break;

                        case 2: // music volume
                            musicVolume++;
                            if (musicVolume > 10)
                                musicVolume = 0;
                            break;

                        case 3: // rumble on/off
                            // With only two states, stepping forward simply toggles between On (0)
                            // and Off (1).
                            currentRumble++;
                            if (currentRumble > 1)
                                currentRumble = 0;
                            break;
                    }
                }
                #endregion

                #region keyboard/mouse input

                // selection function pressed
                else if (input.IsButtonPressed_Right(ControllingPlayer))
                {
                    // This is part of an else-if chain with the A check. Right is tested only when
                    // A was not pressed in the same frame, and Left only when neither was pressed.
                    ScreenManager.Sound_Change.Play();
                    switch (selectedEntry)
                    {
                        case 0: // cursor speed
                            cursorSpeed++;
                            if (cursorSpeed > 10)
                                cursorSpeed = 1;
                            break;

                        case 1: // effects volume
                            effectsVolume++;
                            if (effectsVolume > 10)
                                effectsVolume = 0;
                            break;

                        case 2: // music volume
                            musicVolume++;
                            if (musicVolume > 10)
                                musicVolume = 0;
                            break;

                        case 3: // rumble on/off
                            currentRumble++;
                            if (currentRumble > 1)
                                currentRumble = 0;
                            break;
                    }
                }

                // selection function pressed
                else if (input.IsButtonPressed_Left(ControllingPlayer))
                {
                    ScreenManager.Sound_Change.Play();

                    switch (selectedEntry)
                    {
                        case 0: // cursor speed
                            // Stepping back below the minimum wraps to the top, for example 1
                            // becomes 0 and then 10.
                            cursorSpeed--;
                            if (cursorSpeed < 1)
                                cursorSpeed = 10;
                            break;

                        case 1: // effects volume
                            effectsVolume--;
                            // Volumes may reach 0, so 0 becomes -1 and then wraps to 10.
                            if (effectsVolume < 0)
                                effectsVolume = 10;
                            break;

                        case 2: // music volume
                            musicVolume--;
                            if (musicVolume < 0)
                                musicVolume = 10;
                            break;

                        case 3: // rumble on/off
                            currentRumble--;
                            if (currentRumble < 0)
                                currentRumble = 1;
                            break;
                    }
                }
                #endregion
            }
        }

        private void ExitOptionsScreen()
        {
            // The message box carries the decision. This screen stays open until one of the two
            // handlers below removes it.
            MessageBoxScreen message = new MessageBoxScreen("Do you want to keep your changes?", "Keep New Settings?", MessageBoxScreen.MessageBoxType.YesNo);
            // Both handlers are attached before the box is added, so whichever answer arrives is
            // handled.
            message.Accepted += ConfirmSaveMessageBoxAccepted;
            message.Cancelled += ConfirmSaveMessageBoxCancelled;

            // Uses ControllingPlayer.Value, which throws if there is no controlling player.
            ScreenManager.AddScreen(message, ControllingPlayer.Value);
        }

        private void ConfirmSaveMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Writes the working copies back to the controller that owns this screen. Index 0 of
            // the rumble array maps to RumbleOn = true.
            if (ControllingPlayer == ControllerOne.PlayerIndex)
            {
                ControllerOne.CursorSpeed = cursorSpeed;
                ControllerOne.SoundVolume = effectsVolume;
                ControllerOne.MusicVolume = musicVolume;
                if (currentRumble == 0)
                    ControllerOne.RumbleOn = true;
                else
                    ControllerOne.RumbleOn = false;
                // SetOptions is called only after every field on the controller has been assigned,
                // so it sees the complete new set.
                ScreenManager.SetOptions(ControllerOne.PlayerIndex);
            }
            else if (ControllingPlayer == ControllerTwo.PlayerIndex)
            {
                ControllerTwo.CursorSpeed = cursorSpeed;
                ControllerTwo.SoundVolume = effectsVolume;
                ControllerTwo.MusicVolume = musicVolume;
                if (currentRumble == 0)
                    ControllerTwo.RumbleOn = true;
                else
                    ControllerTwo.RumbleOn = false;
                ScreenManager.SetOptions(ControllerTwo.PlayerIndex);
            }

            // The screen is removed even when ControllingPlayer matches neither controller; in
            // that case nothing is saved.
            ScreenManager.RemoveScreen(this);
        }

        private void ConfirmSaveMessageBoxCancelled(object sender, PlayerIndexEventArgs e)
        {
            // Declining removes the screen without touching the controllers, so the working copies
            // are simply discarded.
            ScreenManager.RemoveScreen(this);
        }

        public override void Draw(GameTime gameTime)
        {
            int x = 0;
            int y = 0;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // Both colors carry TransitionAlpha, so the titles, cursor and text fade together with
            // the screen's transition.
            Color color = new Color(255.0f, 255.0f, 255.0f, TransitionAlpha);
            Color textColor = new Color(0.0f, 0.0f, 0.0f, TransitionAlpha);

            spriteBatch.Begin();
            {
                // top title
                x = 176;
                y = 80;
                spriteBatch.Draw(textureGame, new Vector2(x, y), color);
                // The second title image is placed right after the first by offsetting by the
                // first's width.
                spriteBatch.Draw(textureSettings, new Vector2(x + textureGame.Width, y), color);

                // option menu
                x = 30;
                // The menu starts at y = 330, and rows are spaced 50 pixels apart.
                y += 250;
                // The cursor appears only while the screen is Active. Its top is y + 50 ×
                // selectedEntry − 9, so entry 2 puts it at 330 + 100 − 9 = 421.
                if (ScreenState == ScreenState.Active)
                    spriteBatch.Draw(textureCursor, new Vector2(x, y + 50 * selectedEntry - 9), color);

                x += 105;
                for (int i = 0; i < menuItems.Length; i++)
                {
                    // While the screen is fading in or out, every item is drawn in textColor so none
                    // is highlighted.
                    if (TransitionPosition == 0)
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + 50 * i), (i == selectedEntry) ? color : textColor);
                    else
                        spriteBatch.DrawString(fontMenu, menuItems[i], new Vector2(x, y + 50 * i), textColor);
                }

                // Values are drawn only once the screen is fully on, each on the same row as its
                // label. The highlighted value is drawn in blue.
                if (TransitionPosition == 0)
                {
                    // Right-aligns each value so that it ends at x = 755. A string 30 pixels wide
                    // is therefore drawn starting at x = 725.
                    x = 755 - (int)fontMenu.MeasureString(cursorSpeed.ToString()).X;
                    spriteBatch.DrawString(fontMenu, cursorSpeed.ToString(), new Vector2(x, y), (selectedEntry == 0) ? Color.Blue : Color.Black); // cursor speed

                    x = 755 - (int)fontMenu.MeasureString(effectsVolume.ToString()).X;
                    spriteBatch.DrawString(fontMenu, effectsVolume.ToString(), new Vector2(x, y + 50), (selectedEntry == 1) ? Color.Blue : Color.Black); // effects volume

                    x = 755 - (int)fontMenu.MeasureString(musicVolume.ToString()).X;
                    spriteBatch.DrawString(fontMenu, musicVolume.ToString(), new Vector2(x, y + 100), (selectedEntry == 2) ? Color.Blue : Color.Black); // music volume

                    x = 755 - (int)fontMenu.MeasureString(rumble[currentRumble]).X;
                    spriteBatch.DrawString(fontMenu, rumble[currentRumble], new Vector2(x, y + 150), (selectedEntry == 3) ? Color.Blue : Color.Black); // rumble toggle
                }

                // info
                x = 128;
                y += 364;
                // Highlighting the credits entry replaces the controls panel with the credits. Any
                // other entry shows the controls.
                if (selectedEntry == 4)
                {
                    Draw_Credits(spriteBatch, textColor);
                }
                else
                {
                    Draw_Controls_Info(spriteBatch, textColor, color);
                }

            }
            spriteBatch.End();
        }

        /// <summary>
        /// Draws credits.
        /// </summary>
        /// <param name="spriteBatch">spriteBatch</param>
        /// <param name="color">font color</param>
        public void Draw_Credits(SpriteBatch spriteBatch, Color color)
        {
            // Role labels start at x = 780, and names are right-aligned to end at x = 1130. Rows
            // step 40 pixels down the screen.
            spriteBatch.DrawString(fontDesc, "Developer:", new Vector2(780, 105), color);
            spriteBatch.DrawString(fontMenu, "Sample Studio", new Vector2(1130 - fontMenu.MeasureString("Sample Studio").X, 145), color);

            spriteBatch.DrawString(fontDesc, "Programmer:", new Vector2(780, 185), color);
            spriteBatch.DrawString(fontMenu, "Coder42", new Vector2(1130 - fontMenu.MeasureString("Coder42").X, 225), color);

            spriteBatch.DrawString(fontDesc, "Graphic Design:", new Vector2(780, 265), color);
            spriteBatch.DrawString(fontMenu, "Coder42", new Vector2(1130 - fontMenu.MeasureString("Coder42").X, 305), color);
            spriteBatch.DrawString(fontMenu, "ArtFan", new Vector2(1130 - fontMenu.MeasureString("ArtFan").X, 345), color);

            spriteBatch.DrawString(fontDesc, "Music:", new Vector2(780, 385), color);
            spriteBatch.DrawString(fontMenu, "Jane Composer", new Vector2(1130 - fontMenu.MeasureString("Jane Composer").X, 425), color);

            spriteBatch.DrawString(fontDesc, "Testers:", new Vector2(780, 465), color);
            spriteBatch.DrawString(fontMenu, "ArtFan", new Vector2(1130 - fontMenu.MeasureString("ArtFan").X, 505), color);
            spriteBatch.DrawString(fontMenu, "Tester99", new Vector2(1130 - fontMenu.MeasureString("Tester99").X, 545), color);
        }

        /// <summary>
        /// Draws Scoring and Control Info
        /// </summary>
        /// <param name="spriteBatch">spriteBatch</param>
        /// <param name="color">fontColor</param>
        /// <param name="color2">buttonColor</param>
        public void Draw_Controls_Info(SpriteBatch spriteBatch, Color color, Color color2)
        {
            // Button glyphs come from fontButtons, scaled to 0.65 or 0.4 and drawn in color2. The
            // descriptions are drawn in color, and each one sits at x = 865 beside its glyph.
            spriteBatch.DrawString(fontMenu, "Controls:", new Vector2(800, 80), color);
            spriteBatch.DrawString(fontButtons, "'", new Vector2(810, 90), color2, 0, Vector2.Zero, 0.65f, SpriteEffects.None, 1); // A
            spriteBatch.DrawString(fontInfo, "Place stone | Menu selections", new Vector2(865, 137), color);
            spriteBatch.DrawString(fontButtons, "(", new Vector2(810, 140), color2, 0, Vector2.Zero, 0.65f, SpriteEffects.None, 1); // X
            spriteBatch.DrawString(fontInfo, "Pass Turn", new Vector2(865, 187), color);
            spriteBatch.DrawString(fontButtons, "&", new Vector2(810, 190), color2, 0, Vector2.Zero, 0.65f, SpriteEffects.None, 1); // Y
            spriteBatch.DrawString(fontInfo, "Second player join (at local lobby)", new Vector2(865, 237), color);
            spriteBatch.DrawString(fontButtons, "%", new Vector2(810, 260), color2, 0, Vector2.Zero, 0.65f, SpriteEffects.None, 1); // start
            spriteBatch.DrawString(fontInfo, "Start games | Pause", new Vector2(865, 307), color);
            spriteBatch.DrawString(fontButtons, " ", new Vector2(800, 340), color2, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 1); // left stick
            spriteBatch.DrawString(fontInfo, "Move cursor", new Vector2(865, 367), color);
            spriteBatch.DrawString(fontButtons, "\"", new Vector2(800, 410), color2, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 1); // rt + left stick
            spriteBatch.DrawString(fontInfo, "Move camera", new Vector2(865, 437), color);
            spriteBatch.DrawString(fontButtons, "*", new Vector2(775, 474), color2, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 1); // left_bmp
            spriteBatch.DrawString(fontInfo, "Show/hide stone placement order", new Vector2(865, 497), color);
        }
    }
}
