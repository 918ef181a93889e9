/*
 * Computer builds a 7x7 game with the stones laid row by row and the computer to move, and the
 * tests check which point ChooseMove returns. Read row-major on a 7-wide board, 4 * 7 + 3 is row
 * 4, column 3. In the first board that is the last liberty of the white stone at row 3, column 3,
 * so playing it captures; in the second, the same point is the last liberty of the black stone
 * there, so playing it saves the group. The launched-game test instead drives the real setup
 * screen and frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using State = Go.Intersection.IntersectionState;

namespace Go.Tests
{
    [Collection("Game")]
    public class SinglePlayerTests
    {
        /// <summary>A 7x7 game where the computer (second seat) plays black, so it is to move.</summary>
        static SinglePlayer Computer(int level, params string[] rows)
        {
            SinglePlayer game = new SinglePlayer();
            game.SinglePlayerSetup(1, 0, 0, 0, 0, 0, "Ann", "AI", level);
            BoardGameTests.Lay(game, rows);
            return game;
        }

        [Fact]
        public void LaunchedGameTheComputerAnswersThenAnswersAPassWithAPass()
        {
            SinglePlayer game = BoardGameTests.Launch<SinglePlayer>(() => new SinglePlayerLaunch());

            BoardGameTests.Play(game, 3, 3);
            // One frame lets the computer answer, so exactly one white stone is on the board.
            Harness.Frame();
            Assert.Equal(1, game.Board.FindAll(p => p.Intersection_State == State.WhiteStone).Count);

            // Y passes; the computer answers with a pass, and two passes end the game.
            game.HandleInput(Harness.Input(Keys.Y));
            Harness.Frame();
            Assert.IsType<GameOverScreen>(Harness.Top);
        }

        [Fact]
        public void ThoughtfulTakesTheStoneItCanCapture()
        {
            SinglePlayer game = Computer(1, "", "", "...B", "..BWB");
            Assert.Equal(4 * 7 + 3, game.ChooseMove());
        }

        [Fact]
        public void ThoughtfulSavesItsGroupInAtari()
        {
            SinglePlayer game = Computer(1, "", "", "...W", "..WBW");
            Assert.Equal(4 * 7 + 3, game.ChooseMove());
        }

        [Fact]
        public void EasyNeverFillsItsOwnEye()
        {
            SinglePlayer game = Computer(0, ".BBBBBB", "BBBBBBB", "BBBBBBB", "BBBBBBB", "BBBBBBB", "BBBBBB.", "BBBBB..");
            // The open corner at 5,6, 6,5 and 6,6 may take any of its three points, but the single
            // point at 0,0 is an eye and is never chosen.
            for (int i = 0; i < 20; i++)
                Assert.Contains(game.ChooseMove(), new[] { 5 * 7 + 6, 6 * 7 + 5, 6 * 7 + 6 });
        }

        [Fact]
        public void EasyPassesWhenOnlyItsEyesAreLeft()
        {
            SinglePlayer game = Computer(0, ".BBBBBB", "BBBBBBB", "BBBBBBB", "BBBBBBB", "BBBBBBB", "BBBBBBB", "BBBBBB.");
            // Only the single points 0,0 and 6,6 are left, both eyes, so ChooseMove returns -1,
            // which the test expects as a pass.
            Assert.Equal(-1, game.ChooseMove());
        }
    }
}
