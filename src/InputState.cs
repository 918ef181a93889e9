/*
 * Tracks keyboard and gamepad input for four player slots by keeping this frame's state and the
 * previous frame's state side by side, and turns them into edge-triggered queries. Update must run
 * once per frame before any query: it shifts the current states into the Last arrays and then
 * polls fresh ones. IsNewKeyPress and IsNewButtonPress report a press only on the frame an input
 * goes from up to down, either for one player or, when the player is null, for any of the four.
 * Every other method maps a menu or game action onto a fixed set of keys and buttons and ORs those
 * two checks together.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Go
{
    public class InputState
    {
        /// <summary>
        /// Number of player slots polled. It sizes every state array and matches the four
        /// PlayerIndex values, One through Four, which the queries cast to array indices 0 to 3.
        /// </summary>
        public const int MAX_INPUTS = 4;
        
        /// <summary>
        /// The Current arrays hold the latest poll and the Last arrays hold the poll before it,
        /// indexed by player. Comparing the two is what makes a press edge-triggered. Until Update
        /// runs, every entry is a default state.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;
        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;
        /// <summary>
        /// Mirrors IsConnected from the most recent poll of each slot. Update overwrites it every
        /// frame, so it is true only while the pad is connected now.
        /// </summary>
        public readonly bool[] GamePadWasConnected;

        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MAX_INPUTS];
            CurrentGamePadStates = new GamePadState[MAX_INPUTS];

            LastKeyboardStates = new KeyboardState[MAX_INPUTS];
            LastGamePadStates = new GamePadState[MAX_INPUTS];

            GamePadWasConnected = new bool[MAX_INPUTS];
        }

        public void Update()
        {
            // Order matters here. The old current state must be copied into Last before the new
            // poll replaces it; otherwise both arrays would hold the same frame and no new press
            // could ever be seen.
            for (int i = 0; i < MAX_INPUTS; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Both branches write this frame's connection status, so a disconnect clears the
                // flag on the next Update.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
                else
                {
                    GamePadWasConnected[i] = false;
                }
            }
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // With a specific player, only that slot is compared. If Enter was held last frame and
            // is still held, the result is false; if Enter was up last frame and is down now, the
            // result is true for exactly one frame.
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                // With no controlling player, the four slots are tried in order and || stops at
                // the first hit, so playerIndex names the lowest-numbered player who pressed the
                // key. If nobody did, it is left at Four from the last call and the result is
                // false.
                return(IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                       IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                       IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                       IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Same edge test as IsNewKeyPress, applied to the gamepad buttons of the given slot.
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return(CurrentGamePadStates[i].IsButtonDown(button) &&
                       LastGamePadStates[i].IsButtonUp(button));           
            }
            else
            {
                // Like the keyboard version, this searches One to Four and leaves playerIndex at
                // the first match, or at Four on a miss.
                return(IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                       IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                       IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                       IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Inputs are tried in the order shown and the first new press wins. playerIndex comes
            // from whichever check ran last, which for a null player is the matching player, or
            // Four when nothing matched. Keys.A and Buttons.A also drive IsDropStone, so one A
            // press satisfies both.
            return(IsNewKeyPress(Keys.A, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex));
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape and B on the keyboard, and B or Back on the pad, all cancel. Escape and Back
            // also satisfy IsPauseGame, and Escape or Back satisfy IsGameBack, so a caller that
            // tests several of these in one frame sees the same press more than once.
            return(IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.B, controllingPlayer, out playerIndex));
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            // The player who pressed is not needed, so it goes into a throwaway local.
            PlayerIndex p;
            // Because these are edge tests, holding the arrow key or pushing and holding the
            // thumbstick moves the selection only once until the input is released.
            return (IsNewKeyPress(Keys.Up, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out p));
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Down, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out p));
        }

        /// <summary>
        /// Same bindings as IsMenuUp and IsButtonPressed_Up, so all three return the same value in
        /// any frame.
        /// </summary>
        public bool IsCursorUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Up, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out p));
        }

        /// <summary>
        /// Same bindings as IsMenuDown and IsButtonPressed_Down.
        /// </summary>
        public bool IsCursorDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Down, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out p));
        }

        /// <summary>
        /// Left arrow, d-pad left or left thumbstick pushed left; IsButtonPressed_Left checks the
        /// same three inputs.
        /// </summary>
        public bool IsCursorLeft(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Left, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out p));
        }

        /// <summary>
        /// Right arrow, d-pad right or left thumbstick pushed right; identical to
        /// IsButtonPressed_Right.
        /// </summary>
        public bool IsCursorRight(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Right, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out p));
        }

        /// <summary>
        /// Keys.Back is the Backspace key, paired here with clicking the left stick.
        /// IsButtonPressed_Back also reads Backspace.
        /// </summary>
        public bool IsCursorCenter(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Back, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftStick, controllingPlayer, out p));
        }

        /// <summary>
        /// Same inputs as IsButtonPressed_A.
        /// </summary>
        public bool IsDropStone(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.A, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.A, controllingPlayer, out p);
        }

        /// <summary>
        /// Same inputs as IsButtonPressed_Y.
        /// </summary>
        public bool IsPassTurn(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.Y, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.Y, controllingPlayer, out p);
        }

        /// <summary>
        /// Any of Escape, Back or Start. Start also counts as menu select, game start and
        /// IsButtonPressed_Start.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.Back, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.Start, controllingPlayer, out p);
        }

        /// <summary>
        /// Tab or clicking the right stick.
        /// </summary>
        public bool IsCameraCenter(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.Tab, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.RightStick, controllingPlayer, out p);
        }

        /// <summary>
        /// The H key or the right shoulder button.
        /// </summary>
        public bool IsShowHistory(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.H, controllingPlayer, out p) ||
                       IsNewButtonPress(Buttons.RightShoulder, controllingPlayer, out p);
        }

        /// <summary>
        /// Each IsButtonPressed_ method pairs one pad button with a keyboard key of the same letter
        /// or role, and discards the player index.
        /// </summary>
        public bool IsButtonPressed_A(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.A, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.A, controllingPlayer, out p);
        }

        public bool IsButtonPressed_B(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.B, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.B, controllingPlayer, out p);
        }

        public bool IsButtonPressed_X(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.X, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.X, controllingPlayer, out p);
        }

        public bool IsButtonPressed_Y(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.Y, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.Y, controllingPlayer, out p);
        }

        /// <summary>
        /// The direction variants also accept the d-pad and the left thumbstick.
        /// </summary>
        public bool IsButtonPressed_Left(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Left, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out p));
        }

        public bool IsButtonPressed_Right(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Right, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out p));
        }

        public bool IsButtonPressed_Up(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Up, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out p));
        }

        public bool IsButtonPressed_Down(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return (IsNewKeyPress(Keys.Down, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out p) ||
                    IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out p));
        }

        /// <summary>
        /// Enter is the keyboard counterpart of Start here, as in IsGameStart.
        /// </summary>
        public bool IsButtonPressed_Start(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.Enter, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.Start, controllingPlayer, out p);
        }

        public bool IsButtonPressed_Back(PlayerIndex? controllingPlayer)
        {
            PlayerIndex p;
            return IsNewKeyPress(Keys.Back, controllingPlayer, out p) ||
                      IsNewButtonPress(Buttons.Back, controllingPlayer, out p);
        }


        // methods for game states
        public bool IsGameStart(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Checks Enter or Start. Unlike the IsButtonPressed_ methods, it passes playerIndex
            // out, so a caller with a null player learns who started.
            return(IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex));
        }

        public bool IsGameBack(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Checks Escape or Back, and reports the player the same way IsGameStart does.
            return (IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex));
        }

    }
}
