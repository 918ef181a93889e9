/*
 * The tests check the title flow through the screen stack: what the game's constructor put up,
 * that Enter reaches the main menu, that exiting asks first, and that How to Play pages through a
 * lesson. Harness.Start clears the splash and resets the stack to the background and title screens
 * before each test.
 */
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Go.Tests
{
    [Collection("Game")]
    public class TitleTests
    {
        [Fact]
        public void StartShowsSplashOverTitleThenEnterOpensMainMenu()
        {
            Harness.Start();
            // InitialScreens was recorded when the game was first built, with the splash on top of
            // the title.
            Assert.Equal(new[] { "BackgroundScreenMenu", "PressStartScreen", "LogoScreen" }, Harness.InitialScreens);

            // With the splash already cleared by Harness.Start, Enter replaces the title with the
            // main menu.
            Harness.Press(Keys.Enter);

            Assert.IsType<MainMenu>(Harness.Top);
            Assert.Equal(new[] { "BackgroundScreenMenu", "MainMenu" }, Harness.Names());
        }

        [Fact]
        public void ExitAsksFirstAndNoKeepsTheTitle()
        {
            Harness.Start();
            // Down then Enter on the title chooses exit, which asks first with a box.
            Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            Assert.IsType<MessageBoxScreen>(Harness.Top);

            // Escape answers no, and the title stays on top.
            Harness.Press(Keys.Escape);

            Assert.IsType<PressStartScreen>(Harness.Top);
        }

        [Fact]
        public void HowToPlayPagesThroughALessonAndWraps()
        {
            Harness.Start();
            Harness.Press(Keys.Enter);
            for (int i = 0; i < 4; i++)
                Harness.Press(Keys.Down);
            Harness.Press(Keys.Enter);
            Assert.IsType<HowToPlay>(Harness.Top);
            FieldInfo page = typeof(HowToPlay).GetField("pageEntry", BindingFlags.NonPublic | BindingFlags.Instance);

            // Lesson 2, "Capturing Stones", has four pages; A turns them and wraps to the first.
            Harness.Press(Keys.Down);
            int[] seen = new int[5];
            for (int i = 0; i < 5; i++)
            {
                Harness.Press(Keys.A);
                seen[i] = (int)page.GetValue(Harness.Top);
            }
            // Pages count from 1, so starting on page 1, five A presses show 2, 3 and 4, wrap to
            // 1, then 2.
            Assert.Equal(new[] { 2, 3, 4, 1, 2 }, seen);

            Harness.Press(Keys.Escape);
            Assert.IsType<MainMenu>(Harness.Top);
        }
    }
}
