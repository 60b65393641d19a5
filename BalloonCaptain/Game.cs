/*
 * Runs a lander game on an engine supplied through the constructor: Initialize sets gravity,
 * CreateMenus builds the pause menu and LoadContent builds the ground, landing zone and lander
 * sprites and then pauses the engine. Update drives a small state machine where StartUp and
 * GameOver wait for a touch, and Playing spawns landers on a timer and applies thrust to the
 * selected one. Draw renders whatever the current state shows. The ground and landing-zone
 * collision handlers change the score, the ships count and lander visibility, which is also the
 * flag for a lander in flight. The input snapshot stored at the end of each Update is passed to
 * every input query in the next one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MelvoTra.Games;
using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Menus;

namespace BalloonCaptain
{
    public class Game : IGame
    {
        #region Private Properties

        /// <summary>
        /// Menu ids given to AddMenu in CreateMenus and matched in _mainMenu_MenuSelected.
        /// </summary>
        private const int MNU_RESTART = 100;
        private const int MNU_EXIT = 101;
        /// <summary>
        /// Number of lander sprites LoadContent creates, so _landers holds exactly this many and
        /// the spawn and selection loops cycle over them.
        /// </summary>
        private const int INT_MAX_LANDERS = 1;
        private int _maxLanders = 3;

        /// <summary>
        /// Set to 5 by Reset and lowered on each ground crash; a crash at 0 ends the game, so the
        /// sixth crash after a reset gives GameOver.
        /// </summary>
        private int _shipsRemaining;
        private IMenuComponent _mainMenu;
        private List<ISpriteImage> _landers;
        /// <summary>
        /// The lander that takes thrust input; null from a start or restart until StartLander
        /// assigns the first spawned lander.
        /// </summary>
        private ISpriteImage _lander;
        private ISpriteImage _background;
        private ISpriteImage _splashScreen;
        private ISpriteImage _shipsRemainingLander;
        private IGameAudio _landingAudio;
        private IGameAudio _crashAudio;

        /// <summary>
        /// Index of _lander within _landers, used as the starting point by SelectNextLander.
        /// </summary>
        private int _landerIndex;
        private int _score;
        private ISpriteShape _landingZone;
        private ISpriteShape _ground;
        private bool _forceApplied = false;
        /// <summary>
        /// Whole seconds of total game time that must be exceeded before Update spawns another
        /// lander.
        /// </summary>
        private int _nextLanderStart = 0;

        public GameStates gameState;

        /// <summary>
        /// Key state from the previous Update, passed to every input query so presses can be judged
        /// against the last frame.
        /// </summary>
        private MelvoTra.Games.Inputs.IInputManager _previous;
        /// <summary>
        /// Kept by Update so the menu handler, which gets no GameTime, can schedule the first
        /// spawn.
        /// </summary>
        private GameTime _lastGameTime;

        #endregion

        #region Constructor

        /// <summary>
        /// Engine is assigned first because every later step in the constructor goes through it.
        /// </summary>
        public Game(IGameEngine engine)
        {
            Engine = engine;

            Engine.ContentManager.ContentLocation = "Content";
            Engine.EnableDiagnostics = true;
            Engine.DiagnosticsFontColor = Color.White;
            Engine.EndVibrate();


            _landers = new List<ISpriteImage>();
            _landerIndex = 0;

            // Starting in StartUp makes Update wait for a screen touch before play begins.
            gameState = GameStates.StartUp;
        }

        #endregion

        #region Public Properties

        public void Initialize()
        {
            // Positive Y points down the screen, which matches the ground at Y 260 and the upward
            // thrust of -2 in Update.
            Engine.PhysicsManager.Gravity = new MelvoTra.Games.Vector2(0.0f, 10.0f);
        }

        public void BeginRun()
        {
        }

        public void CreateMenus()
        {
            // The menu is registered with the engine here but only shown through ShowMenu.
            _mainMenu = Engine.MenuManager.Create("Main Menu");
            _mainMenu.MenuSelected += new EventHandler<MelvoTra.Games.Menus.SelectedMenuEventArgs>(_mainMenu_MenuSelected);
            _mainMenu.AddMenu("Restart", MNU_RESTART);
            _mainMenu.AddMenu("Exit", MNU_EXIT);

            Engine.InputManager.RightSoftButton = "Exit";

            Engine.InputManager.UseAccelerometerAsThumbPad = true;

            Engine.RegisterComponent(_mainMenu);

        }

        /// <summary>
        /// Restart repeats the start sequence Update runs on a touch and also hides the menu.
        /// </summary>
        void _mainMenu_MenuSelected(object sender, MelvoTra.Games.Menus.SelectedMenuEventArgs e)
        {
            switch (e.SelectedMenu.MenuId)
            {
                case MNU_RESTART:
                    Reset();
                    gameState = GameStates.Playing;
                    Engine.Resume();
                    // At a total time of 42.7 s this gives 42 + 3 = 45, and Update spawns once the
                    // time passes 45.
                    _nextLanderStart = (int)_lastGameTime.TotalGameTime.TotalSeconds + 3;
                    // Clearing the selection lets the next StartLander take control of the lander
                    // it spawns.
                    _lander = null;
                    _mainMenu.Hide();
                    break;
                case MNU_EXIT:
                    Engine.Exit();
                    break;
                default:
                    break;
            }
        }


        public void LoadContent()
        {
            _landingAudio = Engine.AudioManager.LoadSound("Landing");
            _crashAudio = Engine.AudioManager.LoadSound("Explosion");

            //Create Ground
            _ground = Engine.AssetFactory.CreatePolygon();
            // The ground is a filled polygon, so a lander collides with the whole area under the
            // outline and not just its edge.
            _ground.CollisionShape = CollisionShapes.PolygonFilled;
            _ground.Position = new PointF(0, 260);
            _ground.AddPoint(new Location(0, 20));
            _ground.AddPoint(new Location(10, 25));
            _ground.AddPoint(new Location(30, 40));
            _ground.AddPoint(new Location(60, 50));
            _ground.AddPoint(new Location(100, 30));
            _ground.AddPoint(new Location(120, 25));
            _ground.AddPoint(new Location(150, 4));
            _ground.AddPoint(new Location(160, 3));
            _ground.AddPoint(new Location(175, 5));
            _ground.AddPoint(new Location(185, 8));
            _ground.AddPoint(new Location(200, 10));
            _ground.AddPoint(new Location(220, 15));
            _ground.AddPoint(new Location(240, 5));
            _ground.AddPoint(new Location(240, 60));
            _ground.AddPoint(new Location(0, 60));
            _ground.AddPoint(new Location(0, 0));
            // Called after every point is added so the bounding rectangle covers the finished
            // outline.
            _ground.CalcBoundingRect();

            // The ground is Cat2 and the landing zone Cat1; each lander lists both categories, so
            // it can hit either one.
            _ground.CollisionCategory = CollisionCategory.Cat2;
            _ground.Collision += new EventHandler<CollisionEventArgs>(_ground_Collision);
            _ground.SetTexture(Engine.ContentManager, "Ground");
            _ground.BorderWidth = 2;

            _landingZone = Engine.AssetFactory.CreateRectangle();
            _landingZone.BorderColor = Color.Red;
            _landingZone.FillColor = Color.Red;
            // A 5 by 2 red pad placed on the ground outline; touching it counts as a landing
            // rather than a crash.
            _landingZone.Position = new PointF(100, 290);
            _landingZone.Size = new Size(5, 2);
            _landingZone.Collision += new EventHandler<CollisionEventArgs>(_landingZone_Collision);
            _landingZone.CollisionCategory = CollisionCategory.Cat1;
            _landingZone.CollisionShape = CollisionShapes.Rectangle;

            for (int i = 0; i < INT_MAX_LANDERS; i++)
            {
                // Update and the collision handlers set ImageIndex 0 when a lander loses
                // selection, 1 when it gains it and 2 on a crash, against the three images loaded
                // here.
                var lander = Engine.ContentManager.LoadImage("Lander2");
                lander.AddImage(Engine.ContentManager, "Lander");
                lander.AddImage(Engine.ContentManager, "Explosion");

                lander.Position = new PointF(120, 50);

                lander.Mass = 1.0;
                lander.CoefRestitution = 0.9f;
                lander.IsStatic = false;
                lander.AffectedByGravity = true;
                lander.ColorKey = Color.White;

                lander.CanCollidesWithList.Add(CollisionCategory.Cat1);
                lander.CanCollidesWithList.Add(CollisionCategory.Cat2);

                // Landers start hidden; StartNextLander only picks hidden landers, so visibility
                // marks which ones are free.
                lander.IsVisible = false;
                lander.IsStatic = false;
                Engine.PhysicsManager.Add(lander);
                Engine.CollisionManager.Add(lander);
                _landers.Add(lander);
            }

            _splashScreen = Engine.ContentManager.LoadImage("SplashScreen");
            _splashScreen.Position = new PointF(0, 0);
            _splashScreen.Origin = Origin.TopLeft;

            _background = Engine.ContentManager.LoadImage("Background");
            _background.Position = new PointF(0, 0);
            _background.Origin = Origin.TopLeft;

            _shipsRemainingLander = Engine.ContentManager.LoadImage("Lander");
            _shipsRemainingLander.Position = new PointF(170, 5);
            _shipsRemainingLander.ColorKey = Color.White;
            _shipsRemainingLander.Origin = Origin.TopLeft;

            // Points the selection at a lander right away, though each start or restart clears it
            // again.
            _lander = _landers[0];
            Engine.CollisionManager.Add(_ground);
            Engine.CollisionManager.Add(_landingZone);

            // Physics stays frozen until a touch or Restart calls Resume.
            Engine.Pause();
        }

        /// <summary>
        /// Places the lander at a random X along Y 50 and makes it a falling, visible body.
        /// </summary>
        private void StartLander(int landerIndex)
        {
            var lander = _landers[landerIndex];

            lander.Position = new PointF(Engine.Randomizer.Next(200) + 20, 50);
            // Clears any force left over from an earlier flight so the new lander starts only
            // under gravity.
            lander.Force = MelvoTra.Games.Vector2.Zero;
            lander.IsVisible = true;
            lander.IsStatic = false;

            // Takes control of the new lander only when none is selected, so a spawn never steals
            // control from a lander already in flight.
            if (_lander == null)
            {
                _lander = lander;
                _landerIndex = landerIndex;
                _lander.ImageIndex = 1;
            }
        }

        /// <summary>
        /// Launches the first hidden lander in list order; if all are visible nothing spawns, so
        /// with one lander a new one appears only after the last has landed or been hidden after a
        /// crash.
        /// </summary>
        private void StartNextLander()
        {
            for (int i = 0; i < _landers.Count; i++)
            {
                if (!_landers[i].IsVisible)
                {
                    StartLander(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Makes every lander static and hidden so all can be spawned again; the callers set
        /// gameState and clear _lander themselves.
        /// </summary>
        private void Reset()
        {
            _score = 0;
            _shipsRemaining = 5;
            foreach (var lander in _landers)
            {
                lander.IsStatic = true;
                lander.IsVisible = false;
            }
        }

        /// <summary>
        /// Landing adds 20 points and removes the lander from play, freeing it for the next spawn.
        /// </summary>
        void _landingZone_Collision(object sender, CollisionEventArgs e)
        {
            // Only the Collision type counts as a landing, as for the ground.
            if (e.CollisionType == CollisionEventArgs.CollisionTypes.Collision)
            {
                _landingAudio.Play();
                _score = _score + 20;
                e.Sprite.IsStatic = true;
                e.Sprite.IsVisible = false;
            }
        }

        /// <summary>
        /// A crash plays the explosion, freezes the lander, vibrates and schedules it to be hidden
        /// after a delay.
        /// </summary>
        void _ground_Collision(object sender, CollisionEventArgs e)
        {
            if (e.CollisionType == CollisionEventArgs.CollisionTypes.Collision)
            {
                _crashAudio.Play();

                e.Sprite.IsStatic = true;

                _lander.ImageIndex = 2;
                _lander.Move(new MelvoTra.Games.Vector2(0, 10));

                // At 0 ships the game ends instead of going negative.
                if (_shipsRemaining == 0)
                    gameState = GameStates.GameOver;
                else
                    _shipsRemaining--;

                Engine.Vibrate(50);
                // The index is copied into a local so the delayed hide acts on the crashed lander
                // even if the selection changes during the wait.
                var crashedLanderIndex = _landerIndex;
                ThreadStart hideLander = () =>
                    {
                        // Sleeping on a separate thread keeps the explosion image on screen for
                        // 1.5 s without stalling Update.
                        System.Threading.Thread.Sleep(1500);
                        _landers[crashedLanderIndex].IsVisible = false;
                        // Resets the image to 1 so the lander does not show the explosion when it
                        // is spawned again.
                        _landers[crashedLanderIndex].ImageIndex = 1;
                    };
                new System.Threading.Thread(hideLander).Start();
            }
        }

        /// <summary>
        /// Moves selection round-robin to the next visible lander after the current index, wrapping
        /// to the start. With three landers, current index 1 and only lander 0 visible, the first
        /// loop checks 2 and the second finds 0.
        /// </summary>
        void SelectNextLander()
        {
            if (_lander != null)
                _lander.ImageIndex = 0;

            for (int i = _landerIndex + 1; i < _landers.Count; i++)
            {
                if (_landers[i].IsVisible)
                {
                    _landerIndex = i;
                    _lander = _landers[i];
                    _lander.ImageIndex = 1;
                    return;
                }
            }

            for (int i = 0; i < _landerIndex; i++)
            {
                if (_landers[i].IsVisible)
                {
                    _landerIndex = i;
                    _lander = _landers[i];
                    _lander.ImageIndex = 1;
                    return;
                }
            }
            // When no other lander is visible, the current index is selected again.
            _lander = _landers[_landerIndex];
            _lander.ImageIndex = 1;
        }

        public void ShowMenu()
        {
            Engine.Pause();
            _mainMenu.Show();
        }

        public void Update(GameTime gameTime)
        {
            // Stored before anything else so the menu handler sees the latest time.
            _lastGameTime = gameTime;

            switch (gameState)
            {
                case GameStates.StartUp:
                case GameStates.GameOver:
                    if (Engine.InputManager.WasScreenTouched(_previous))
                    {
                        Reset();
                        gameState = GameStates.Playing;
                        Engine.Resume();
                        // The first lander spawns a few seconds after play starts and not at once.
                        _nextLanderStart = (int)gameTime.TotalGameTime.TotalSeconds + 3;
                        _lander = null;
                    }
                    break;
                case GameStates.Playing:
                    //Check for pause
                    if (Engine.InputManager.WasPressed(_previous, MelvoTra.Games.Keys.F1))
                    {
                        Engine.Pause();
                        ShowMenu();
                    }

                    if (gameTime.TotalGameTime.TotalSeconds > _nextLanderStart)
                    {
                        // At 45.2 s with Randomizer.Next(2) returning 1, the next spawn is due
                        // after 45 + 3 = 48 s.
                        _nextLanderStart = (int)gameTime.TotalGameTime.TotalSeconds + (Engine.Randomizer.Next(2) + 2);
                        StartNextLander();
                    }

                    if (Engine.InputManager.WasPressed(_previous, MelvoTra.Games.Keys.Enter))
                    {
                        SelectNextLander();
                        Engine.Vibrate(10);
                    }

                    if (_lander != null)
                    {
                        if (Engine.InputManager.IsPressed(_previous, MelvoTra.Games.Keys.Up, 25))
                        {
                            _forceApplied = true;
                            _lander.ApplyForce(new MelvoTra.Games.Vector2(0f, -2f));
                        }

                        if (Engine.InputManager.IsPressed(_previous, MelvoTra.Games.Keys.Right, 500))
                            _lander.ApplyForce(new MelvoTra.Games.Vector2(5f, 0f));

                        if (Engine.InputManager.IsPressed(_previous, MelvoTra.Games.Keys.Left, 500))
                            _lander.ApplyForce(new MelvoTra.Games.Vector2(-5f, 0f));
                    }
                    break;
                default:
                    break;
            }


            //Check for exit
            if (Engine.InputManager.WasPressed(_previous, MelvoTra.Games.Keys.F2))
                Engine.Exit();

            // Taken last so every query in this frame compares against the state from the frame
            // before.
            _previous = Engine.InputManager.GetKeysState();
        }

        /// <summary>
        /// Sprites are added each frame in back-to-front order; each text is drawn black one pixel
        /// down-right and then white, for a drop shadow.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            switch (gameState)
            {
                case GameStates.Playing:
                    Engine.Display.Add(_background);
                    Engine.Display.Add(_ground);

                    foreach (var lander in _landers)
                        Engine.Display.Add(lander);

                    Engine.Display.Add(_landingZone);
                    Engine.Display.Add(_shipsRemainingLander);

                    Engine.Display.DrawText(new PointF(201, 6), "x" + _shipsRemaining, Engine.DefaultFont, Color.Black);
                    Engine.Display.DrawText(new PointF(200, 5), "x" + _shipsRemaining, Engine.DefaultFont, Color.White);

                    if (_lander != null)
                    {
                        // The bar measures upward speed: -Velocity.Y times 2, clamped to 0..100. A
                        // velocity of -20 fills 40; any downward velocity fills 0.
                        int fuelleft = -(int)(_lander.Velocity.Y * 2.0f);
                        fuelleft = Math.Max(0, fuelleft);
                        fuelleft = Math.Min(100, fuelleft);
                        Engine.Display.FillRectangle(new Rectangle(2, 20, 100, 4), Color.White, Color.Black, 1, Origin.TopLeft);
                        // Green shows for values under 16, meaning upward speed below 8; higher
                        // values turn red.
                        if (fuelleft < 16)
                            Engine.Display.FillRectangle(new Rectangle(2, 20, fuelleft, 4), Color.Green, Color.Black, 1, Origin.TopLeft);
                        else
                            Engine.Display.FillRectangle(new Rectangle(2, 20, fuelleft, 4), Color.Red, Color.Black, 1, Origin.TopLeft);
                    }

                    //Draw the Score
                    Engine.Display.DrawText(new PointF(3, 3), string.Format("Score {0}", _score), Engine.DefaultFont, Color.Black);
                    Engine.Display.DrawText(new PointF(2, 2), string.Format("Score {0}", _score), Engine.DefaultFont, Color.White);
                    break;
                case GameStates.StartUp:
                    Engine.Display.Add(_splashScreen);

                    Engine.Display.DrawText(new PointF(61, 301), "Touch To Begin", Engine.DefaultFont, Color.Black);
                    Engine.Display.DrawText(new PointF(60, 300), "Touch To Begin", Engine.DefaultFont, Color.White);

                    break;
                case GameStates.GameOver:
                    Engine.Display.Add(_splashScreen);
                    Engine.Display.DrawText(new PointF(81, 11), "Game Over", Engine.DefaultFont, Color.Black);
                    Engine.Display.DrawText(new PointF(80, 10), "Game Over", Engine.DefaultFont, Color.White);
                    Engine.Display.DrawText(new PointF(81, 251), string.Format("Score {0}", _score), Engine.DefaultFont, Color.Black);
                    Engine.Display.DrawText(new PointF(80, 250), string.Format("Score {0}", _score), Engine.DefaultFont, Color.White);
                    Engine.Display.DrawText(new PointF(21, 301), "Touch the screen to Play Again", Engine.DefaultFont, Color.Black);
                    Engine.Display.DrawText(new PointF(20, 300), "Touch the screen to Play Again", Engine.DefaultFont, Color.White);
                    // Pausing on every GameOver frame keeps physics frozen until a touch in Update
                    // resumes it.
                    Engine.Pause();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Exiting is never blocked.
        /// </summary>
        public bool CanExit()
        {
            return true;
        }


        public IGameEngine Engine { get; set; }

        #endregion
        #region States
        /// <summary>
        /// Only StartUp, Playing and GameOver are set or handled by Update and Draw.
        /// </summary>
        public enum GameStates
        {
            StartUp,
            Playing,
            Crashed,
            ShowingExplosion,
            GameOver
        }
        #endregion
    }
}
