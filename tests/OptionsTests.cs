/*
 * Both tests start from the title via Harness.Start, which gives controller one a fresh profile
 * and turns trial mode on. OpenOptions walks to the options screen, raises four settings by one
 * step each, and presses Escape, which asks whether to keep the changes before leaving. The first
 * test answers the box both ways: dropping leaves the fresh profile's values, keeping applies
 * them, for example cursor speed going from 5 to 6 and rumble turning off. The second test checks
 * that single-player setup refuses to start in trial mode.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Go.Tests
{
    [Collection("Game")]
    public class OptionsTests
    {
        static void OpenOptions()
        {
            Harness.Start();
            Harness.Press(Keys.Enter);
            // Three Downs put the main menu cursor on its fourth entry, the options.
            for (int i = 0; i < 3; i++)
                Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            Assert.IsType<GameOptions>(Harness.Top);
            // Cursor speed, effects and music volume one step up each, rumble off.
            for (int i = 0; i < 4; i++)
            {
                Harness.Press(Keys.Right);
                Harness.Press(Keys.Down);
            }
            Harness.Press(Keys.Escape);
            Assert.IsType<MessageBoxScreen>(Harness.Top);
        }

        [Fact]
        public void KeptChangesReachTheProfileAndTheVolumesAtOnceDroppedOnesDoNot()
        {
            OpenOptions();
            // Escape on the box drops the changes and closes the options.
            Harness.Press(Keys.Escape);
            Assert.IsType<MainMenu>(Harness.Top);
            Assert.Equal(5f, global::Go.Go.ControllerOne.CursorSpeed);
            Assert.True(global::Go.Go.ControllerOne.RumbleOn);

            OpenOptions();
            // Enter on the box keeps the changes and applies the volumes at the same time.
            Harness.Press(Keys.Enter);
            Assert.IsType<MainMenu>(Harness.Top);
            Assert.Equal(6f, global::Go.Go.ControllerOne.CursorSpeed);
            Assert.False(global::Go.Go.ControllerOne.RumbleOn);
            // The 3 compares to three decimal places, so small float error does not fail the
            // check.
            Assert.Equal(0.6f, SoundEffect.MasterVolume, 3);
            Assert.Equal(0.6f, MediaPlayer.Volume, 3);
        }

        [Fact]
        public void SinglePlayerSetupRefusesA19x19BoardInTheTrial()
        {
            Harness.Start();
            Harness.Press(Keys.Enter);
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            Assert.IsType<SinglePlayerLaunch>(Harness.Top);

            // Harness.Start left trial mode on, so starting with the setup as it opened raises a
            // box rather than a game.
            Harness.Press(Keys.Enter);

            Assert.IsType<MessageBoxScreen>(Harness.Top);
            // The box stacks over the setup screen, which stays underneath.
            Assert.Equal(new[] { "BackgroundScreenMenu", "MainMenu", "SinglePlayerLaunch", "MessageBoxScreen" }, Harness.Names());
        }
    }
}
