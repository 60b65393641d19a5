/*
 * Hosts a game on a maximized form without caption controls and drives it from a background thread
 * aiming at about 30 frames per second. The constructor builds the form, the factories and the
 * content manager. Display, InputManager, PhysicsManager and CollisionManager are assigned from
 * outside and must be set before Start, which uses them every frame. The game thread loads and
 * initializes the game and its components, then loops through update, draw, physics, collision and
 * render until Exit clears the running flag. It then disposes the display and closes the form on
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MelvoTra.Games;
using MelvoTra.Games.Audio;
using MelvoTra.Games.Inputs;
using System.Drawing;
using MelvoTra.Games.Menus;
using MelvoTra.Games.WM5;
using Rectangle = MelvoTra.Games.Rectangle;

namespace MelvoTra.Games.WM5
{
    public class GameEngine : IGameEngine
    {
        /// <summary>
        /// Info IDs passed to the NLed calls to select which structure is read or written; only the
        /// settings ID is used here.
        /// </summary>
        public const int NLED_COUNT_INFO_ID = 0;
        public const int NLED_SUPPORTS_INFO_ID = 1;
        public const int NLED_SETTINGS_INFO_ID = 2;

        #region Private Vars
        private float _fps = 0;
        private int _frameCount = 0;
        private IntPtr _hwnd;
        private bool _running = true;
        /// <summary>
        /// Set by the constructor, so it refers to the most recently created engine.
        /// </summary>
        internal static GameEngine GameEngineInstance;
        private List<Games.Drawables.IDrawable> _images;
        /// <summary>
        /// Milliseconds left in the current frame's 33 ms budget, clamped at zero before sleeping.
        /// </summary>
        private int _wait;

        #endregion

        #region Constructor
        public GameEngine()
        {
            Form = new GameForm();
            Form.WindowState = FormWindowState.Maximized;
            Form.Menu = null;
            Form.Text = string.Empty;
            Form.ControlBox = false;
            Form.AutoScaleMode = AutoScaleMode.Dpi;
            (Form as GameForm).GameFormResize += GameEngine_GameFormResize;
            // Reading Handle forces the native window to be created now.
            _hwnd = Form.Handle;
            // Seeded from the clock's tick count, so each session gets its own sequence.
            Randomizer = new Random();
            // The factory keeps this engine and reads its Display, PhysicsManager and
            // CollisionManager for each sprite it creates, so those must be assigned before any
            // sprites are made.
            AssetFactory = new AssetFactory(this);
            Components = new List<IGameComponent>();
            ContentManager = new ContentManager(this);
            _images = new List<Games.Drawables.IDrawable>();
            Debug.WriteLine(Form.Width + " x " + Form.Height);
            DefaultFont = new SpriteFont()
                          {
                              Name = "Aria",
                              Size = 10,
                              Bold = true
                          };
            DiagnosticsLocation = new PointF(10, 10);
            EnableDiagnostics = false;

            GameEngineInstance = this;
            IsPaused = false;
        }

        void GameEngine_GameFormResize(object sender, EventArgs e)
        {
            
        }
        #endregion

        #region Implementation of IGameEngine

        public Form Form { get; private set; }

        public Random Randomizer { get; private set; }

        public List<IGameComponent> Components { get; set; }

        /// <summary>
        /// Links the game and the engine both ways; Start calls into Game, so this must run first.
        /// </summary>
        public void Initialize(IGame game)
        {
            Game = game;
            game.Engine = this;
        }

        public void OnResize(Size bounds)
        {
        }

        /// <summary>
        /// Only adds the component; unlike RegisterComponent, it does not hand over the input
        /// manager, display or engine.
        /// </summary>
        public void AddGameComponent(IGameComponent component)
        {
            Components.Add(component);
        }



        public void Start()
        {
            GameTime = new GameTime();
            Stopwatch fpsTimer = Stopwatch.StartNew();
            _fps = 0;
            _frameCount = 0;
            // Captured by the game thread. The diagnostics line is drawn before Display.Render, so
            // it shows the render time of the previous frame.
            int renderMs = 0;
            int collisionMs = 0;

            Form.Show();
            fpsTimer.Start();

            // Start returns as soon as this thread is launched; content loading, the frame loop
            // and shutdown all run on it.
            Thread gameThread = new Thread(() =>
                                               {
                                                   // Order matters: menus first, then content for the
                                                   // game and each component, then initialization in
                                                   // the same order, so Initialize runs after all
                                                   // content is loaded.
                                                   Game.CreateMenus();
                                                    Game.LoadContent();
                                                   foreach (var component in Components)
                                                       component.LoadContent(ContentManager);
                                                    Game.Initialize();
                                                   foreach (var component in Components)
                                                       component.Initialize();
                                                   

                                                   Game.BeginRun();
                                                   var stopWatch = Stopwatch.StartNew();
                                                   var elapsedWatch = Stopwatch.StartNew();
                                                   bool update = false;
                                                   while (_running)
                                                   {
                                                       // Frames are counted only while diagnostics are on;
                                                       // the FPS figure is built from this count.
                                                       if (EnableDiagnostics)
                                                           _frameCount++;

                                                       Display.Reset();
                                                       // While paused, game time does not advance. The
                                                       // elapsed watch is still restarted, so the paused
                                                       // time is not added to the next frame.
                                                       if (!IsPaused)
                                                           GameTime.Update(elapsedWatch.ElapsedMilliseconds);
                                                       elapsedWatch.Reset();
                                                       elapsedWatch.Start();
                                                       // Input is polled only on every second frame. The
                                                       // first pass has update false and runs the game and
                                                       // component updates alone; the next pass also calls
                                                       // InputManager.Update first and clears the touch
                                                       // points afterwards.
                                                       if (update)
                                                       {
                                                            InputManager.Update();
                                                           Game.Update(GameTime);
                                                           foreach (var component in Components)
                                                               component.Update(GameTime);
                                                            InputManager.TouchPoints.Clear();
                                                       } else
                                                       {
                                                          Game.Update(GameTime);
                                                           foreach (var component in Components)
                                                               component.Update(GameTime);
                                                        }
                                                       update = !update;
                                                       


                                                       // Drawing follows updating: the game, then the
                                                       // components, then the input manager, in that order.
                                                       Game.Draw(GameTime);
                                                       foreach (var component in Components)
                                                           component.Draw(GameTime);

                                                       InputManager.Draw(GameTime);
                                                       stopWatch.Reset();
                                                       stopWatch.Start();

                                                       // Physics and collision are skipped while paused;
                                                       // collisionMs times both together.
                                                       if (!IsPaused)
                                                       {
                                                           PhysicsManager.Update(GameTime);
                                                           CollisionManager.Update(GameTime);
                                                       }
                                                       collisionMs = (int) stopWatch.ElapsedMilliseconds;

                                                       

                                                       if (EnableDiagnostics)
                                                       {
                                                           // Shows, for example, "FPS: 30 R: 012 C: 004": the
                                                           // frame count from the last window, render ms, and
                                                           // physics plus collision ms.
                                                           var diagText = string.Format("FPS: {0:00} R: {1:000} C: {2:000}", _fps,
                                                                                           renderMs, collisionMs);
                                                                                            
                                                           Display.DrawText(DiagnosticsLocation, diagText, DefaultFont,
                                                                            DiagnosticsFontColor);
                                                       }

                                                       stopWatch.Reset();
                                                       stopWatch.Start();
                                                       Display.Render();
                                                       renderMs = (int) stopWatch.ElapsedMilliseconds;

                                                       
                                                       // Target frame time is 33 ms, about 30 frames per
                                                       // second, measured from the elapsed-watch restart
                                                       // near the top of the loop. A 20 ms frame sleeps 13
                                                       // ms; a 40 ms frame gives -7, which is clamped to 0
                                                       // and then sleeps 2 ms.
                                                       _wait = (int) (33L - elapsedWatch.ElapsedMilliseconds);
                                                       // The FPS figure is the raw frame count of the
                                                       // window that just ended, taken once more than a
                                                       // second has passed; 31 frames in 1.02 s shows 31.
                                                       if (EnableDiagnostics && fpsTimer.ElapsedMilliseconds > 1000)
                                                       {
                                                           _fps = _frameCount;
                                                           _frameCount = 0;
                                                           fpsTimer.Reset();
                                                           fpsTimer.Start();
                                                       }
                                                       _wait = Math.Max(0, _wait);

                                                       // Even an over-budget frame sleeps 2 ms, so every
                                                       // pass of the loop yields some time.
                                                       if (_wait == 0) Thread.Sleep(2);
                                                       else Thread.Sleep(_wait);
                                                   }

                                                   // The loop has ended, so no frame draws to the display
                                                   // any more. Closing must run on the UI thread that owns
                                                   // the form, hence Invoke.
                                                   Display.Dispose();
                                                   Form.Invoke((ThreadStart) (() => Form.Close()));
                                               });
            gameThread.Start();
        }

        public GameTime GameTime { get; set; }

        public void Exit()
        {
            // The frame in progress still finishes; the loop disposes the display when it ends.
            _running = false;
        }

        public IGame Game { get; private set; }

        /// <summary>
        /// Copies the engine's current input manager and display into the component, so those must
        /// be assigned before registering; later reassignment on the engine does not reach the
        /// component.
        /// </summary>
        public void RegisterComponent(IGameComponent component)
        {
            component.InputManager = InputManager;
            component.Display = Display;
            component.Engine = this;
            Components.Add(component);
        }

        /// <summary>
        /// Pausing freezes game time, physics and collision, while updates, drawing and rendering
        /// keep running each frame.
        /// </summary>
        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public bool EnableDiagnostics { get; set; }
        public bool IsPaused { get; set; }
        public Color DiagnosticsFontColor { get; set; }
        public PointF DiagnosticsLocation { get; set; }
        public IAssetFactory AssetFactory { get; set; }

        public IContentManager ContentManager { get; set; }

        public ICollisionManager CollisionManager { get; set; }

        public IPhysicsManager PhysicsManager { get; set; }

        public IInputManager InputManager { get; set; }

        public IAudioManager AudioManager { get; set; }

        public IMenuManager MenuManager { get; set; }

        public IStateManager StateManager { get; set; }

        public IDisplay Display { get; set; }

        public ISpriteFont DefaultFont { get; set; }

        /// <summary>
        /// Returns at once. A separate thread turns LED 1 on, sleeps for ms milliseconds and turns
        /// it off, so overlapping calls each run their own on and off.
        /// </summary>
        public void Vibrate(int ms)
        {
            new Thread(() =>
                           {
                               BeginVibrate();
                               Thread.Sleep(ms);
                               EndVibrate();
                           }).Start();
        }

        #region Led code

        public void BeginVibrate()
        {
            SetLedStatus(1, LedFlags.STATE_ON);
        }

        public void EndVibrate()
        {
            SetLedStatus(1, LedFlags.STATE_OFF);
        }

        /// <summary>
        /// Only the LED number and the on/off state are filled in; the cycle timing fields stay
        /// zero.
        /// </summary>
        void SetLedStatus(uint idx, LedFlags state)
        {
            var settingsInfo = new NLED_SETTINGS_INFO
                                   {
                                       LedNum = idx,
                                       OnOffBlink = state
                                   };

            NLedSetDevice(NLED_SETTINGS_INFO_ID, settingsInfo);
        }

        /// <summary>
        /// The sequential-layout classes are marshaled as pointers to structures laid out in
        /// declaration order.
        /// </summary>
        [DllImport("CoreDll")]
        private static extern bool NLedGetDeviceInfo(Int32 nID, NLED_COUNT_INFO nci);

        [DllImport("CoreDll")]
        private static extern bool NLedGetDeviceInfo(Int32 nID, NLED_SUPPORTS_INFO nsi);

        [DllImport("CoreDll")]
        private static extern bool NLedGetDeviceInfo(Int32 nID, NLED_SETTINGS_INFO nsi);

        [DllImport("CoreDll")]
        private static extern bool NLedSetDevice(Int32 nID, NLED_SETTINGS_INFO nsi);

        #endregion

        #endregion

        #region Implementation of IGraphicsManager

        /// <summary>
        /// No graphics manager object exists in this implementation; the getter returns null.
        /// </summary>
        public object GraphicsManager
        {
            get
            {
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Field order and types follow the native structure, which the sequential layout keeps when
    /// marshaling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class NLED_COUNT_INFO
    {
        public uint cLeds;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class NLED_SUPPORTS_INFO
    {
        public uint Lednum;
        public Int32 lCycleAdjust;
        /// <summary>
        /// Boolean fields marshal as four-byte Win32 BOOL values by default.
        /// </summary>
        public Boolean fAdjustTotalCycleTime;
        public Boolean fAdjustOnTime;
        public Boolean fAdjustOffTime;
        public Boolean fMetaCycleOn;
        public Boolean fMetaCycleOff;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class NLED_SETTINGS_INFO
    {
        public uint LedNum;
        public LedFlags OnOffBlink;
        public Int32 TotalCycleTime;
        public Int32 OnTime;
        public Int32 OffTime;
        public Int32 MetaCycleOn;
        public Int32 MetaCycleoff;
    }
}
