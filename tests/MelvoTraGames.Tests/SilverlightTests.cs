/*
 * In-process tests of the Silverlight engine. The game engine acts as a Canvas, and the
 * DisplayManager scales 240x320 logical coordinates onto a 480x640 surface. The tests also cover
 * input from raised key and mouse events, menu rows, image frames, sound playback and stored
 * state. NewEngine wires a display, input, physics and collision manager into an engine, which a
 * game is then given through Initialize. FrameGame ends the loop itself by exiting after ten
 * updates and queuing a dispatcher shutdown, so Dispatcher.Run returns.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MelvoTra.Games;
using MelvoTra.Games.Drawing.Silverlight;
using MelvoTra.Games.Silverlight.GameEngine;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardInput;
using MelvoTra.Games.StandardMenus;
using MelvoTra.Games.StandardPhysics;
using Xunit;
using Keys = MelvoTra.Games.Keys;
using Size = MelvoTra.Games.Size;

namespace MelvoTraGames.Tests
{
    public class SilverlightTests
    {
        static GameEngine NewEngine()
        {
            var engine = new GameEngine { Width = 480, Height = 640 };
            // A 240x320 logical size shown at 480x640 gives a factor of 2, so the later tests
            // expect every logical coordinate doubled.
            engine.Display = new DisplayManager(engine, new Size(240, 320), new Size(480, 640), 96);
            engine.InputManager = new InputManager(engine, engine.Display);
            engine.PhysicsManager = new PhysicsManager();
            engine.CollisionManager = new CollisionManager(new Size(240, 320));
            return engine;
        }

        class FrameGame : IGame
        {
            /// <summary>
            /// Updates counts frames; ChildrenSeen keeps the largest child count seen on any frame.
            /// </summary>
            public int Updates, ChildrenSeen;
            public bool DiagnosticsSeen;
            public IGameEngine Engine { get; set; }
            public void Initialize() { }
            public void BeginRun() { }
            public void CreateMenus() { }
            public void LoadContent() { }
            public bool CanExit() { return true; }
            /// <summary>
            /// One rectangle per frame gives the canvas a drawn child to count.
            /// </summary>
            public void Draw(GameTime gameTime) { Engine.Display.FillRectangle(new MelvoTra.Games.Rectangle(0, 0, 10, 10), MelvoTra.Games.Color.Red, MelvoTra.Games.Color.Red, 1); }
            public void Update(GameTime gameTime)
            {
                // The cast works because the engine is a Canvas, as the Children checks below also
                // rely on.
                ChildrenSeen = Math.Max(ChildrenSeen, ((Canvas)Engine).Children.Count);
                DiagnosticsSeen |= ((Canvas)Engine).Children.OfType<TextBlock>().Any(t => t.Text.StartsWith("FPS: "));
                // On the tenth update the game calls Exit. A second thread waits 300 ms and then
                // queues Shutdown on the dispatcher. The test expects exactly 10 updates, so no
                // update may follow Exit.
                if (++Updates == 10)
                {
                    Engine.Exit();
                    new Thread(() => { Thread.Sleep(300); Deployment.Current.Dispatcher.BeginInvoke(Deployment.Current.Dispatcher.Shutdown); }).Start();
                }
            }
        }

        [Fact]
        public void TheLoopUpdatesAndDrawsOnTheDispatcherUntilExitShowsGameOver()
        {
            var engine = NewEngine();
            var game = new FrameGame { Engine = engine };
            engine.Initialize(game);
            // Diagnostics are switched on after Initialize; the game then expects to see an "FPS:
            // " text block.
            engine.EnableDiagnostics = true;

            engine.Start();
            // Blocks, pumping the dispatcher, until the shutdown that FrameGame queues.
            Deployment.Current.Dispatcher.Run(e => false);

            Assert.Equal(10, game.Updates);
            Assert.True(game.ChildrenSeen >= 2);
            Assert.True(game.DiagnosticsSeen);
            // After exit the canvas is expected to hold a single TextBlock saying "Game Over".
            Assert.Equal("Game Over", engine.Children.OfType<TextBlock>().Single().Text);
        }

        [Fact]
        public void TheDisplayScalesFilledShapesAndTextOntoTheCanvas()
        {
            var canvas = new Canvas();
            var display = new DisplayManager(canvas, new Size(240, 320), new Size(480, 640), 96) { BackgroundColor = MelvoTra.Games.Color.Navy };

            // Shapes are queued, and only Render places them on the canvas.
            display.FillRectangle(new MelvoTra.Games.Rectangle(10, 20, 30, 5), MelvoTra.Games.Color.Red, MelvoTra.Games.Color.Yellow, 2, MelvoTra.Games.Drawables.Origin.TopLeft);
            display.DrawText(new MelvoTra.Games.PointF(100, 50), "Hi", null, MelvoTra.Games.Color.White);
            display.Render();

            Assert.Equal(Colors(35, 35, 142), ((SolidColorBrush)canvas.Background).Color);
            var rectangle = canvas.Children.OfType<System.Windows.Shapes.Rectangle>().Single();
            // Logical (10, 20, 30, 5) doubled gives left 20, top 40, width 60 and height 10.
            Assert.Equal(new double[] { 20, 40, 60, 10 }, new[] { (double)rectangle.GetValue(Canvas.LeftProperty), (double)rectangle.GetValue(Canvas.TopProperty), rectangle.Width, rectangle.Height });
            Assert.Equal(Colors(255, 0, 0), ((SolidColorBrush)rectangle.Fill).Color);
            var text = canvas.Children.OfType<TextBlock>().Single();
            // Text at logical (100, 50) lands at (200, 100).
            Assert.Equal(new double[] { 200, 100 }, new[] { (double)text.GetValue(Canvas.LeftProperty), (double)text.GetValue(Canvas.TopProperty) });

            // Reset followed by Render leaves the canvas empty, so queued items do not carry over
            // into the next frame.
            display.Reset();
            display.Render();
            Assert.Equal(0, canvas.Children.Count);
        }

        [Fact]
        public void CentredShapesAndTextAndCirclesSitWhereTheirOriginSays()
        {
            var canvas = new Canvas();
            var display = new DisplayManager(canvas, new Size(240, 320), new Size(480, 640), 96);
            display.FillRectangle(new MelvoTra.Games.Rectangle(10, 60, 30, 6), MelvoTra.Games.Color.Red, MelvoTra.Games.Color.Red, 1, MelvoTra.Games.Drawables.Origin.Center);
            display.FillCircle(new MelvoTra.Games.PointF(50, 100), 10, MelvoTra.Games.Color.Green, MelvoTra.Games.Color.White, 1);
            display.Add(new MelvoTra.Games.Silverlight.GameEngine.Drawables.SpriteText { Scale = display.ScaleFactor, Position = new MelvoTra.Games.PointF(100, 120), Text = "Hi", Origin = MelvoTra.Games.Drawables.Origin.Center });
            display.Render();

            var rectangle = canvas.Children.OfType<System.Windows.Shapes.Rectangle>().Single();
            // The rectangle's values are each doubled to (20, 120, 60, 12). The circle of radius
            // 10 at (50, 100) becomes a 40x40 ellipse at (100, 200).
            Assert.Equal(new double[] { 20, 120, 60, 12 }, new[] { (double)rectangle.GetValue(Canvas.LeftProperty), (double)rectangle.GetValue(Canvas.TopProperty), rectangle.Width, rectangle.Height });
            var circle = canvas.Children.OfType<System.Windows.Shapes.Ellipse>().Single();
            Assert.Equal(new double[] { 100, 200, 40, 40 }, new[] { (double)circle.GetValue(Canvas.LeftProperty), (double)circle.GetValue(Canvas.TopProperty), circle.Width, circle.Height });
            Assert.Equal(Colors(0, 255, 0), ((SolidColorBrush)circle.Fill).Color);
            var text = canvas.Children.OfType<TextBlock>().Single();
            // The text's anchor (100, 120) doubles to (200, 240), and the expected position is
            // pulled back by the rendered width and height, to 3 places.
            Assert.Equal(200 - text.ActualWidth, (double)text.GetValue(Canvas.LeftProperty), 3);
            Assert.Equal(240 - text.ActualHeight, (double)text.GetValue(Canvas.TopProperty), 3);
        }

        static System.Windows.Media.Color Colors(byte r, byte g, byte b)
        {
            return System.Windows.Media.Color.FromArgb(255, r, g, b);
        }

        [Fact]
        public void KeysAreSeenAgainstASnapshotAndTheSoftBarReadsAsItsKeys()
        {
            var canvas = new Canvas();
            // Only the right soft button gets a label.
            var input = new InputManager(canvas, new DisplayManager(canvas, new Size(240, 320), new Size(480, 640), 96)) { RightSoftButton = "Exit" };
            // A snapshot to compare against: WasPressed and WasScreenTouched report changes made
            // since it was taken.
            var before = input.GetKeysState();
            canvas.RaiseMouse("move", new Point(400, 620));
            // A mouse move with no button down does not count as a touch.
            Assert.False(input.WasScreenTouched(before, new MelvoTra.Games.Rectangle(380, 600, 40, 30)));
            canvas.RaiseKey(Key.Ctrl, true);

            canvas.RaiseKey(Key.Left, true);
            // Left counts as pressed against the earlier snapshot, but not against one taken after
            // the press.
            Assert.True(input.WasPressed(before, Keys.Left));
            Assert.False(input.WasPressed(input.GetKeysState(), Keys.Left));

            canvas.RaiseMouse("down", new Point(100, 620));
            // The test expects a press at the left end of the bar to leave LeftSoftButton up,
            // while the right end, which has a label, reads RightSoftButton down.
            Assert.True(input.IsKeyUp(Keys.LeftSoftButton));
            canvas.RaiseMouse("down", new Point(400, 620));
            Assert.True(input.IsKeyDown(Keys.RightSoftButton));
            // Touch areas are in screen pixels: (400, 620) lies inside (380, 600, 40, 30) and
            // outside (0, 0, 40, 30). The last touch point is in the Pressed state.
            Assert.True(input.WasScreenTouched(before, new MelvoTra.Games.Rectangle(380, 600, 40, 30)));
            Assert.False(input.WasScreenTouched(before, new MelvoTra.Games.Rectangle(0, 0, 40, 30)));
            Assert.Equal(MelvoTra.Games.Inputs.TouchPoint.TouchLocationState.Pressed, input.TouchPoints.Last().State);
        }

        [Fact]
        public void AMenuRowHeldDownIsChosenOnce()
        {
            var canvas = new Canvas();
            var display = new DisplayManager(canvas, new Size(240, 320), new Size(480, 640), 96);
            // Cast to MenuComponent to set its display and input and to call Update.
            var menu = (MenuComponent)new MenuManager().Create("Menu");
            menu.Display = display;
            menu.InputManager = new InputManager(canvas, display);
            menu.AddMenu("One", 1);
            menu.AddMenu("Two", 2);
            int chosen = 0;
            menu.MenuSelected += (s, e) => chosen++;
            menu.Show();

            // One update runs before the press, and three run while the button stays down;
            // MenuSelected is expected to fire only once.
            menu.Update(null);
            canvas.RaiseMouse("down", new Point(240, 300));
            for (int frame = 0; frame < 3; frame++) menu.Update(null);

            Assert.Equal(1, chosen);
        }

        [Fact]
        public void AnImageShowsTheFrameItsIndexSelects()
        {
            var engine = NewEngine();
            engine.Initialize(new Images.Game(engine));
            var image = engine.ContentManager.LoadImage("HelloMelvoTraGF");
            // The added frame is expected at index 1, and Render must show that frame's texture as
            // the Image source.
            image.ImageIndex = image.AddImage(engine.ContentManager, "HelloMelvoTraGF");

            image.Render(engine.Display);

            Assert.Same(image.TextureList[1].TextureInformation, ((Image)image.DrawInformation).Source);
        }

        [Fact]
        public void SoundsLoadFromTheGamesResourcesAndPlay()
        {
            var engine = NewEngine();
            engine.Initialize(new Audio.Game(engine));
            // The WM5 audio part has a class of the same name, so this one is named by its assembly.
            var audio = (IAudioManager)Activator.CreateInstance(Type.GetType("MelvoTra.Games.StandardAudio.AudioManager, MelvoTra.Games.StandardAudio"), engine);

            var blip = audio.LoadSound("Blip");
            var played = new System.IO.StringWriter();
            var error = Console.Error;
            // Standard error is captured because the media element writes its "MediaElement:"
            // state lines there.
            Console.SetError(played);
            // The sequence is Play, Pause, Play, Stop, Play. The first line must not report 0
            // bytes, which shows the clip's data was loaded from the game's resources.
            blip.Play();
            Assert.Equal(MediaElementState.Playing, ((MediaElement)blip.AudioInformation).CurrentState);
            blip.Pause();
            blip.Play();
            blip.Stop();
            blip.Play();
            Console.SetError(error);

            // A pause resumes the clip, and a stop plays it again from its start.
            string[] plays = played.ToString().Split('\n').Where(line => line.StartsWith("MediaElement:")).ToArray();
            Assert.Equal(new[] { "MediaElement: resuming", plays[0] }, plays.Skip(1));
            Assert.NotEqual("MediaElement: playing 0 bytes", plays[0].Trim());
            // Loading a name with no resource is expected to throw NullReferenceException.
            Assert.Throws<NullReferenceException>(() => { audio.LoadSound("Missing"); });
        }

        [Fact]
        public void StoredValuesAreReadBackAndMissingOnesGiveTheDefault()
        {
            // A GUID makes the key unique, so values stored by earlier runs cannot match it.
            var key = "test" + Guid.NewGuid().ToString("N");
            new StateManager().Store(key, "stored");

            // A new StateManager reads the value, so it outlives the instance that stored it. An
            // unknown key returns the given default.
            Assert.Equal("stored", new StateManager().Get(key, "default"));
            Assert.Equal("default", new StateManager().Get(key + "x", "default"));
        }
    }
}
