#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Go
{
    /// <summary>
    /// The board game two seats play: the first name's seat reads Go.ControllerOne, the second
    /// name's Go.ControllerTwo. SinglePlayer and SystemLinkGame derive from it and change who
    /// plays a seat through TurnController, OnMoveMade and PlayMove.
    /// </summary>
    class LocalMultiplayerScreen : GameScreen
    {
        #region Fields

        ContentManager content;

        SpriteFont fontInfo;

        Texture2D textureBoard;
        Texture2D textureBlackStone;
        Texture2D textureWhiteStone;

        const int SPACING = 60;                 // Pixels between two points of the board texture
        const int MARGIN = 40;                  // Pixels from the texture's edge to the first point
        const float REPEAT_DELAY = 0.4f;        // Seconds a held direction waits before it repeats
        const float REPEAT_BASE = 1.0f;         // Seconds between repeats at cursor speed 1
        const float PAN_SPEED = 600f;           // Pixels a second at full stick
        const float RUMBLE_TIME = 0.2f;

        static readonly int[] boardSizes = { 7, 9, 13, 19 };

        /// <summary>
        /// Shared by the random colour choice and the computer player.
        /// </summary>
        protected static Random random = new Random();

        List<Intersection> board = new List<Intersection>();
        int size;

        string[] names = new string[2];
        int blackSeat;
        Intersection.IntersectionState toMove = Intersection.IntersectionState.BlackStone;

        int scoring;
        int whiteComp;
        float whiteKomi;
        int blackCaps, whiteCaps;
        int blackTerritory, whiteTerritory;

        int totalMoves = 0;
        int passes = 0;

        /// <summary>
        /// The point of a stone that has just taken exactly one stone; taking it back at once
        /// (exactly one stone, this one) is ko and refused. -1 when there is none.
        /// </summary>
        int koPoint = -1;

        bool gameOver = false;
        bool showHistory = false;
        float gameTimer = 0f;

        int cursor;
        Vector2 boardPosition;                  // Screen position of the board texture's top-left
        float repeatTime;
        float elapsed;
        float rumbleTime = 0f;
        PlayerIndex rumblePad;

        #endregion

        #region Properties

        /// <summary>
        /// The points, row by row from the top-left: index = row * the board's width + column.
        /// </summary>
        protected internal List<Intersection> Board
        {
            get { return board; }
        }

        /// <summary>
        /// The seat that plays black: 0 the first name, 1 the second.
        /// </summary>
        protected int BlackSeat
        {
            get { return blackSeat; }
        }

        /// <summary>
        /// BlackStone or WhiteStone.
        /// </summary>
        protected Intersection.IntersectionState ColourToMove
        {
            get { return toMove; }
        }

        protected int SeatToMove
        {
            get { return (toMove == Intersection.IntersectionState.BlackStone) == (blackSeat == 0) ? 0 : 1; }
        }

        protected bool LastMovePassed
        {
            get { return passes > 0; }
        }

        protected bool IsGameOver
        {
            get { return gameOver; }
        }

        #endregion

        #region Initialization

        public LocalMultiplayerScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Sets the game up from the launch screen's option indexes: blackStone 0 the first name
        /// plays black, 1 the second, 2 at random; boardSize 0-3 is 7, 9, 13, 19; handicaps black
        /// stones go on the star points and white then moves first; scoring 0 Territory, 1 Area;
        /// compensation 1 (Area only) gives white handicaps - 1; komi index k gives white k - 0.5
        /// (index 0 gives none).
        /// </summary>
        public void LocalPlayerSetup(int blackStone, int boardSize, int handicaps, int scoring, int compensation, int komi, string firstName, string secondName)
        {
            names[0] = firstName;
            names[1] = secondName;
            blackSeat = (blackStone == 2) ? random.Next(2) : blackStone;

            this.scoring = scoring;
            whiteComp = (scoring == 1 && compensation == 1 && handicaps > 0) ? handicaps - 1 : 0;
            whiteKomi = (komi == 0) ? 0f : komi - 0.5f;

            size = boardSizes[boardSize];
            board.Clear();
            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < size; col++)
                {
                    Intersection point = new Intersection(new Vector2(col, row), Vector2.Zero);
                    point.CheckNeighbors.Add(row > 0 ? Index(col, row - 1) : -1);
                    point.CheckNeighbors.Add(col < size - 1 ? Index(col + 1, row) : -1);
                    point.CheckNeighbors.Add(row < size - 1 ? Index(col, row + 1) : -1);
                    point.CheckNeighbors.Add(col > 0 ? Index(col - 1, row) : -1);
                    board.Add(point);
                }
            }

            // The launch screens' previews place the stones in this order: two opposite corner
            // star points, the other two, then the side star points; an odd count from 5 up adds
            // the centre.
            int low = (size < 13) ? 2 : 3, high = size - 1 - low, mid = size / 2;
            int[] order = { Index(high, low), Index(low, high), Index(high, high), Index(low, low),
                            Index(high, mid), Index(low, mid), Index(mid, low), Index(mid, high) };
            List<int> stones = new List<int>(order).GetRange(0, (handicaps >= 5 && handicaps % 2 == 1) ? handicaps - 1 : handicaps);
            if (stones.Count != handicaps)
                stones.Add(Index(mid, mid));

            // Handicap stones come before move 1, so they show 0 with the move numbers.
            foreach (int point in stones)
            {
                board[point].Intersection_State = Intersection.IntersectionState.BlackStone;
                board[point].MoveNumber = 0;
            }

            toMove = (handicaps > 0) ? Intersection.IntersectionState.WhiteStone : Intersection.IntersectionState.BlackStone;
            cursor = Index(mid, mid);

        }//end LocalPlayerSetup()

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            fontInfo = content.Load<SpriteFont>("Fonts/fontInfo");

            textureBoard = content.Load<Texture2D>("Textures/Boards/" + size + "x" + size);
            textureBlackStone = content.Load<Texture2D>("Textures/GameItems/BlackStone");
            textureWhiteStone = content.Load<Texture2D>("Textures/GameItems/WhiteStone");

            foreach (Intersection point in board)
                point.Load_Content(content);

            CenterCamera();

            ScreenManager.PlaySong(2);

        }//end LoadContent()

        public override void UnloadContent()
        {
            content.Unload();

        }//end UnloadContent()

        #endregion

        #region Hooks

        /// <summary>
        /// The local player whose pad plays the colour to move, or null when no pad here plays it
        /// (the computer, the other console). The first name's seat is Go.ControllerOne, the
        /// second's Go.ControllerTwo.
        /// </summary>
        protected virtual Player TurnController()
        {
            return (SeatToMove == 0) ? Go.ControllerOne : Go.ControllerTwo;
        }

        /// <summary>
        /// Called after a move made with a pad on this screen (A or Y), once the board has taken it.
        /// Point is the board index, -1 a pass. Moves given to PlayMove by a subclass don't call it.
        /// </summary>
        protected virtual void OnMoveMade(int point)
        {
        }

        #endregion

        #region Update and Input

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (!coveredByOtherScreen)
                Go.ControllerOne.Update_Presence(GamerPresenceMode.Multiplayer);

            if (rumbleTime > 0)
            {
                rumbleTime -= elapsed;
                if (rumbleTime <= 0)
                    GamePad.SetVibration(rumblePad, 0f, 0f);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The clock runs while the board is on top, so not while paused.
            if (ScreenState == ScreenState.Active && !gameOver)
                gameTimer += elapsed;

        }//end Update()

        public override void HandleInput(InputState input)
        {
            if (ScreenState == ScreenState.Active)
            {
                // Input comes from the pad of the player whose turn it is; when no pad here plays
                // that colour, controller one may still look around and pause.
                Player player = TurnController();
                Player inputPlayer = (player != null) ? player : Go.ControllerOne;
                PlayerIndex index = inputPlayer.PlayerIndex;

                //===== Check if a controller was accidentaly disconnected. =====
                if (!input.GamePadWasConnected[(int)index])
                {
                    int playerNum = (int)index + 1;
                    MessageBoxScreen messageBox = new MessageBoxScreen("Controller " + playerNum + " was disconnected.\nPlease reconnect it and press the A button.", "Controller Disonnect", MessageBoxScreen.MessageBoxType.OkayOnly);
                    ScreenManager.AddScreen(messageBox, index);

                }//end if

                if (input.IsPauseGame(ControllingPlayer) || input.IsPauseGame(index))
                {
                    ScreenManager.AddScreen(new BackgroundScreenMenu(), ControllingPlayer);
                    ScreenManager.AddScreen(new PauseMenu(blackCaps, Count(Intersection.IntersectionState.BlackStone), whiteCaps, Count(Intersection.IntersectionState.WhiteStone),
                        whiteComp, whiteKomi, gameTimer, names[blackSeat], names[1 - blackSeat]), ControllingPlayer);
                    return;

                }//end if

                if (input.IsShowHistory(index))
                    showHistory = !showHistory;

                if (input.IsCameraCenter(index))
                    CenterCamera();

                if (input.IsCursorCenter(index))
                {
                    cursor = Index(size / 2, size / 2);
                    FollowCursor();
                }

                GamePadState gamePad = input.CurrentGamePadStates[(int)index];

                // Right trigger + left stick pans the camera; otherwise the stick moves the cursor.
                if (gamePad.Triggers.Right > 0.5f)
                {
                    boardPosition += new Vector2(-gamePad.ThumbSticks.Left.X, gamePad.ThumbSticks.Left.Y) * PAN_SPEED * elapsed;
                    ClampCamera();
                }
                else
                    MoveCursor(input, index, inputPlayer.CursorSpeed);

                if (player != null && !gameOver)
                {
                    if (input.IsDropStone(index))
                    {
                        if (PlayMove(cursor))
                        {
                            if (player.RumbleOn)
                            {
                                rumblePad = index;
                                rumbleTime = RUMBLE_TIME;
                                GamePad.SetVibration(index, 0.5f, 0.5f);
                            }
                            OnMoveMade(cursor);
                        }
                    }
                    else if (input.IsPassTurn(index))
                    {
                        PlayMove(-1);
                        OnMoveMade(-1);
                    }

                }//end if

            }//end if

        }//end HandleInput()

        /// <summary>
        /// One point a press; a held direction repeats after REPEAT_DELAY, every REPEAT_BASE / speed
        /// seconds.
        /// </summary>
        void MoveCursor(InputState input, PlayerIndex index, float speed)
        {
            int dx = (input.IsCursorRight(index) ? 1 : 0) - (input.IsCursorLeft(index) ? 1 : 0);
            int dy = (input.IsCursorDown(index) ? 1 : 0) - (input.IsCursorUp(index) ? 1 : 0);

            if (dx != 0 || dy != 0)
                repeatTime = REPEAT_DELAY;
            else
            {
                KeyboardState keys = input.CurrentKeyboardStates[(int)index];
                GamePadState pad = input.CurrentGamePadStates[(int)index];
                dx = Held(keys, pad, Keys.Right, Buttons.DPadRight, Buttons.LeftThumbstickRight) - Held(keys, pad, Keys.Left, Buttons.DPadLeft, Buttons.LeftThumbstickLeft);
                dy = Held(keys, pad, Keys.Down, Buttons.DPadDown, Buttons.LeftThumbstickDown) - Held(keys, pad, Keys.Up, Buttons.DPadUp, Buttons.LeftThumbstickUp);

                if (dx == 0 && dy == 0)
                    return;

                repeatTime -= elapsed;
                if (repeatTime > 0)
                    return;
                repeatTime += REPEAT_BASE / speed;
            }

            int col = MathHelper.Clamp(cursor % size + dx, 0, size - 1);
            int row = MathHelper.Clamp(cursor / size + dy, 0, size - 1);
            cursor = Index(col, row);
            FollowCursor();

        }//end MoveCursor()

        static int Held(KeyboardState keys, GamePadState pad, Keys key, Buttons button, Buttons stick)
        {
            return (keys.IsKeyDown(key) || pad.IsButtonDown(button) || pad.IsButtonDown(stick)) ? 1 : 0;
        }

        #endregion

        #region Camera

        Vector2 Viewport
        {
            get { return new Vector2(ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height); }
        }

        void CenterCamera()
        {
            boardPosition = (Viewport - new Vector2(textureBoard.Width, textureBoard.Height)) / 2;
        }

        /// <summary>
        /// Keeps a board larger than the screen covering it; a smaller one stays centred.
        /// </summary>
        void ClampCamera()
        {
            Vector2 centred = (Viewport - new Vector2(textureBoard.Width, textureBoard.Height)) / 2;
            boardPosition = Vector2.Clamp(boardPosition, Vector2.Min(centred * 2, centred), Vector2.Max(Vector2.Zero, centred));
        }

        /// <summary>
        /// Scrolls the board so the cursor's point stays a margin inside the screen.
        /// </summary>
        void FollowCursor()
        {
            Vector2 point = boardPosition + PointCentre(cursor);
            Vector2 view = Viewport;

            if (point.Y < MARGIN)
                boardPosition.Y += MARGIN - point.Y;
            else if (point.Y > view.Y - MARGIN)
                boardPosition.Y -= point.Y - (view.Y - MARGIN);
            if (point.X < MARGIN)
                boardPosition.X += MARGIN - point.X;
            else if (point.X > view.X - MARGIN)
                boardPosition.X -= point.X - (view.X - MARGIN);

            ClampCamera();
        }

        Vector2 PointCentre(int point)
        {
            return new Vector2(MARGIN + SPACING * (point % size), MARGIN + SPACING * (point / size));
        }

        #endregion

        #region Rules

        int Index(int col, int row)
        {
            return row * size + col;
        }

        static Intersection.IntersectionState Other(Intersection.IntersectionState colour)
        {
            return (colour == Intersection.IntersectionState.BlackStone) ? Intersection.IntersectionState.WhiteStone : Intersection.IntersectionState.BlackStone;
        }

        int Count(Intersection.IntersectionState state)
        {
            int count = 0;
            foreach (Intersection point in board)
                if (point.Intersection_State == state)
                    count++;
            return count;
        }

        /// <summary>
        /// The group of the colour on this point, bordered by the other colour.
        /// </summary>
        protected Chain Group(int point)
        {
            Chain chain = new Chain(board);
            chain.StateToCount = board[point].Intersection_State;
            chain.StateBorder = Other(chain.StateToCount);
            chain.CreateChain(point);
            return chain;
        }

        /// <summary>
        /// The empty points next to the group on this point.
        /// </summary>
        protected List<int> Liberties(int point)
        {
            List<int> liberties = new List<int>();
            foreach (int node in Group(point).CompletedNodes)
                foreach (int next in board[node].CheckNeighbors)
                    if (next != -1 && board[next].Intersection_State == Intersection.IntersectionState.Empty && !liberties.Contains(next))
                        liberties.Add(next);
            return liberties;
        }

        protected Intersection.IntersectionState[] Snapshot()
        {
            Intersection.IntersectionState[] states = new Intersection.IntersectionState[board.Count];
            for (int i = 0; i < board.Count; i++)
                states[i] = board[i].Intersection_State;
            return states;
        }

        protected void Restore(Intersection.IntersectionState[] states)
        {
            for (int i = 0; i < board.Count; i++)
                board[i].Intersection_State = states[i];
        }

        /// <summary>
        /// Puts a stone of the colour to move on the point and takes the enemy groups left with no
        /// liberty. Returns the stones taken, or -1 with the board unchanged when the point is
        /// taken, the stone's own group would have no liberty (suicide) or it retakes a ko.
        /// </summary>
        protected int PutStone(int point)
        {
            if (board[point].Intersection_State != Intersection.IntersectionState.Empty)
                return -1;

            Intersection.IntersectionState[] before = Snapshot();
            Intersection.IntersectionState enemy = Other(toMove);
            int taken = 0, takenPoint = -1;

            board[point].Intersection_State = toMove;
            foreach (int next in board[point].CheckNeighbors)
            {
                if (next != -1 && board[next].Intersection_State == enemy)
                {
                    Chain chain = Group(next);
                    // HasLiberty answers true when the group has NO liberty.
                    if (chain.HasLiberty(toMove))
                    {
                        takenPoint = next;
                        taken += chain.Capture();
                    }
                }
            }

            if (Group(point).HasLiberty(enemy) || (taken == 1 && takenPoint == koPoint))
            {
                Restore(before);
                return -1;
            }
            return taken;

        }//end PutStone()

        /// <summary>
        /// Plays a move of the colour to move: a board index places a stone, -1 passes. Returns
        /// false (nothing changes) for an illegal placement. A second pass in a row ends the game.
        /// </summary>
        protected bool PlayMove(int point)
        {
            if (gameOver)
                return false;

            if (point == -1)
            {
                passes++;
                koPoint = -1;
                if (passes == 2)
                {
                    EndGame();
                    return true;
                }
            }
            else
            {
                int taken = PutStone(point);
                if (taken < 0)
                    return false;

                if (toMove == Intersection.IntersectionState.BlackStone)
                    blackCaps += taken;
                else
                    whiteCaps += taken;

                board[point].MoveNumber = ++totalMoves;
                koPoint = (taken == 1) ? point : -1;
                passes = 0;
                ScreenManager.Sound_Place.Play();
            }

            toMove = Other(toMove);
            return true;

        }//end PlayMove()

        /// <summary>
        /// Empty regions bordered by one colour only become its territory, then the game over
        /// screen opens over its own background.
        /// </summary>
        void EndGame()
        {
            gameOver = true;

            bool[] seen = new bool[board.Count];
            for (int i = 0; i < board.Count; i++)
            {
                if (seen[i] || board[i].Intersection_State != Intersection.IntersectionState.Empty)
                    continue;

                Chain blackBorder = new Chain(board);
                blackBorder.StateToCount = Intersection.IntersectionState.Empty;
                blackBorder.StateBorder = Intersection.IntersectionState.BlackStone;
                blackBorder.CreateChain(i);

                Chain whiteBorder = new Chain(board);
                whiteBorder.StateToCount = Intersection.IntersectionState.Empty;
                whiteBorder.StateBorder = Intersection.IntersectionState.WhiteStone;
                whiteBorder.CreateChain(i);

                // Each chain skips the other colour, so a region is one colour's when it touches
                // that colour and not the other.
                bool black = blackBorder.Surrounded(Intersection.IntersectionState.BlackStone);
                bool white = whiteBorder.Surrounded(Intersection.IntersectionState.WhiteStone);

                foreach (int node in blackBorder.CompletedNodes)
                {
                    seen[node] = true;
                    if (black && !white)
                        board[node].Intersection_State = Intersection.IntersectionState.BlackTerritory;
                    else if (white && !black)
                        board[node].Intersection_State = Intersection.IntersectionState.WhiteTerritory;
                }
            }

            blackTerritory = Count(Intersection.IntersectionState.BlackTerritory);
            whiteTerritory = Count(Intersection.IntersectionState.WhiteTerritory);

            ScreenManager.AddScreen(new BackgroundScreenMenu(), ControllingPlayer);
            ScreenManager.AddScreen(new GameOverScreen(blackCaps, Count(Intersection.IntersectionState.BlackStone), whiteCaps, Count(Intersection.IntersectionState.WhiteStone),
                whiteComp, whiteKomi, gameTimer, names[blackSeat], names[1 - blackSeat], blackTerritory, whiteTerritory, scoring), ControllingPlayer);

        }//end EndGame()

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Color color = Color.White * TransitionAlpha;
            Vector2 stoneHalf = new Vector2(textureBlackStone.Width, textureBlackStone.Height) / 2;

            spriteBatch.Begin();

            spriteBatch.Draw(textureBoard, boardPosition, color);

            for (int i = 0; i < board.Count; i++)
            {
                board[i].ScreenPosition = boardPosition + PointCentre(i) - stoneHalf;
                board[i].Draw(spriteBatch, showHistory, fontInfo, fontInfo, totalMoves);
            }

            // The cursor is a faint stone of the colour to move, shown while a pad here plays it.
            if (!gameOver && TurnController() != null)
                spriteBatch.Draw(toMove == Intersection.IntersectionState.BlackStone ? textureBlackStone : textureWhiteStone,
                                 boardPosition + PointCentre(cursor) - stoneHalf, color * 0.5f);

            spriteBatch.DrawString(fontInfo, "Black: " + names[blackSeat] + "   Captures: " + blackCaps, new Vector2(20, 20), color);
            spriteBatch.DrawString(fontInfo, "White: " + names[1 - blackSeat] + "   Captures: " + whiteCaps, new Vector2(20, 45), color);
            spriteBatch.DrawString(fontInfo, gameOver ? "Game Over" : names[SeatToMove] + " to play", new Vector2(20, 70), color);

            spriteBatch.End();

        }//end Draw()

        #endregion
    }
}
