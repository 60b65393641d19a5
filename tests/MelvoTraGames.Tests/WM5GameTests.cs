/*
 * Drives four sample games end to end through their WM5 engines. Each test builds the engine from
 * the game's Program.Create and hands it to Run. From Run's background thread it feeds keys and
 * taps into the form, then samples screen pixels, game state or private fields. Results go into
 * locals while the form runs and are asserted only after Run returns, once the message loop has
 * ended. The sleeps give the engine time to start and to act on each input before anything is
 * read.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MelvoTra.Games.WM5;
using Xunit;
using static MelvoTraGames.Tests.WM5Tests;

namespace MelvoTraGames.Tests
{
    public class WM5GameTests
    {
        /// <summary>
        /// Holds the key for holdMs milliseconds so the game loop can see it down, then waits 300
        /// ms after release so the next step sees its effect.
        /// </summary>
        static void Key(GameEngine engine, Keys key, int holdMs = 100)
        {
            Raise(engine.Form, "OnKeyDown", new KeyEventArgs(key));
            Thread.Sleep(holdMs);
            Raise(engine.Form, "OnKeyUp", new KeyEventArgs(key));
            Thread.Sleep(300);
        }

        /// <summary>
        /// Reads a named instance field, public or not, from the engine's game by reflection; a
        /// wrong name makes GetField return null and GetValue throw.
        /// </summary>
        static object Field(GameEngine engine, string name)
        {
            return engine.Game.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(engine.Game);
        }

        [Fact]
        public void InputControllerShowsTheArrowWhileItsKeyIsHeldAndExitsOnTheLeftSoftButton()
        {
            var engine = InputController.WM5.Program.Create();
            int held = 0, released = 0;
            Run(engine, e =>
            {
                Thread.Sleep(1000);
                Raise(e.Form, "OnKeyDown", new KeyEventArgs(Keys.Left));
                Thread.Sleep(300);
                // The pixel is read on the UI thread through Invoke while the key is still down,
                // then read again after release so the two can be compared.
                e.Form.Invoke((MethodInvoker)(() => held = ScreenPixel(e.Form, 70, 150)));
                Raise(e.Form, "OnKeyUp", new KeyEventArgs(Keys.Left));
                Thread.Sleep(300);
                e.Form.Invoke((MethodInvoker)(() => released = ScreenPixel(e.Form, 70, 150)));
                Tap(e.Form, 30, 310);
            });
            Assert.Equal(System.Drawing.Color.FromArgb(0x30, 0x60, 0xc0).ToArgb(), held);
            Assert.Equal(System.Drawing.Color.FromArgb(0, 255, 0).ToArgb(), released);
            Assert.True(engine.Form.IsDisposed);
        }

        [Fact]
        public void BalloonCaptainStartsOnATouchAndExitsOnF2()
        {
            var engine = BalloonCaptain.WM5.Program.Create();
            var game = (BalloonCaptain.Game)engine.Game;
            // after starts equal to before only so it is definitely assigned; the callback
            // overwrites it while the form runs.
            BalloonCaptain.Game.GameStates before = game.gameState, after = before;
            Run(engine, e =>
            {
                Thread.Sleep(1000);
                Tap(e.Form, 120, 160);
                Thread.Sleep(500);
                after = game.gameState;
                Key(e, Keys.F2);
            });
            Assert.Equal(BalloonCaptain.Game.GameStates.StartUp, before);
            Assert.Equal(BalloonCaptain.Game.GameStates.Playing, after);
            Assert.True(engine.Form.IsDisposed);
        }

        [Fact]
        public void InvadersFromSpaceStartsOnEnterAndItsMenuExits()
        {
            var engine = InvadersFromSpace.WM5.Program.Create();
            // The starting values are the opposite of the expected ones, so a callback that never
            // reaches its reads fails the asserts.
            bool pausedInPlay = true, pausedByMenu = false;
            float invaderSpeed = 0;
            Run(engine, e =>
            {
                Thread.Sleep(1000);
                Key(e, Keys.Enter);
                pausedInPlay = e.IsPaused;
                // Takes the largest horizontal speed among the invaders, ignoring direction, right
                // after play starts; the test expects 25.
                invaderSpeed = ((System.Collections.Generic.List<MelvoTra.Games.Drawables.ISpriteImage>)Field(e, "_invaders")).Max(invader => System.Math.Abs(invader.Force.X));
                Key(e, Keys.Escape);
                pausedByMenu = e.IsPaused;
                // With the menu open after Escape, Up then Enter chooses an entry; the test's name
                // says the menu exits the game.
                Key(e, Keys.Up);
                Key(e, Keys.Enter);
            });
            Assert.False(pausedInPlay);
            Assert.Equal(25, invaderSpeed);
            Assert.True(pausedByMenu);
            Assert.True(engine.Form.IsDisposed);
        }

        [Fact]
        public void YabogScoresWhenTheBallBreaksABrick()
        {
            var engine = YABOG.WM5.Program.Create();
            // Stays -1 if the read never happens, which fails the score check.
            int score = -1;
            Run(engine, e =>
            {
                Thread.Sleep(1000);
                Key(e, Keys.Enter);
                Thread.Sleep(2000);
                // Two seconds after Enter, the ball is expected to have broken a brick, giving a
                // score of 20 or more.
                score = (int)Field(e, "_score");
                Key(e, Keys.F2);
            });
            Assert.True(score >= 20);
            Assert.True(engine.Form.IsDisposed);
        }
    }
}
