/*
 * Runs a brick-breaking game on top of an engine host: the constructor configures the engine,
 * CreateMenus builds a pause menu, and LoadContent creates a paddle, a ball, 27 bricks and an
 * undrawn bottom strip, registering the moving parts with the physics and collision managers.
 * Update drives a state machine (StartUp, Active, BetweenRounds, GameOver) from input compared
 * against the key state saved at the end of the previous Update. The ball's Collision event scores
 * bricks, bounces the ball and counts lost balls, and its helpers change _gameState and pause the
 * engine. Draw reads the same _gameState to pick which screen to render.
 */
namespace YABOG
{
    using System;
    using MelvoTra.Games;
    using MelvoTra.Games.Audio;
    using MelvoTra.Games.Drawables;
    using MelvoTra.Games.Inputs;
    using MelvoTra.Games.Menus;
    
    internal class Game : IGame
    {

        #region Enumerations ==============================
        /// <summary>
        /// Both Update and Draw switch on this value; StartUp holds until the first game begins,
        /// and GameOver and BetweenRounds are entered with the engine paused.
        /// </summary>
        private enum GameStates
        {
            StartUp = 0,
            Active,
            BetweenRounds,
            GameOver
        } // GameStates

        #endregion
        
        #region Constants ==============================    

        /// <summary>
        /// The paddle's top edge; ResetBall places the ball 20 above it, at y 220.
        /// </summary>
        private const int INT_PADDLE_TOP = 240;

        /// <summary>
        /// Y of the bottom strip, 60 below the paddle top; a ball touching that strip counts as a
        /// dropped ball.
        /// </summary>
        private const int INT_OUT_OF_BOUNDS_TOP = 300;

        /// <summary>
        /// A full round of 27 bricks is worth 27 × 20 = 540 points.
        /// </summary>
        private const int INT_POINTS_PER_BRICK = 20;

        /// <summary>
        /// Menu ids are matched by value in _mainMenu_MenuSelected.
        /// </summary>
        private const int MNU_CONTINUE = 100;

        private const int MNU_DIAGNOSTICS = 101;

        private const int MNU_EXIT = 999;

        /// <summary>
        /// With 9 bricks per row this gives 27 bricks, stored row by row so that index = row * 9 +
        /// column.
        /// </summary>
        private const int INT_ROWS_OF_BRICKS = 3;

        private const int INT_BRICKS_IN_ROWS = 9;

        /// <summary>
        /// Used negated as the ball's Y force, both at load and on every ResetBall.
        /// </summary>
        private const int INT_INITIAL_BALL_SPEED = 120;

        /// <summary>
        /// Horizontal force applied to the paddle while Left or Right is held.
        /// </summary>
        private const int INT_PADDLE_MOVEMENT = 120;

        private const int INT_BRICK_LEFT_OFFSET = 10;

        private const int INT_BRICK_TOP_OFFSET = 100;

        #endregion 
        
        #region Member Variables ==============================
        private IMenuComponent _mainMenu;

        /// <summary>
        /// Set once a brick has scored and cleared at the start of every Update, so at most one
        /// brick scores between two Update calls.
        /// </summary>
        private bool _brickHit = false;

        /// <summary>
        /// Reset to 1 by StartGame and increased by EndRound; both end screens display it.
        /// </summary>
        private int _round;

        private int _score;

        /// <summary>
        /// Balls left in the current game; BallDropped ends the game when it reaches zero.
        /// </summary>
        private int _balls;

        /// <summary>
        /// Key state captured at the end of each Update; WasPressed and WasScreenTouched compare
        /// against it to detect new presses. It has no value until the first Update finishes.
        /// </summary>
        private IInputManager _lastState;

        private GameStates _gameState;

        private ISpriteImage _splashScreen;

        private ISpriteImage _paddle;

        private ISpriteImage _ball;

        private ISpriteImage _screenBackground;

        private ISpriteShape _bottom;

        private ISpriteFont _titleFont;

        private IGameAudio _blip;

        /// <summary>
        /// Every slot is filled by LoadContent, and StartRound, the collision handler and Draw
        /// iterate all slots, so LoadContent must run before any of them.
        /// </summary>
        private ISpriteImage[] _bricks;

        #endregion Member Variables

        #region Constructor(s) ==============================
        public Game(IGameEngine engine)
        {
            this.Engine = engine;
            this.Engine.ContentManager.ContentLocation = "Content";
            this.Engine.DiagnosticsFontColor = Color.Yellow;
            this.Engine.Display.BackgroundColor = Color.Black;
            this.Engine.InputManager.SoftMenuFontColor = Color.White;
            this.Engine.EnableDiagnostics = false;
            this.Engine.InputManager.UseAccelerometerAsThumbPad = true;
            this.Engine.DiagnosticsLocation = new PointF(10, 30);
            // 3 rows × 9 bricks = 27 slots.
            _bricks = new ISpriteImage[INT_ROWS_OF_BRICKS * INT_BRICKS_IN_ROWS];
        }
        #endregion

        #region IGame Members ==============================
        
        /// <summary>
        /// Initiliaze this instance.
        /// </summary>
        public void Initialize()
        {
     
        }

        /// <summary>
        /// Begins the run.
        /// </summary>
        public void BeginRun()
        {
            _gameState = GameStates.StartUp;

            // Pausing here keeps the game stopped on the splash screen; StartRound's Resume is the
            // matching call.
            this.Engine.Pause();
        }

        /// <summary>
        /// Creates the menus.
        /// </summary>
        public void CreateMenus()
        {
            // main menu 
            _mainMenu = this.Engine.MenuManager.Create("Main Menu");
            _mainMenu.MenuSelected += new EventHandler<SelectedMenuEventArgs>(_mainMenu_MenuSelected);
            _mainMenu.AddMenu("Continue", MNU_CONTINUE);
            _mainMenu.AddMenu("Diagnostics", MNU_DIAGNOSTICS);
            _mainMenu.AddMenu("Exit", MNU_EXIT);

            this.Engine.RegisterComponent(_mainMenu);
        }

        /// <summary>
        /// Handles the MenuSelected event of the _mainMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MelvoTra.Games.Menus.SelectedMenuEventArgs"/> instance containing the event data.</param>
        void _mainMenu_MenuSelected(object sender, SelectedMenuEventArgs e)
        {
            // Continue hides the menu and resumes the engine paused by F1 in
            // ProcessUpdate_ActiveState; Diagnostics toggles the overlay and leaves the menu open;
            // other ids are ignored.
            switch (e.SelectedMenu.MenuId)
            {
                case MNU_CONTINUE:
                    _mainMenu.Hide();
                    this.Engine.Resume();
                    break;
                case MNU_DIAGNOSTICS:
                    this.Engine.EnableDiagnostics = !this.Engine.EnableDiagnostics;
                    break;
                case MNU_EXIT:
                    _mainMenu.Hide();
                    this.Engine.Exit();
                    break;
            }
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        public void LoadContent()
        {
            _splashScreen = this.Engine.ContentManager.LoadImage("SplashScreen");
            _splashScreen.Origin = Origin.TopLeft;

            _screenBackground = this.Engine.ContentManager.LoadImage("ScreenBackground");
            _screenBackground.Origin = Origin.TopLeft;

            _paddle = this.Engine.ContentManager.LoadImage("Paddle");
            _paddle.Origin = Origin.TopLeft;
            // With a TopLeft origin, the paddle's left edge starts at the horizontal centre of the
            // display.
            _paddle.Position = new PointF((this.Engine.Display.TargetSize.Width) / 2, INT_PADDLE_TOP);
            _paddle.ColorKey = Color.White;
            // Category One is in the ball's collision list, so a ball touching the paddle reaches
            // the case that reverses its Y force.
            _paddle.CollisionCategory = CollisionCategory.One;

            _paddle.IsStatic = false;
            _paddle.CollisionShape = CollisionShapes.Polygon;
            _paddle.CanCollidesWithList.Add(CollisionCategory.One);

            this.Engine.PhysicsManager.Add(_paddle);
            this.Engine.CollisionManager.Add(_paddle);
  
            _ball = this.Engine.ContentManager.LoadImage("Ball");
            _ball.IsStatic = false;
            _ball.Position = new PointF(60, 140);
            // Starting force (40, -120); ResetBall restores this exact value.
            _ball.Force = new Vector2(40, -INT_INITIAL_BALL_SPEED);
            _ball.ColorKey = Color.White;
            _ball.Collision += new EventHandler<CollisionEventArgs>(_ball_Collision);
            _ball.CollisionShape = CollisionShapes.Circle;
            // One is the paddle, Two the bricks and Three the bottom strip; the handler branches
            // on these categories.
            _ball.CanCollidesWithList.Add(CollisionCategory.One);
            _ball.CanCollidesWithList.Add(CollisionCategory.Two);
            _ball.CanCollidesWithList.Add(CollisionCategory.Three);
            this.Engine.PhysicsManager.Add(_ball);
            this.Engine.CollisionManager.Add(_ball);

            ISpriteImage brickImage; 
            int brickIndex;

            for (int row = 0; row < INT_ROWS_OF_BRICKS; row++)
            {
                for (int column = 0; column < INT_BRICKS_IN_ROWS; column++)
                {
                    // Row-major index; for example row 2, column 4 gives 2 * 9 + 4 = 22.
                    brickIndex = row * INT_BRICKS_IN_ROWS + column;
                    brickImage = this.Engine.ContentManager.LoadImage("Brick");
                    // Bricks are spaced 3 apart horizontally and 5 apart vertically from the
                    // offset (10, 100); for a brick 22 wide, column 8 lands at x = (22 + 3) * 8 +
                    // 10 = 210.
                    brickImage.Position = new PointF((brickImage.UnscaledSize.Width + 3) * column + INT_BRICK_LEFT_OFFSET, (brickImage.UnscaledSize.Height + 5) * row + INT_BRICK_TOP_OFFSET);
                    brickImage.Origin = Origin.TopLeft;
                    brickImage.CollisionCategory = CollisionCategory.Two;
                    brickImage.CollisionShape = CollisionShapes.Polygon;
    
                    this.Engine.PhysicsManager.Add(brickImage);
                    this.Engine.CollisionManager.Add(brickImage);
                    _bricks[brickIndex] = brickImage;
                }
            }

            _titleFont = this.Engine.ContentManager.GetFont("ArialLarge");
            _titleFont.Name = "Arial";
            _titleFont.Size = 24;
            // A 240 × 20 rectangle at y 300, added only to the collision manager and never drawn;
            // it exists so a falling ball raises a category Three collision.
            _bottom = this.Engine.AssetFactory.CreateRectangle();
            _bottom.Origin = Origin.TopLeft;
            _bottom.Position = new PointF(0, INT_OUT_OF_BOUNDS_TOP);
            _bottom.Size = new Size(240, 20);
            _bottom.CollisionCategory = CollisionCategory.Three;

            _blip = this.Engine.ContentManager.LoadAudio("Blip");
            this.Engine.CollisionManager.Add(_bottom);
        }
        /// <summary>
        /// Balls the dropped.
        /// </summary>
        void BallDropped()
        {
            // The ball is reset before the count is checked; starting from 5, the fifth drop
            // brings the count to 0 and ends the game.
            _balls--;
            ResetBall();
            if (_balls != 0) return;
            
            _gameState = GameStates.GameOver;
            this.Engine.Pause();
        }

        /// <summary>
        /// Ends the round.
        /// </summary>
        void EndRound()
        {
            // Pausing stops play; Update in the BetweenRounds state calls StartRound on a touch or
            // F1, and StartRound resumes the engine.
            _gameState = GameStates.BetweenRounds;
            _round++;
            this.Engine.Pause();
        }

        /// <summary>
        /// Handles the Collision event of the _ball control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MelvoTra.Games.Drawables.CollisionEventArgs"/> instance containing the event data.</param>
        void _ball_Collision(object sender, CollisionEventArgs e)
        {
            // Only the start of a contact is handled; the events a contact raises after it, and
            // border events, which carry no sprite, are skipped.
            if (e.CollisionType == CollisionEventArgs.CollisionTypes.Start)
            {
                // The category is that of the other sprite in the contact, not the ball.
                switch (e.Sprite.CollisionCategory)
                {
                    case CollisionCategory.Three:
                        this.BallDropped();
                        break;
                    case CollisionCategory.Two:
                        // don't process more than one per loop
                        if (!_brickHit)
                        {
                            // Bricks are hidden rather than removed; visibility is the only record
                            // of which bricks remain, and Draw and the check below both rely on
                            // it.
                            ISpriteImage brickSprite = e.Sprite as ISpriteImage;
                            brickSprite.IsVisible = false;
                            _score += INT_POINTS_PER_BRICK;
                            // Reversing only the Y component bounces the ball back the way it came
                            // vertically while keeping its sideways drift.
                            _ball.Force = new Vector2(_ball.Force.X, -_ball.Force.Y);
                            _brickHit = true;
                        }   
                        // This scan runs on every brick contact, including ones skipped by
                        // _brickHit, and ends the round as soon as no brick is visible.
                        bool allBricksHit = true;
                        foreach (ISpriteImage brickImg in _bricks)
                        {
                            if (brickImg.IsVisible)
                            {
                                allBricksHit = false;
                                break;
                            }
                        }
                        if (allBricksHit) EndRound();
                        break;
                    case CollisionCategory.One:
                        // Paddle bounces reverse only the vertical force; the X component stays as
                        // it was.
                        _ball.Force = new Vector2(_ball.Force.X, -_ball.Force.Y);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Resets the ball.
        /// </summary>
        void ResetBall()
        {
            // Centres the ball above the paddle, 20 above its top; with the paddle at x 100 and 40
            // wide, the ball goes to (120, 220).
            _ball.Position = new PointF(_paddle.UnscaledPosition.X + _paddle.UnscaledSize.Width / 2, _paddle.UnscaledPosition.Y - 20);
            _ball.Force = new Vector2(40, -INT_INITIAL_BALL_SPEED);
        }

        /// <summary>
        /// Starts the round.
        /// </summary>
        void StartRound()
        {
            foreach (ISpriteImage brickImage in _bricks)
            {
                // Each brick's recorded contacts are cleared before it is shown again for the new
                // round.
                brickImage.CollisionList.Clear();
                brickImage.IsVisible = true;
            }
            
            ResetBall();

            _gameState = GameStates.Active;
            this.Engine.Resume();
        }

        /// <summary>
        /// Starts the game.
        /// </summary>
        void StartGame()
        {
            _score = 0;
            // A new game gets 5 balls, a zero score and round 1, then enters play through
            // StartRound.
            _balls = 5;
            _round = 1;
            StartRound();
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public void Update(GameTime gameTime)
        {
            _brickHit = false; // ignore all collisions except the first one, otherwise a ball can break more than one brick during a collision update
            
            switch (_gameState)
            {
                case GameStates.StartUp:
                    // Enter or a touch on the splash screen starts the first game.
                    if (this.Engine.InputManager.WasPressed(_lastState, Keys.Enter) || this.Engine.InputManager.WasScreenTouched(_lastState))
                        this.StartGame();
                    break;
                case GameStates.BetweenRounds:
                    // Between rounds, a touch or F1 starts the next round and F2 exits; the soft
                    // button labels set below match those keys.
                    if (this.Engine.InputManager.WasScreenTouched(_lastState)) this.StartRound();
                    if (this.Engine.InputManager.WasPressed(_lastState, Keys.F1)) this.StartRound();
                    if (this.Engine.InputManager.WasPressed(_lastState, Keys.F2)) this.Engine.Exit();
                    this.Engine.InputManager.RightSoftButton = "Exit";
                    this.Engine.InputManager.LeftSoftButton = "Continue";
                    this.Engine.InputManager.MenuBarBackgroundColor = Color.Black;
                    break;
                case GameStates.GameOver:
                    // After game over, F2 exits, while a touch or F1 starts a fresh game with
                    // score, balls and round reset.
                    if (this.Engine.InputManager.WasPressed(_lastState, Keys.F2)) this.Engine.Exit();
                    if (this.Engine.InputManager.WasScreenTouched(_lastState)) this.StartGame();
                    if (this.Engine.InputManager.WasPressed(_lastState, Keys.F1)) this.StartGame();
                    this.Engine.InputManager.RightSoftButton = "Exit";
                    this.Engine.InputManager.LeftSoftButton = "Restart";
                    this.Engine.InputManager.MenuBarBackgroundColor = Color.Black;
                    break;
                case GameStates.Active:
                    this.ProcessUpdate_ActiveState();
                    break;
                default:
                    break;
            }

            // Taken after the state handlers so the next Update's WasPressed calls see only
            // presses made since this frame.
            _lastState = this.Engine.InputManager.GetKeysState();
        }

        /// <summary>
        /// Processes the update_ active state.
        /// </summary>
        private void ProcessUpdate_ActiveState()
        {
            // F1 pauses the engine and opens the menu only when the menu is not already shown; the
            // menu's Continue item resumes the engine.
            if (this.Engine.InputManager.WasPressed(_lastState, Keys.F1) && !_mainMenu.IsVisible)
            {
                this.Engine.Pause();
                _mainMenu.Reset();
                _mainMenu.Show();
            }

            if (this.Engine.InputManager.WasPressed(_lastState, Keys.F2)) this.Engine.Exit();
                
            // Keys move the paddle only while not paused; if both arrows are held, Left wins, and
            // with neither held the force is cleared so the paddle stops.
            if (!this.Engine.IsPaused)
            {
                if (this.Engine.InputManager.IsKeyDown(Keys.Left)) _paddle.Force = new Vector2(-INT_PADDLE_MOVEMENT, 0);
                else
                    if (this.Engine.InputManager.IsKeyDown(Keys.Right)) _paddle.Force = new Vector2(INT_PADDLE_MOVEMENT, 0);
                    else _paddle.Force = Vector2.Zero;
            }

            #region Process Touchpoints
            // Touches are handled even while the engine is paused, unlike the arrow keys above.
            foreach (TouchPoint pt in this.Engine.InputManager.TouchPoints)
            {
                if (pt.State == TouchPoint.TouchLocationState.Pressed ||
                    pt.State == TouchPoint.TouchLocationState.Moved)
                {
                    // A touch moves the paddle only when it lies more than 20 below the paddle's
                    // Y; with the paddle at 240, a touch at 261 qualifies (261 - 20 = 241 > 240)
                    // but one at 255 does not. The paddle then jumps to the touch's X and keeps
                    // its Y.
                    float touchTop = pt.Position.Y - 20;
                    float touchBottom = pt.Position.Y + 30;
                    if (touchTop > _paddle.Position.Y && pt.Position.Y < touchBottom)
                        _paddle.UnscaledPosition = new PointF(pt.Position.X, _paddle.Position.Y);
                }
            }

            #endregion 
            // Soft button labels match F1 (menu) and F2 (exit) as handled above.
            this.Engine.InputManager.RightSoftButton = "Exit";
            this.Engine.InputManager.LeftSoftButton = "Main Menu";
        }
   

        /// <summary>
        /// Draws the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public void Draw(GameTime gameTime)
        {
            // Only the Active state draws the ball, paddle and bricks; the other states draw a
            // background with centred text.
            switch (_gameState)
            {
                case GameStates.StartUp:
                    this.Engine.Display.Add(_splashScreen);
                    break;
                case GameStates.GameOver:
                    this.Engine.Display.Add(_screenBackground);
                    // Each line of text is centred on the display's horizontal midpoint using a
                    // TopCenter origin.
                    this.Engine.Display.DrawText(new PointF(this.Engine.Display.TargetSize.Width / 2, 40), "Game Over", _titleFont, Color.Yellow, Origin.TopCenter);
                    this.Engine.Display.DrawText(new PointF(this.Engine.Display.TargetSize.Width / 2, 160), String.Format("Round {0}", _round), _titleFont, Color.Yellow, Origin.TopCenter);
                    this.Engine.Display.DrawText(new PointF(this.Engine.Display.TargetSize.Width / 2, 240), String.Format("Score {0}", _score), _titleFont, Color.Yellow, Origin.TopCenter);
     
                    break;
                case GameStates.BetweenRounds:
                    this.Engine.Display.Add(_screenBackground);
                    this.Engine.Display.DrawText(new PointF(this.Engine.Display.TargetSize.Width / 2, 40), String.Format("Round {0}", _round), _titleFont, Color.Yellow, Origin.TopCenter);
                    this.Engine.Display.DrawText(new PointF(this.Engine.Display.TargetSize.Width / 2, 160), String.Format("Score {0}", _score), _titleFont, Color.Yellow, Origin.TopCenter);
                    break;
     
                case GameStates.Active:
                    this.Engine.Display.Add(_screenBackground);
                    // The heads-up line shows the running score and the balls left.
                    this.Engine.Display.DrawText(new PointF(120, 10), String.Format("Score: {0} Ball: {1}", _score, _balls), this.Engine.DefaultFont, Color.Yellow);
                    this.Engine.Display.Add(_ball);
                    this.Engine.Display.Add(_paddle);

                    foreach (ISpriteImage brickImage in _bricks)
                    {
                        // Hidden bricks are skipped, so destroyed bricks vanish until StartRound
                        // shows them again.
                        if (brickImage.IsVisible) this.Engine.Display.Add(brickImage);
                    }
                    break;
                default:
                    break;
            } // switch
        }

        /// <summary>
        /// Determines whether this instance can exit.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can exit; otherwise, <c>false</c>.
        /// </returns>
        public bool CanExit()
        {
            // The engine is told to exit and true is returned unconditionally.
            this.Engine.Exit();
            return true;
        }

        #endregion  IGame Members

        #region Properties ================================

        /// <summary>
        /// Gets or sets the game engine.
        /// </summary>
        /// <value>The game engine.</value>
        public IGameEngine Engine { get; set; }
  
        #endregion Properties
    }
}
