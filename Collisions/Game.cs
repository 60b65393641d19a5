/*
 * Drops a row of ball sprites under gravity, lets them bounce off each other, and puts them back
 * in a row on a key press. The engine calls Initialize to set gravity and LoadContent to build
 * each ball and register it with the physics and collision managers. It then calls Update and Draw
 * each frame, with Update keeping the previous key state so a reset happens once per press.
 */
using System;
using MelvoTra.Games;
using MelvoTra.Games.Inputs;
using MelvoTra.Games.Drawables;

namespace Collisions
{
    class Game : IGame
    {
        private IGameEngine _engine;
        private ISpriteImage[] _balls;
        /// <summary>
        /// Sizes the _balls array in LoadContent; changing it later does not resize the array.
        /// </summary>
        private int _ballCount = 4;
        /// <summary>
        /// Key state from the previous Update, used as the baseline for WasPressed; it is null
        /// until the first Update ends.
        /// </summary>
        private IInputManager _lastState;

        #region Constructor
        public Game(IGameEngine engine)
        {
            Engine = engine;
            Engine.ContentManager.ContentLocation = "Content";
            Engine.Display.BackgroundColor = Color.CornFlowerBlue;
            
            Engine.EnableDiagnostics = true;
            Engine.DiagnosticsFontColor = Color.Black;
        }
        #endregion Constructor

        #region IGame implement
        public void Initialize()
        {
            Engine.PhysicsManager.Gravity = new Vector2(0, 10);            
        }

        public void BeginRun()
        {}

        public void CreateMenus()
        {
            Engine.InputManager.SoftMenuFontColor = Color.White;
            Engine.InputManager.RightSoftButton = "Exit";
            Engine.InputManager.LeftSoftButton = "Restart";
        }

        public void LoadContent()
        {
            _balls = new ISpriteImage[_ballCount];
            for (int i = 0; i < _ballCount; i++)
            {
                ISpriteImage ball = Engine.ContentManager.LoadImage("Ball");
                // Each ball sits its width plus 35 to the right of the previous one, starting at
                // x=10; with a width of 20 that gives x = 10, 65, 120, 175.
                ball.Position = new PointF(10 + i * (ball.UnscaledSize.Width + 35), 30);
                ball.Force = new Vector2(16 - Engine.Randomizer.Next(32), 0);
                ball.AffectedByGravity = true;
                ball.CollisionShape = CollisionShapes.Circle;
                ball.ColorKey = Color.White;
                ball.IsStatic = false;
                ball.CoefRestitution = 0.9f;
                ball.CollisionCategory = CollisionCategory.Cat2;
                // Balls are in Cat2 and accept Cat2, so they collide with each other.
                ball.CanCollidesWithList.Add(CollisionCategory.Cat2);
                ball.Collision += new EventHandler<CollisionEventArgs>(ball_Collision);
                ball.CollisionManagement = CollisionManagement.AmbigousObject;

                Engine.PhysicsManager.Add(ball);
                Engine.CollisionManager.Add(ball);

                _balls[i] = ball;
            }
        }

        private void ball_Collision(object sender, CollisionEventArgs e)
        {
            // Only ball-to-ball hits vibrate; other collision types do nothing here.
            if (e.CollisionType == CollisionEventArgs.CollisionTypes.DynamicToDynamic)
                Engine.Vibrate(20);
        }

        public void Update(GameTime gameTime)
        {
            if (Engine.InputManager.IsKeyDown(Keys.Enter))
                Engine.Exit();

            if (Engine.InputManager.IsKeyDown(Keys.F2))
                Engine.Exit();

            // Resets with the same layout as LoadContent and a new random push.
            if (Engine.InputManager.WasPressed(_lastState, Keys.Right) ||
                Engine.InputManager.WasPressed(_lastState, Keys.F1))
            {
                int count = 0;
                foreach (ISpriteImage ball in _balls)
                {
                    ball.Position = new PointF(10 + count++ * (ball.UnscaledSize.Width + 35), 30);
                    ball.Force = new Vector2(16 - Engine.Randomizer.Next(32), 0);
                }

            }
            // Saved after the checks so the next frame compares against this one.
            _lastState = Engine.InputManager.GetKeysState();
        }

        public void Draw(GameTime gameTime)
        {
            foreach (ISpriteImage ball in _balls)
                Engine.Display.Add(ball);
        }

        public bool CanExit()
        {
            return true;
        }
        
        public IGameEngine Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }
        #endregion IGame implement
    }
}
