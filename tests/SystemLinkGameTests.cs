using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;
using State = Go.Intersection.IntersectionState;

namespace Go.Tests
{
    /// <summary>
    /// The System Link game (issue 13): the game's screens host; a second lobby screen on the same
    /// stack plays the joining console, so both consoles' games run on one ScreenManager.
    /// </summary>
    [Collection("Game")]
    public class SystemLinkGameTests : IDisposable
    {
        public SystemLinkGameTests()
        {
            Harness.Start();
        }

        public void Dispose()
        {
            Guide.IsTrialMode = true;
            foreach (NetworkSession left in NetworkSession.sessions.ToArray())
                left.Dispose();
        }

        /// <summary>
        /// Hosts from the main menu with the lobby's Black Stone option pressed blackStone times,
        /// joins from a second lobby, both press X. Returns { client's game, host's game (on top) }.
        /// </summary>
        static SystemLinkGame[] StartGame(int blackStone)
        {
            SignedInGamer.SignIn(PlayerIndex.One, false);
            Guide.IsTrialMode = false;
            Harness.Press(Keys.Enter);
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);          // System Link
            Harness.Press(Keys.Enter);          // Create
            NetworkSession client = NetworkSession.EndJoin(NetworkSession.BeginJoin(
                NetworkSession.EndFind(NetworkSession.BeginFind(NetworkSessionType.SystemLink, 1, null, null, null))[0], null, null));
            for (int i = 0; i < blackStone; i++)
                Harness.Press(Keys.A);
            Harness.Press(Keys.X);
            SystemLinkLobby hostLobby = (SystemLinkLobby)Harness.Top;

            Harness.Manager.AddScreen(new SystemLinkLobby(client), PlayerIndex.One);
            Harness.Settle();
            Harness.Press(Keys.X);
            Harness.Frame();
            // On its own console the host's lobby is on top, so in the frame the game replaces it,
            // it still takes input, Active, and sends its settings once more.
            typeof(GameScreen).GetProperty("ScreenState").SetValue(hostLobby, ScreenState.Active);
            hostLobby.HandleInput(Harness.Input());
            Harness.Frame();
            Harness.Settle();
            return Harness.Screens.OfType<SystemLinkGame>().ToArray();
        }

        static int BlackSeat(SystemLinkGame game)
        {
            return (int)typeof(LocalMultiplayerScreen).GetProperty("BlackSeat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        [Fact]
        public void BothReadyStartsTheGameOnBothConsolesAndMovesAndPassesCrossOver()
        {
            SystemLinkGame[] games = StartGame(0);
            Assert.Equal(2, games.Length);
            Assert.Empty(Harness.Screens.OfType<SystemLinkLobby>());
            SystemLinkGame client = games[0], host = games[1];

            Assert.Equal(BlackSeat(host), BlackSeat(client));
            Harness.Press(Keys.A);              // the host plays black, at the centre
            Assert.Equal(State.BlackStone, client.Board[9 * 19 + 9].Intersection_State);
            Assert.Single(client.Board, point => point.Intersection_State != State.Empty);

            // The client's board is covered by the host's: it is brought on for its own input.
            client.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1)), false, false);
            client.HandleInput(Harness.Input(Keys.Y));
            Harness.Frame();
            Harness.Press(Keys.Y);              // the second pass in a row ends the game on both
            Harness.Frame();

            Assert.Equal(2, Harness.Screens.OfType<GameOverScreen>().Count());
        }

        [Fact]
        public void RandomColoursAreTheHostsOnBothConsoles()
        {
            // Seed 2 draws 1 then 0, so two consoles choosing each for itself would disagree.
            typeof(LocalMultiplayerScreen).GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Random(2));

            SystemLinkGame[] games = StartGame(2);

            Assert.Equal(BlackSeat(games[1]), BlackSeat(games[0]));
        }

        [Fact]
        public void CollectingTheLobbiesLeavesTheGamesTheirSession()
        {
            StartGame(0);

            GC.Collect();
            GC.WaitForPendingFinalizers();
            Harness.Frame();

            Assert.Equal(2, NetworkSession.sessions.Count);
            Assert.Equal(2, Harness.Screens.OfType<SystemLinkGame>().Count());
        }

        [Fact]
        public void ExitGameLeavesTheSessionAndTheOtherConsoleIsToldAndSentToTheMainMenu()
        {
            StartGame(0);

            Harness.Press(Keys.Escape);
            for (int i = 0; i < 3; i++)
                Harness.Press(Keys.Down);
            Harness.Press(Keys.A);              // Exit Game, then yes
            Harness.Press(Keys.A);
            Harness.Frame(40);

            Assert.Equal(new[] { "BackgroundScreenMenu", "MainMenu", "MessageBoxScreen" }, Harness.Names());
            Assert.Contains("left", (string)typeof(MessageBoxScreen).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Harness.Top));
            Assert.Empty(NetworkSession.sessions);
        }
    }
}
