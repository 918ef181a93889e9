/*
 * Each test walks the game's real screens by key presses into the System Link or Xbox LIVE menus
 * and then, as the other console, calls NetworkSession directly to create, find or join sessions,
 * and checks what each side sees. The constructor resets the game to the title screen and disposes
 * any sessions still open, and Dispose does the same cleanup after the test and turns trial mode
 * back on, so no session or paid state carries into the next test. Tag gets the game to the chosen
 * menu; Host, Find and Join wait on each asynchronous Begin call at once, so each returns a
 * finished result.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace Go.Tests
{
    /// <summary>
    /// The lobby flow of System Link and Xbox LIVE through the real screens. The game plays one console;
    /// NetworkSession calls made here play the other one.
    /// </summary>
    [Collection("Game")]
    public class NetTests : IDisposable
    {
        public NetTests()
        {
            Harness.Start();
            // A snapshot is taken first, since the live list of sessions may change as each one is
            // disposed.
            foreach (NetworkSession left in NetworkSession.sessions.ToArray())
                left.Dispose();
        }

        public void Dispose()
        {
            // Tag turns trial mode off, so it is restored here for whatever test runs next.
            Guide.IsTrialMode = true;
            foreach (NetworkSession left in NetworkSession.sessions.ToArray())
                left.Dispose();
        }

        /// <summary>A profile signs in, the game is paid (this test's own call), and the main menu opens
        /// the System Link (entry 2) or Xbox LIVE (entry 3) menu.</summary>
        static string Tag(bool live, int entry)
        {
            // The null-conditional call covers the case where no profile is signed in yet.
            Gamer.SignedInGamers[PlayerIndex.One]?.SignOut();
            // Passing null removes the variable, so it is set only for this one SignIn and cleared
            // right after.
            Environment.SetEnvironmentVariable("GO_LIVE", live ? "1" : null);
            SignedInGamer.SignIn(PlayerIndex.One, false);
            Environment.SetEnvironmentVariable("GO_LIVE", null);
            Guide.IsTrialMode = false;
            // Enter takes the title to the main menu; entry presses of Down then move the menu
            // cursor down from its first item.
            Harness.Press(Keys.Enter);
            for (int i = 0; i < entry; i++)
                Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            // The gamertag is returned so a test can compare it with what the other console
            // reports for the host.
            return Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
        }

        static NetworkSession Host(NetworkSessionType type)
        {
            // In XNA's BeginCreate, 1 is the number of local gamers and 2 the most gamers the
            // session allows.
            return NetworkSession.EndCreate(NetworkSession.BeginCreate(type, 1, 2, null, null));
        }

        static AvailableNetworkSessionCollection Find(NetworkSessionType type)
        {
            // One local gamer, and no search properties to filter the results.
            return NetworkSession.EndFind(NetworkSession.BeginFind(type, 1, null, null, null));
        }

        static NetworkSession Join(AvailableNetworkSession found)
        {
            return NetworkSession.EndJoin(NetworkSession.BeginJoin(found, null, null));
        }

        [Fact]
        public void SystemLinkHostReachesLobbyAndTheJoiningConsoleSeesItReady()
        {
            string tag = Tag(false, 2);
            // Enter takes the first entry of the System Link menu, which creates a game and opens
            // the host lobby.
            Harness.Press(Keys.Enter);
            Assert.IsType<SystemLinkLobby>(Harness.Top);

            // Single also checks that exactly one session can be found.
            AvailableNetworkSession found = Find(NetworkSessionType.SystemLink).Single();
            Assert.Equal(tag, found.HostGamertag);
            NetworkSession other = Join(found);
            // X in the host lobby is what the three assertions below observe as the host being
            // ready.
            Harness.Press(Keys.X);

            Assert.Equal(tag, other.RemoteGamers[0].Gamertag);
            Assert.True(other.RemoteGamers[0].IsHost);
            Assert.True(other.RemoteGamers[0].IsReady);
        }

        [Fact]
        public void SystemLinkSearchResultsJoinAndTheHostLobbySettingsArrive()
        {
            Tag(false, 2);
            NetworkSession host = Host(NetworkSessionType.SystemLink);
            // Down then Enter takes the second menu entry, which lists the games found, including
            // the one hosted just above.
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            Assert.IsType<SearchResultsScreen>(Harness.Top);

            Harness.Press(Keys.Enter);
            GameScreen joined = Harness.Top;
            Assert.IsType<SystemLinkLobby>(joined);
            // The host sees exactly one remote gamer, the game's own console that joined.
            Assert.Single(host.RemoteGamers);

            // The host console's lobby, on top; the joined one keeps updating underneath.
            Harness.Manager.AddScreen(new SystemLinkLobby(host), PlayerIndex.One);
            // A lobby on the host session goes on top of the joined lobby so the host side can
            // take key presses.
            Harness.Settle();
            Harness.Press(Keys.Right);
            Harness.Frame();
            FieldInfo blackStone = typeof(SystemLinkLobby).GetField("currentBlackStone",
                                                                    BindingFlags.NonPublic | BindingFlags.Instance);
            // Right on the host lobby moved the option to 1, and the extra frame let the joined
            // lobby receive it.
            Assert.Equal(1, (int)blackStone.GetValue(joined));
        }

        [Fact]
        public void SearchResultsReportASessionThatEndedBeforeTheJoin()
        {
            Tag(false, 2);
            NetworkSession host = Host(NetworkSessionType.SystemLink);
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            // The session ends after the results are listed but before the join, so Enter meets a
            // session that no longer exists.
            host.Dispose();

            Harness.Press(Keys.Enter);

            // A message box goes on top instead of a lobby.
            Assert.IsType<MessageBoxScreen>(Harness.Top);
        }

        [Fact]
        public void XboxLivePublicGameIsFoundAndJoined()
        {
            string tag = Tag(true, 3);
            // Enter takes the first entry of the Xbox LIVE menu, the public game.
            Harness.Press(Keys.Enter);
            Assert.IsType<SystemLinkLobby>(Harness.Top);

            NetworkSession other = Join(Find(NetworkSessionType.PlayerMatch).Single());

            Assert.Equal(NetworkSessionType.PlayerMatch, other.SessionType);
            Assert.Equal(tag, other.RemoteGamers[0].Gamertag);
        }

        [Fact]
        public void XboxLivePrivateGameIsNotFoundButAnAcceptedInviteOpensItsLobby()
        {
            string tag = Tag(true, 3);
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            GameScreen hostLobby = Harness.Top;
            Assert.IsType<SystemLinkLobby>(hostLobby);
            // Down then Enter hosted the private game, which a search does not return.
            Assert.Empty(Find(NetworkSessionType.PlayerMatch));

            Harness.Press(Keys.Y);
            // After Y in the host lobby, AcceptInvite plays the invited console, and the game
            // opens a second lobby on the session it joins.
            NetworkSession.AcceptInvite();
            Harness.Settle();

            Assert.IsType<SystemLinkLobby>(Harness.Top);
            Assert.NotSame(hostLobby, Harness.Top);
            // The game's current session is the joined one, so it is not the host, and its remote
            // gamer is the profile that hosted.
            Assert.False(Go.NetworkSession.IsHost);
            Assert.Equal(tag, Go.NetworkSession.RemoteGamers[0].Gamertag);
        }

        [Fact]
        public void AnInviteToASessionThatHasEndedShowsTheErrorBox()
        {
            Tag(true, 3);
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            Harness.Press(Keys.Y);
            Harness.Press(Keys.Escape);         // the host leaves; the invite is still pending

            // The host lobby has been left, so accepting the invite cannot reach a session.
            NetworkSession.AcceptInvite();
            Harness.Settle();

            Assert.IsType<MessageBoxScreen>(Harness.Top);
            // No session is kept after the failure.
            Assert.Null(Go.NetworkSession);
        }
    }
}
