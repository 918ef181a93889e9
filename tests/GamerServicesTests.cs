/*
 * Checks the main menu's items for a signed-out, a signed-in and a LIVE profile. It also checks
 * the notices when a profile signs in or out, the trial-mode refusals and purchase hint, and
 * controller one's presence and disconnection notice. Each test starts at the title screen with no
 * profile through StartSignedOut and signs in through SignIn where it needs to. Menu items and
 * message text are read from private fields of the top screen by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Go.Tests
{
    /// <summary>
    /// The main menu's three profile states, signing in and out, the trial checks (issue 3), and
    /// controller one's notice and presence (job 15).
    /// </summary>
    [Collection("Game")]
    public class GamerServicesTests
    {
        /// <summary>Title screen, with no profile signed in.</summary>
        static void StartSignedOut()
        {
            Harness.Start();
            SignedInGamer gamer = Gamer.SignedInGamers[PlayerIndex.One];
            if (gamer != null)
                gamer.SignOut();
        }

        /// <summary>The profile signs in from the sign-in pane (on LIVE when live is "1").</summary>
        static void SignIn(string live)
        {
            // GO_LIVE is set only around ShowSignIn and the frame after it, then cleared, so it
            // cannot carry over into later sign-ins.
            Environment.SetEnvironmentVariable("GO_LIVE", live);
            Guide.ShowSignIn(1, false);
            Harness.Frame();
            Environment.SetEnvironmentVariable("GO_LIVE", null);
        }

        static List<string> MenuItems()
        {
            // GetValue throws if the top screen is not a MainMenu, so a wrong screen fails the
            // test here.
            return (List<string>)typeof(MainMenu).GetField("menuItems", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Harness.Top);
        }

        static string Message()
        {
            return (string)typeof(MessageBoxScreen).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Harness.Top);
        }

        [Fact]
        public void MainMenuListsFollowTheProfile()
        {
            StartSignedOut();
            Harness.Press(Keys.Enter);
            // Signed out, Sign In heads the list and System Link is absent. Signing in swaps the
            // two, and a LIVE profile adds one more item at index 3.
            Assert.Equal(new[] { "Sign In", "Single Player", "Local Multiplayer", "Options", "How to Play", "Exit" }, MenuItems());

            StartSignedOut();
            SignIn(null);
            Harness.Press(Keys.Enter);
            Assert.Equal(new[] { "Single Player", "Local Multiplayer", "System Link Multiplayer", "Options", "How to Play", "Exit" }, MenuItems());

            StartSignedOut();
            SignIn("1");
            Harness.Press(Keys.Enter);
            Assert.Equal("Xbox LIVE Multiplayer", MenuItems()[3]);
            Assert.Equal(7, MenuItems().Count);
        }

        [Fact]
        public void SignInAndSignOutReturnToTheTitle()
        {
            StartSignedOut();
            Harness.Press(Keys.Enter);
            Harness.Press(Keys.Enter);                  // "Sign In"
            Assert.StartsWith("A new profile has", Message());

            Harness.Press(Keys.Enter);                  // Okay
            Assert.IsType<PressStartScreen>(Harness.Top);
            Harness.Press(Keys.Enter);
            Assert.Equal("System Link Multiplayer", MenuItems()[2]);
            // The signed-in profile's gamertag becomes controller one's player name.
            Assert.Equal(Gamer.SignedInGamers[PlayerIndex.One].Gamertag, Go.ControllerOne.Name);

            Gamer.SignedInGamers[PlayerIndex.One].SignOut();
            Harness.Settle();
            Assert.StartsWith("A profile has", Message());
            // Only one message box is on the stack, so the sign-out notice is not shown twice.
            Assert.Single(Harness.Screens, screen => screen is MessageBoxScreen);
            Harness.Press(Keys.Enter);
            Assert.IsType<PressStartScreen>(Harness.Top);
        }

        [Fact]
        public void PurchaseHintNeedsAProfileThatCanBuyAndLeavesTheTrial()
        {
            StartSignedOut();
            Harness.Press(Keys.Enter);
            Harness.Press(Keys.X);
            Assert.Equal("You do not have the proper\nprivileges to purchase content.", Message());

            StartSignedOut();
            SignIn(null);
            Harness.Press(Keys.Enter);
            // HandleInput is called directly, with no frame run, so the marketplace can be seen
            // while it is still open. After one frame it has gone, the game is still a trial and
            // the main menu is back on top.
            Harness.Top.HandleInput(Harness.Input(Keys.X));
            Assert.True(Guide.IsVisible);               // the marketplace is shown
            Harness.Frame();
            Assert.True(Guide.IsTrialMode);
            Assert.IsType<MainMenu>(Harness.Top);
        }

        [Fact]
        public void SystemLinkIsRefusedInTheTrialAndOpensWhenPaid()
        {
            StartSignedOut();
            SignIn(null);
            Harness.Press(Keys.Enter);
            // Two Downs in the signed-in list reach System Link Multiplayer.
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            Assert.Equal("This feature is not available in\nthe trial.", Message());
            Harness.Press(Keys.Enter);

            // Trial mode is static Guide state, so the finally block restores it for the tests
            // that follow.
            Guide.IsTrialMode = false;
            try
            {
                Harness.Press(Keys.Enter);
                Assert.IsType<SystemLinkLaunch>(Harness.Top);
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void MainMenuKeepsPresenceAndNoticesALostController()
        {
            StartSignedOut();
            SignIn(null);
            // Presence is first set to another mode, so the check below shows that the main menu
            // sets AtMenu itself.
            Gamer.SignedInGamers[PlayerIndex.One].Presence.PresenceMode = GamerPresenceMode.GameOver;
            Harness.Press(Keys.Enter);
            Harness.Frame(3);                           // the game's own input: controller one is there
            Assert.IsType<MainMenu>(Harness.Top);
            Assert.Equal(GamerPresenceMode.AtMenu, Gamer.SignedInGamers[PlayerIndex.One].Presence.PresenceMode);

            InputState input = Harness.Input();
            // Marking controller one as not connected in the input handed straight to the menu
            // brings up the disconnection notice.
            input.GamePadWasConnected[0] = false;
            Harness.Top.HandleInput(input);
            Harness.Settle();
            Assert.StartsWith("Controller 1 was disconnected.", Message());
        }
    }
}
