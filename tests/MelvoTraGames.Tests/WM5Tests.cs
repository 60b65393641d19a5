/*
 * Provides helpers that drive a WinForms form from a test, and checks the WM5 display, collision,
 * input and engine pieces on real forms. Raise and Tap call the form's protected input handlers by
 * reflection, so input arrives as if from a user. ScreenOf and ScreenPixel read back what the form
 * shows by capturing the screen. Run starts an engine, runs a callback on a second thread and
 * pumps the form's message loop on the caller's thread until the form closes or a timer closes it.
 * CountingGame is a minimal IGame that records how often, and on which thread, the engine calls
 * it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MelvoTra.Games;
using MelvoTra.Games.WM5;
using MelvoTra.Games.WM5.Drawables;
using Xunit;
using Color = MelvoTra.Games.Color;
using Keys = MelvoTra.Games.Keys;
using PointF = MelvoTra.Games.PointF;
using Rectangle = MelvoTra.Games.Rectangle;
using Size = MelvoTra.Games.Size;

namespace MelvoTraGames.Tests
{
    public class WM5Tests
    {
        /// <summary>
        /// Raises one of a form's protected input events, as a person's key or click does.
        /// </summary>
        internal static void Raise(Form form, string handler, EventArgs args)
        {
            // The handler is looked up on Control, which declares the OnXxx methods, and is
            // invoked on the form; a wrong name makes GetMethod return null and the call throw.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { args });
        }

        /// <summary>
        /// A tap is a left-button press and release at the same client point, with one click and no
        /// wheel delta; both handlers run before this returns.
        /// </summary>
        internal static void Tap(Form form, int x, int y)
        {
            Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Raise(form, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Starts the engine as a WM5 start does and runs the form's message loop until the game
        /// exits, or closes it after the given time.
        /// </summary>
        internal static void Run(GameEngine engine, Action<GameEngine> whileRunning, int seconds = 20)
        {
            engine.Start();
            // The callback gets its own thread because Application.Run below blocks this one
            // pumping messages; the game tests use Form.Invoke where they need the UI thread.
            new Thread(() => whileRunning(engine)).Start();
            // The timer fires once after seconds * 1000 ms, since its period is Infinite, and
            // posts Close through BeginInvoke so the form closes on its own thread; disposing it
            // when the loop ends stops a firing that is still pending.
            using (new System.Threading.Timer(_ => engine.Form.BeginInvoke((Action)(() => engine.Form.Close())), null, seconds * 1000, Timeout.Infinite))
                Application.Run(engine.Form);
        }

        /// <summary>
        /// Returns the ARGB value at (x, y) in client coordinates and disposes the capture; the
        /// form must be visible and uncovered, since the pixel comes from the screen.
        /// </summary>
        internal static int ScreenPixel(Form form, int x, int y)
        {
            using (var screen = ScreenOf(form)) return screen.GetPixel(x, y).ToArgb();
        }

        /// <summary>
        /// Copies the client area, starting at its top-left corner converted to screen coordinates,
        /// into a new bitmap of the client size; the caller owns and disposes the result.
        /// </summary>
        static Bitmap ScreenOf(Form form)
        {
            var shot = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
            using (var graphics = Graphics.FromImage(shot))
                graphics.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, shot.Size);
            return shot;
        }

        class CountingGame : IGame
        {
            /// <summary>
            /// GameThread holds the managed id of the thread that last ran Update.
            /// </summary>
            public int Updates, Draws, GameThread;
            public IGameEngine Engine { get; set; }
            public void Initialize() { }
            public void BeginRun() { }
            public void CreateMenus() { }
            public void LoadContent() { }
            public bool CanExit() { return true; }
            public void Draw(GameTime gameTime) { Draws++; }
            public void Update(GameTime gameTime)
            {
                GameThread = Thread.CurrentThread.ManagedThreadId;
                // The pre-increment makes the 10th call the one that asks the engine to exit, so
                // Updates ends at exactly 10 if no further Update runs.
                if (++Updates == 10) Engine.Exit();
            }
        }

        [Fact]
        public void RenderDrawsImagesTextAndFilledShapesOnTheForm()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(240, 320) })
            {
                form.Show();
                // Pumps pending messages so the form is on screen before drawing, since every
                // check reads the screen.
                Application.DoEvents();
                // A 120x160 target on a 240x320 client is why the asserts read pixels at twice the
                // display coordinates. For example, the rectangle placed at (60, 100) has its
                // border at (120, 200) and yellow inside at (140, 210).
                var display = new DisplayManager(form, new Size(120, 160)) { BackgroundColor = Color.Blue };
                var image = new SpriteImage { Scale = display.ScaleFactor, Position = new PointF(20, 20), ColorKey = Color.White };
                var bitmap = new Bitmap(10, 10);
                using (var graphics = Graphics.FromImage(bitmap)) graphics.Clear(System.Drawing.Color.Red);
                // The white top-left pixel matches the image's ColorKey.
                bitmap.SetPixel(0, 0, System.Drawing.Color.White);
                image.TextureList.Add(new Texture { TextureInformation = bitmap });

                display.Add(image);
                display.FillRectangle(new Rectangle(60, 100, 20, 10), Color.Yellow, Color.Black, 1, MelvoTra.Games.Drawables.Origin.TopLeft);
                display.DrawText(new PointF(10, 130), "MMMM", null, Color.White);
                display.Render();
                // Processes the pending paint so the capture sees the rendered frame.
                Application.DoEvents();

                using (var screen = ScreenOf(form))
                {
                    Assert.Equal(System.Drawing.Color.Red.ToArgb(), screen.GetPixel(40, 40).ToArgb());
                    Assert.Equal(System.Drawing.Color.Blue.ToArgb(), screen.GetPixel(35, 35).ToArgb());
                    Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), screen.GetPixel(140, 210).ToArgb());
                    Assert.Equal(System.Drawing.Color.Black.ToArgb(), screen.GetPixel(120, 200).ToArgb());
                    bool text = false;
                    // The text drawn at (10, 130) is found by scanning the doubled area around it
                    // for any white pixel, so exact glyph positions do not matter.
                    for (int x = 20; x < 100; x++)
                        for (int y = 260; y < 290; y++)
                            text |= screen.GetPixel(x, y).ToArgb() == System.Drawing.Color.White.ToArgb();
                    Assert.True(text);
                }
            }
        }

        [Fact]
        public void CirclePointsFollowTheImageShown()
        {
            var image = new SpriteImage { CollisionShape = MelvoTra.Games.Drawables.CollisionShapes.Circle };
            image.TextureList.Add(new Texture { TextureInformation = new Bitmap(10, 10) });
            image.TextureList.Add(new Texture { TextureInformation = new Bitmap(30, 30) });

            // Switching to the 30x30 texture is expected to rebuild the circle's points for that
            // size, so the largest Y is 15, half of 30, not 5 from the 10x10 texture.
            image.ImageIndex = 1;

            Assert.Equal(15, System.Linq.Enumerable.Max(image.CollisionDetectionPoints, point => point.Y));
        }

        [Fact]
        public void KeysAreSeenAgainstASnapshotAndTheSoftBarReadsAsItsKeys()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(240, 320) })
            {
                var input = new InputManager(form, new DisplayManager(form, new Size(240, 320))) { RightSoftButton = "Exit" };
                // Snapshot taken with no key down; later checks compare the live state against it.
                var before = input.GetKeysState();

                Raise(form, "OnKeyDown", new KeyEventArgs(System.Windows.Forms.Keys.Left));
                // WasPressed holds for a key down now but not in the snapshot; against a fresh
                // snapshot taken while Left is still down it is false.
                Assert.True(input.WasPressed(before, Keys.Left));
                Assert.False(input.WasPressed(input.GetKeysState(), Keys.Left));
                Raise(form, "OnKeyUp", new KeyEventArgs(System.Windows.Forms.Keys.Left));
                Assert.True(input.IsKeyUp(Keys.Left));

                // Taps on the bottom row at x 30 and x 200 read as the left and right soft
                // buttons: the left one is expected up after its tap, and the right one, labelled
                // "Exit", still down.
                Tap(form, 30, 310);
                Assert.True(input.IsKeyUp(Keys.LeftSoftButton));
                Tap(form, 200, 310);
                Assert.True(input.IsKeyDown(Keys.RightSoftButton));
                // WasScreenTouched is checked after Update; the tap at (200, 310) lies inside
                // (180, 300, 40, 20) but not inside the top-left rectangle.
                input.Update();
                Assert.True(input.WasScreenTouched(before, new Rectangle(180, 300, 40, 20)));
                Assert.False(input.WasScreenTouched(before, new Rectangle(0, 0, 40, 20)));
            }
        }

        [Fact]
        public void TheGameRunsOnItsOwnThreadUntilExitClosesTheForm()
        {
            // The engine is wired by hand with display, input, physics and collision managers
            // before Initialize takes the game.
            var engine = new GameEngine();
            engine.Display = new DisplayManager(engine.Form, new Size(240, 320));
            engine.InputManager = new InputManager(engine.Form, engine.Display);
            engine.PhysicsManager = new MelvoTra.Games.StandardPhysics.PhysicsManager();
            engine.CollisionManager = new MelvoTra.Games.StandardCollisions.CollisionManager(engine.Display.TargetSize);
            var game = new CountingGame();
            engine.Initialize(game);

            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The empty callback leaves it to the game alone to end the run.
            Run(engine, _ => { });

            // The game's exit closes the form, well before the run's time is up.
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10));
            Assert.Equal(10, game.Updates);
            // At least 9 of the 10 frames must have been drawn.
            Assert.True(game.Draws >= 9);
            // Update ran on a thread other than the test's, which spends the run pumping the
            // message loop.
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, game.GameThread);
            Assert.True(engine.Form.IsDisposed);
        }
    }
}
