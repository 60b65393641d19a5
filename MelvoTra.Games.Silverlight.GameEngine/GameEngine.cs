/*
 * Hosts a game on a Silverlight canvas and drives its loop. Initialize must be called before
 * Start, because Start uses Game straight away, and the managers and Display must be assigned from
 * outside, because the constructor leaves them null. Start loads content and initializes the game
 * and its components on the calling thread. It then starts a background thread that queues one
 * frame onto the UI dispatcher about every 33 ms: physics and collision (unless paused), updates,
 * input, then drawing. Exit stops the loop, and a final dispatched call replaces the canvas
 * contents with a Game Over screen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MelvoTra.Games.Inputs;

namespace MelvoTra.Games.Silverlight.GameEngine
{
    public class GameEngine : Canvas, IGameEngine
    {
        #region IGameEngine Members

        public GameEngine()
        {
            AssetFactory = new AssetFactory(this);
            ContentManager = new ContentManager(this);
            Components = new List<IGameComponent>();
            GameTime = new GameTime();
            // The seed is only the millisecond part of the clock, so there are at most 1000
            // distinct sequences.
            Randomizer = new Random(DateTime.Now.Millisecond);
        }

        /// <summary>
        /// Turns on frame counting and the FPS text drawn at DiagnosticsLocation each frame.
        /// </summary>
        public bool EnableDiagnostics { get; set; }
        public bool IsPaused { get; set; }

        public Color DiagnosticsFontColor { get; set; }

        public PointF DiagnosticsLocation { get; set; }

        public ISpriteFont DefaultFont { get; set; }

        public IDisplay Display { get; set; }

        public IAssetFactory AssetFactory { get; set; }

        public IGame Game { get; private set; }

        public object GraphicsManager { get; private set; }

        public IAudioManager AudioManager { get; set; }

        public IInputManager InputManager { get; set; }

        public IContentManager ContentManager { get; set; }

        public ICollisionManager CollisionManager { get; set; }

        public IPhysicsManager PhysicsManager { get; set; }

        public IStateManager StateManager { get; set; }

        public MelvoTra.Games.Menus.IMenuManager MenuManager { get; set; }

        public List<IGameComponent> Components { get; set; }

        public void Initialize(IGame game)
        {
            Game = game;
        }

        public void Start()
        {
            // Execute CreateMenu and Load Content
            Game.CreateMenus();
            // Content is loaded for the game and all components before any of them is initialized.
            Game.LoadContent();

            foreach (IGameComponent component in Components)
            {
                component.LoadContent(ContentManager);
            }

            // Initialize the game and component
            Game.Initialize();

            foreach (IGameComponent component in Components)
            {
                component.Initialize();
            }

            // Shared by every dispatched frame: each frame measures the time since the previous
            // frame ran on the UI thread and then moves it forward.
            DateTime start = DateTime.Now;

            // The loop runs off the UI thread; all game, manager and canvas work is sent through
            // Dispatcher.BeginInvoke.
            new System.Threading.Thread(() =>
            {
                // Start the main program loop
                Game.BeginRun();

                int frameCount = 0;
                int fps = 0;
                var fpsTimer = System.Diagnostics.Stopwatch.StartNew();
                while (_running)
                {
                    // Counts loop passes that queued a frame, not frames the UI thread has
                    // finished.
                    if (EnableDiagnostics)
                        frameCount++;
                    // FPS is the number of frames counted over the last second, refreshed while
                    // diagnostics are on.
                    if (EnableDiagnostics && fpsTimer.ElapsedMilliseconds > 1000)
                    {
                        fps = frameCount;
                        frameCount = 0;
                        fpsTimer.Reset();
                        fpsTimer.Start();
                    }

                    Dispatcher.BeginInvoke(() =>
                    {
                        DateTime now = DateTime.Now;
                        // Passes the real milliseconds between dispatched frames, e.g. 40 rather
                        // than 33 when the UI thread lags.
                        GameTime.Update((now - start).TotalMilliseconds);
                        start = now;

                        // Pausing stops only physics and collision; game and component updates,
                        // input and drawing keep running.
                        if (!IsPaused)
                        {
                            PhysicsManager.Update(GameTime);
                            CollisionManager.Update(GameTime);
                        }
                        Game.Update(GameTime);
                        foreach (IGameComponent component in Components)
                        {
                            component.Update(GameTime);
                        }
                        // The frame's touch points have been read; clear them for the next frame.
                        InputManager.Update();

                        // Begin the frame
                        Display.Reset();

                        // Make Frame
                        Game.Draw(GameTime);
                        foreach (IGameComponent component in Components)
                        {
                            component.Draw(GameTime);
                        }
                        InputManager.Draw(GameTime);
                        if (EnableDiagnostics)
                            Display.DrawText(DiagnosticsLocation, string.Format("FPS: {0:00}", fps), DefaultFont, DiagnosticsFontColor);
                        // End the frame
                        Display.Render();
                    });

                    // BeginInvoke does not wait, so this sleep alone sets the pace of about 30
                    // passes per second; a slower UI thread lets frames queue up.
                    System.Threading.Thread.Sleep(33);
                }

                Dispatcher.BeginInvoke(() =>
                {
                    // Once the loop ends, the canvas turns black, loses all its children and shows
                    // a single centred Game Over text.
                    Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    Children.Clear();
                    var gameOverText = new TextBlock();
                    gameOverText.Text = "Game Over";
                    gameOverText.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 255, 255));
                    gameOverText.FontSize = 48.0;

                    // Centres the text by taking half its measured size from half the canvas size.
                    double left = (this.Width / 2.0) - (gameOverText.ActualWidth / 2.0);
                    double top = (this.Height / 2.0) - (gameOverText.ActualHeight / 2.0);

                    gameOverText.SetValue(Canvas.LeftProperty, left);
                    gameOverText.SetValue(Canvas.TopProperty, top);

                    Children.Add(gameOverText);
                });
                _active = false;

            }).Start();
        }

        public GameTime GameTime { get; set; }

        public void Exit()
        {
            // Only clears the flag: frames already queued still run, and the loop stops after its
            // current sleep.
            _running = false;
        }

        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void RegisterComponent(IGameComponent component)
        {
            // Copies the current InputManager and Display onto the component, so set those first;
            // a component registered after Start misses LoadContent and Initialize.
            component.InputManager = InputManager;
            component.Display = Display;
            Components.Add(component);
        }

        public void OnResize(Size bounds)
        {

        }

        #endregion

        /// <summary>
        /// Nothing sets this back to true, so calling Start after Exit skips the loop and goes
        /// straight to the Game Over screen.
        /// </summary>
        bool _running = true;
        bool _active = true;

        public Random Randomizer {get;private set;}

        #region Input

        #region IGameEngine Members

        public void Vibrate(int ms)
        {
        }

        public void BeginVibrate()
        {
        }

        public void EndVibrate()
        {
        }

        #endregion

        #endregion

    }
}
