/*
 * Shows a direction image while its arrow key is held, plays a blip and vibrates on each new arrow
 * press, exits on the left soft key, shows a message while the right soft key is held, and prints
 * the accelerometer gravity vector. The constructor configures the engine, and LoadContent creates
 * the images and sound that Update and Draw then use. Update sets visibility and text each frame
 * and finally snapshots the key state, so the next frame's press checks compare against it.
 */
using MelvoTra.Games;

namespace InputController
{
    public class Game : IGame
    {
        /// <summary>
        /// The Layer for the Up image
        /// </summary>
        private MelvoTra.Games.Drawables.ISpriteImage _up;
        private MelvoTra.Games.Drawables.ISpriteImage _down;
        private MelvoTra.Games.Drawables.ISpriteImage _left;
        private MelvoTra.Games.Drawables.ISpriteImage _right;
        private MelvoTra.Games.Audio.IGameAudio _blip;

        private string _rightMessage = string.Empty;
        
        public Game(IGameEngine engine)
		{
			Engine = engine;

            Engine.Display.BackgroundColor = Color.Green;
            Engine.ContentManager.ContentLocation = "Content";
            Engine.EnableDiagnostics = true;
            Engine.DiagnosticsFontColor = Color.Red;
			Engine.InputManager.UseAccelerometerAsThumbPad = true;
		}
        public void Initialize()
        {
        }

        public void BeginRun()
        {
        }
        public void CreateMenus()
        {
        }

        public void LoadContent()
        {
            // The four images form a cross around (120,150): up and down sit 50 above and below
            // it, left and right 50 to either side. Each starts hidden until Update finds its key
            // down.
            _up = Engine.ContentManager.LoadImage("Up");
            _up.Position = new PointF(120, 100);
            _up.ColorKey = Color.White;
            _up.IsVisible = false;
            _down = Engine.ContentManager.LoadImage("Down");
            _down.Position = new PointF(120, 200);
            _down.ColorKey = Color.White;
            _down.IsVisible = false;
            _right = Engine.ContentManager.LoadImage("Right");
            _right.Position = new PointF(170, 150);
            _right.ColorKey = Color.White;
            _right.IsVisible = false;
            _left = Engine.ContentManager.LoadImage("Left");
            _left.Position = new PointF(70, 150);
            _left.ColorKey = Color.White;
            _left.IsVisible = false;

            _blip = Engine.ContentManager.LoadAudio("Blip");
        
            Engine.InputManager.LeftSoftButton = "Exit";
            Engine.InputManager.RightSoftButton = "Right";
            Engine.InputManager.MenuBarBackgroundColor = Color.Black;
            Engine.InputManager.SoftMenuFontColor = Color.White;

        }

        /// <summary>
        /// Key state from the end of the previous Update, used by WasPressed to tell a new press
        /// from a held key.
        /// </summary>
        private MelvoTra.Games.Inputs.IInputManager _lastInput;
        /// <summary>
        /// Left unchanged on devices without an accelerometer, so Draw keeps showing the last
        /// stored value.
        /// </summary>
        private Vector3 _lastGVector;
        public void Update(GameTime gameTime)
        {
            if (Engine.InputManager.SupportAccelerometer)
                _lastGVector = Engine.InputManager.GVector;

            // Each of these four checks fires once per press, not every frame the key is held,
            // because the snapshot in _lastInput is compared with the current state.
            if (Engine.InputManager.WasPressed(_lastInput, Keys.Left))
            {
                _blip.Play();
                Engine.Vibrate(5);
            }

            if (Engine.InputManager.WasPressed(_lastInput, Keys.Right))
            {
                _blip.Play();
                Engine.Vibrate(5);
            }

            if (Engine.InputManager.WasPressed(_lastInput, Keys.Up))
            {
                _blip.Play();
                Engine.Vibrate(5);
            }

            if (Engine.InputManager.WasPressed(_lastInput, Keys.Down))
            {
                _blip.Play();
                Engine.Vibrate(5);
            }

            // Visibility follows the key every frame, so an image hides again as soon as its key
            // is released.
            _up.IsVisible = Engine.InputManager.IsKeyDown(Keys.Up);
            _down.IsVisible = Engine.InputManager.IsKeyDown(Keys.Down);
            _left.IsVisible = Engine.InputManager.IsKeyDown(Keys.Left);
            _right.IsVisible = Engine.InputManager.IsKeyDown(Keys.Right);

            if (Engine.InputManager.IsKeyDown(Keys.SoftLeft))
                Engine.Exit();

            if (Engine.InputManager.IsKeyDown(Keys.SoftRight))
                _rightMessage = "Right is Down";
            else
                _rightMessage = string.Empty;
           
            // Taken last, after all press checks, so this frame's checks still see the previous
            // frame's state.
            _lastInput = Engine.InputManager.GetKeysState();
        }

        public void Draw(GameTime gameTime)
        {
            // All four images are added each frame; only those made visible in Update appear.
            Engine.Display.Add(_up);
            Engine.Display.Add(_left);
            Engine.Display.Add(_right);
            Engine.Display.Add(_down);
            Engine.Display.DrawText(new PointF(20, 220), _rightMessage, Engine.DefaultFont, Color.Black);
            // Each component is rounded to three decimals, so a value of 0.98765 prints as
            // "Z=0.988 (gravity)".
            Engine.Display.DrawText(new PointF(20, 240), string.Format("X={0:0.000}\r\nY={1:0.000}\r\nZ={2:0.000} (gravity)", _lastGVector.X, _lastGVector.Y, _lastGVector.Z), Engine.DefaultFont, Color.Black);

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
        #region Fields (1) 

        private IGameEngine _engine;
        #endregion Fields 

    }
}
