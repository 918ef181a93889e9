/*
 * Drives the Go game screen through the shared Harness with keyboard input. It covers capture,
 * suicide and ko, territory scoring, handicap placement, cursor repeat, rumble, pausing, and the
 * path from the main menu through game over, review and exit. Open and Launch put a game on the
 * screen stack, and Lay writes stones straight into its board. Play walks the cursor with arrow
 * presses and places a stone. At and Field read back board points and private fields. A point is
 * given as column and row, and its index is row times the board's side plus column.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using State = Go.Intersection.IntersectionState;

namespace Go.Tests
{
    /// <summary>
    /// Tests in the "Game" collection share the Harness's static game and screen manager, and xUnit
    /// runs the tests of one collection one after another rather than in parallel.
    /// </summary>
    [Collection("Game")]
    public class BoardGameTests
    {
        /// <summary>A game on the stack as LocalMultiplayerLaunch puts it: boardSize 0-3.</summary>
        internal static T Open<T>(T game, int boardSize, int handicaps = 0) where T : LocalMultiplayerScreen
        {
            game.LocalPlayerSetup(0, boardSize, handicaps, 0, 0, 0, "Ann", "Bob");
            global::Go.Go.ControllerTwo = global::Go.Go.ControllerOne;     // one pad serves both seats
            Harness.Manager.AddScreen(game, PlayerIndex.One);
            Harness.Settle();
            return game;
        }

        /// <summary>From the main menu, the launch screen starts a 7x7 game, as a player would.</summary>
        internal static T Launch<T>(System.Func<GameScreen> launch) where T : LocalMultiplayerScreen
        {
            Harness.Start();
            // Enter leaves the title screen for the main menu, which the first test's screen list
            // shows beneath the game.
            Harness.Press(Keys.Enter);
            global::Go.Go.ControllerOne = new Player(PlayerIndex.One);
            Harness.Manager.AddScreen(launch(), PlayerIndex.One);   // made once the profile is named
            Harness.Settle();
            // Down then Right changes the board size entry and Enter starts the game;
            // Assert.IsType both checks that the top screen is a T and casts it.
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Right);          // 19 x 19 wraps to 7 x 7
            Harness.Press(Keys.Enter);
            return Assert.IsType<T>(Harness.Top);
        }

        /// <summary>Lays stones from the top-left: B black, W white, anything else empty.</summary>
        internal static void Lay(LocalMultiplayerScreen game, params string[] rows)
        {
            // The side is the square root of the point count, so 49 points give 7. A row shorter
            // than the side leaves its remaining points untouched; on 7 x 7, Lay(game, "WWB", "B")
            // sets indices 0, 1, 2 and 7 and nothing else.
            int size = (int)System.Math.Sqrt(game.Board.Count);
            for (int row = 0; row < rows.Length; row++)
                for (int col = 0; col < rows[row].Length; col++)
                    game.Board[row * size + col].Intersection_State = rows[row][col] == 'B' ? State.BlackStone : rows[row][col] == 'W' ? State.WhiteStone : State.Empty;
        }

        internal static State At(LocalMultiplayerScreen game, int col, int row)
        {
            return game.Board[row * (int)System.Math.Sqrt(game.Board.Count) + col].Intersection_State;
        }

        /// <summary>Centres the cursor, walks it to the point with the arrows and presses A.</summary>
        internal static void Play(LocalMultiplayerScreen game, int col, int row)
        {
            // mid is the centre column and row, 7 / 2 = 3 on 7 x 7. Each key goes through its own
            // Harness.Input, so each arrow is a fresh press; Play(game, 0, 0) on 7 x 7 sends Back,
            // three Lefts, three Ups and A.
            int mid = (int)System.Math.Sqrt(game.Board.Count) / 2;
            game.HandleInput(Harness.Input(Keys.Back));
            for (int i = 0; i < System.Math.Abs(col - mid); i++)
                game.HandleInput(Harness.Input(col > mid ? Keys.Right : Keys.Left));
            for (int i = 0; i < System.Math.Abs(row - mid); i++)
                game.HandleInput(Harness.Input(row > mid ? Keys.Down : Keys.Up));
            game.HandleInput(Harness.Input(Keys.A));
        }

        internal static object Field(object o, string name)
        {
            // GetField with NonPublic does not find private fields declared on a base class, so
            // the loop climbs the hierarchy. A missing name yields null, which fails the caller's
            // Assert.Equal instead of throwing here.
            for (System.Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return f.GetValue(o);
            }
            return null;
        }

        [Fact]
        public void LaunchedGamePlaysToGameOverThenReviewAndExitThroughPause()
        {
            LocalMultiplayerScreen game = Launch<LocalMultiplayerScreen>(() => new LocalMultiplayerLaunch());

            Play(game, 3, 3);                   // black; one pad serves both seats
            // Two passes in a row end the game.
            game.HandleInput(Harness.Input(Keys.Y));
            game.HandleInput(Harness.Input(Keys.Y));
            Harness.Settle();

            Assert.Equal(new[] { "BackgroundScreenMenu", "MainMenu", "LocalMultiplayerScreen", "BackgroundScreenMenu", "GameOverScreen" }, Harness.Names());
            // One black stone and no white ones leave all the other 48 of the 49 points bordering
            // only black.
            Assert.Equal(48, Field(Harness.Top, "blackTerritory"));
            Assert.Equal(1, Field(Harness.Top, "blackStones"));

            Harness.Press(Keys.A);              // Review Board
            Assert.Same(game, Harness.Top);
            // While reviewing, pressing A at (0,0) places no stone, and the point keeps its black
            // territory mark.
            Play(game, 0, 0);
            Assert.Equal(State.BlackTerritory, At(game, 0, 0));

            Harness.Press(Keys.Escape);
            Assert.IsType<PauseMenu>(Harness.Top);
            for (int i = 0; i < 3; i++)
                Harness.Press(Keys.Down);
            Harness.Press(Keys.A);              // Exit Game, then yes
            Harness.Press(Keys.A);
            // Forty frames give the closing screens time to leave the stack before it is checked.
            Harness.Frame(40);
            Assert.Equal(new[] { "BackgroundScreenMenu", "MainMenu" }, Harness.Names());
        }

        [Fact]
        public void EdgeGroupIsCapturedAndCountedForTheCapturer()
        {
            Harness.Start();
            LocalMultiplayerScreen game = Open(new LocalMultiplayerScreen(), 0);
            // The white pair at (0,0) and (1,0) has one liberty, (1,1); black, first to move with
            // no handicap, fills it and takes both stones as two captures.
            Lay(game, "WWB", "B");

            Play(game, 1, 1);

            Assert.Equal(State.Empty, At(game, 0, 0));
            Assert.Equal(State.Empty, At(game, 1, 0));
            Assert.Equal(2, Field(game, "blackCaps"));
            Assert.Equal(0, Field(game, "whiteCaps"));
        }

        [Fact]
        public void SuicideIsRefusedAndTheTurnStays()
        {
            Harness.Start();
            LocalMultiplayerScreen game = Open(new LocalMultiplayerScreen(), 0);
            // With white at (1,0) and (0,1), a black stone at (0,0) would have no liberty and
            // capture nothing, so it is refused.
            Lay(game, ".W", "W");

            Play(game, 0, 0);
            Assert.Equal(State.Empty, At(game, 0, 0));

            Play(game, 6, 6);
            Assert.Equal(State.BlackStone, At(game, 6, 6));
        }

        [Fact]
        public void KoRetakeIsRefusedButAllowedAfterAnotherMove()
        {
            Harness.Start();
            LocalMultiplayerScreen game = Open(new LocalMultiplayerScreen(), 0);
            // Black at (2,1) takes the white stone at (1,1) and is then left with (1,1) as its
            // only liberty, so white's immediate retake would capture that single stone back: a
            // ko.
            Lay(game, ".BW", "BW.W", ".BW");

            Play(game, 2, 1);                   // black takes the white stone at (1,1)
            Assert.Equal(State.Empty, At(game, 1, 1));
            Play(game, 1, 1);                   // white retakes at once: ko
            Assert.Equal(State.Empty, At(game, 1, 1));
            Assert.Equal(State.BlackStone, At(game, 2, 1));

            Play(game, 6, 6);                   // white elsewhere, black elsewhere, then white may take
            Play(game, 6, 0);
            Play(game, 1, 1);
            Assert.Equal(State.WhiteStone, At(game, 1, 1));
            Assert.Equal(State.Empty, At(game, 2, 1));
        }

        [Fact]
        public void TerritoryIsOnlyWhatOneColourBorders()
        {
            Harness.Start();
            LocalMultiplayerScreen game = Open(new LocalMultiplayerScreen(), 0);
            // Black fills column 2 and white column 4. Columns 0 and 1 border only black and
            // columns 5 and 6 only white, 14 points each. Column 3 borders both and stays Empty, 7
            // points; the other 28 empty points take territory states on the board.
            Lay(game, "..B.W..", "..B.W..", "..B.W..", "..B.W..", "..B.W..", "..B.W..", "..B.W..");

            game.HandleInput(Harness.Input(Keys.Y));
            game.HandleInput(Harness.Input(Keys.Y));

            Assert.IsType<GameOverScreen>(Harness.Top);
            Assert.Equal(14, Field(Harness.Top, "blackTerritory"));
            Assert.Equal(14, Field(Harness.Top, "whiteTerritory"));
            Assert.Equal(7, game.Board.Count(p => p.Intersection_State == State.Empty));
        }

        [Fact]
        public void KomiAndCompensationFollowTheScoring()
        {
            LocalMultiplayerScreen area = new LocalMultiplayerScreen();
            // The two setups differ only in their fourth and sixth arguments; the first gives
            // white 3 points of compensation and 2.5 komi, the second neither.
            area.LocalPlayerSetup(0, 1, 4, 1, 1, 3, "Ann", "Bob");
            Assert.Equal(3, Field(area, "whiteComp"));
            Assert.Equal(2.5f, Field(area, "whiteKomi"));

            LocalMultiplayerScreen territory = new LocalMultiplayerScreen();
            territory.LocalPlayerSetup(0, 1, 4, 0, 1, 0, "Ann", "Bob");
            Assert.Equal(0, Field(territory, "whiteComp"));
            Assert.Equal(0f, Field(territory, "whiteKomi"));
        }

        [Theory]
        [InlineData(1, 3, "6,2 2,6 6,6")]
        [InlineData(2, 5, "9,3 3,9 9,9 3,3 6,6")]
        [InlineData(3, 6, "15,3 3,15 15,15 3,3 15,9 3,9")]
        [InlineData(3, 9, "15,3 3,15 15,15 3,3 15,9 3,9 9,3 9,15 9,9")]
        public void HandicapStonesGoOnTheStarPointsAndWhiteMovesFirst(int boardSize, int handicaps, string points)
        {
            LocalMultiplayerScreen game = new LocalMultiplayerScreen();
            game.LocalPlayerSetup(0, boardSize, handicaps, 0, 0, 0, "Ann", "Bob");

            // boardSize indexes the sides 7, 9, 13 and 19. Each "x,y" becomes y * side + x, so
            // "6,2" on 9 x 9 is 24. Both lists are in ascending order, so the order of placement
            // does not matter.
            int size = new[] { 7, 9, 13, 19 }[boardSize];
            int[] expected = points.Split(' ').Select(p => int.Parse(p.Split(',')[1]) * size + int.Parse(p.Split(',')[0])).OrderBy(i => i).ToArray();
            int[] black = Enumerable.Range(0, game.Board.Count).Where(i => game.Board[i].Intersection_State == State.BlackStone).ToArray();
            Assert.Equal(expected, black);
            Assert.Equal(State.WhiteStone, Field(game, "toMove"));
        }

        [Fact]
        public void HeldCursorRepeatsAtThePlayersCursorSpeedAndTheBoardScrolls()
        {
            Harness.Start();
            int[] moved = new int[2];
            float[] speeds = { 1, 10 };
            for (int s = 0; s < 2; s++)
            {
                // Board size 3 is 19 x 19, where at speed 10 the cursor goes far enough down to
                // scroll the board up.
                LocalMultiplayerScreen game = Open(new LocalMultiplayerScreen(), 3);
                global::Go.Go.ControllerOne.CursorSpeed = speeds[s];
                float top = ((Vector2)Field(game, "boardPosition")).Y;

                game.HandleInput(Harness.Input(Keys.Down));
                InputState held = Harness.Input(Keys.Down);
                // Copying the current keyboard state into the last one makes Down read as held,
                // not newly pressed, on each of the 60 frames.
                held.LastKeyboardStates[0] = held.CurrentKeyboardStates[0];
                for (int i = 0; i < 60; i++)
                    game.HandleInput(held);

                // The cursor index divided by 19 is its row, and 9 is the centre row, so this is
                // the number of rows moved down.
                moved[s] = (int)Field(game, "cursor") / 19 - 9;
                if (s == 1)
                    Assert.True(((Vector2)Field(game, "boardPosition")).Y < top);
                Harness.Manager.RemoveScreen(game);
            }
            // A second at 60 frames: the press, a repeat after 0.4 s, then one every 1 / speed s.
            Assert.Equal(2, moved[0]);
            Assert.InRange(moved[1], 7, 9);
        }

        [Fact]
        public void PlacingRumblesTheMoversPadOnlyWhenRumbleIsOn()
        {
            Harness.Start();
            LocalMultiplayerScreen game = Open(new LocalMultiplayerScreen(), 0);
            // ControllerTwo is this same Player, so the flag covers both movers: black at (0,0)
            // and white at (1,0).
            global::Go.Go.ControllerOne.RumbleOn = false;
            Play(game, 0, 0);
            Assert.Equal(0f, Field(game, "rumbleTime"));

            global::Go.Go.ControllerOne.RumbleOn = true;
            Play(game, 1, 0);
            Assert.True((float)Field(game, "rumbleTime") > 0f);
            // rumbleTime counts down as frames pass, and 20 frames bring it to zero or below.
            Harness.Frame(20);
            Assert.True((float)Field(game, "rumbleTime") <= 0f);
        }

        [Fact]
        public void PauseStopsTheClockAndReturnToGameGoesBack()
        {
            Harness.Start();
            LocalMultiplayerScreen game = Open(new LocalMultiplayerScreen(), 0);
            Harness.Frame(30);

            game.HandleInput(Harness.Input(Keys.Escape));
            Harness.Settle();
            // PressStartScreen, not MainMenu, lies beneath the game because Open puts the game
            // straight on top of the title screen that Start leaves.
            Assert.Equal(new[] { "BackgroundScreenMenu", "PressStartScreen", "LocalMultiplayerScreen", "BackgroundScreenMenu", "PauseMenu" }, Harness.Names());
            float paused = (float)Field(game, "gameTimer");
            Assert.True(paused > 0f);
            // The pause menu holds the game's timer value from the moment of pausing, and the
            // game's own timer stays at that value while the menu is up.
            Assert.Equal(paused, Field(Harness.Top, "gameTimer"));
            Harness.Frame(30);
            Assert.Equal(paused, Field(game, "gameTimer"));

            Harness.Press(Keys.A);              // Return to Game
            Assert.Same(game, Harness.Top);
        }
    }
}
