/*
 * Touch demo in which each new touch point claims one of four hidden sprites, which then follows
 * that touch and is hidden again on release. A dictionary keyed by touch id links each active
 * touch to its sprite, so at most four touches show sprites at once. Update handles claiming,
 * moving and releasing, and Draw adds all four sprites to the display on each call. LoadContent
 * must run before Update or Draw, since the sprite fields start out null.
 */
using System.Collections.Generic;
using MelvoTra.Games;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Inputs;

namespace Touch {
	public class Game : IGame {
        private IInputManager _lastState;

        private ISpriteImage _moveableImage1;
        private ISpriteImage _moveableImage2;
        private ISpriteImage _moveableImage3;
        private ISpriteImage _moveableImage4;
        private IGameEngine _engine = null;
        /// <summary>
        /// Maps a touch id to the sprite it holds. An entry exists only from that touch's Pressed
        /// state to its Released state, and a sprite is visible exactly while it has an entry.
        /// </summary>
        private Dictionary<int, ISpriteImage> _imagesByTouchId = new Dictionary<int, ISpriteImage>();

        public Game(IGameEngine engine) {
            Engine = engine;
            Engine.ContentManager.ContentLocation = "Content";

            Engine.Display.BackgroundColor = Color.Yellow;
            Engine.EnableDiagnostics = true;
            Engine.DiagnosticsFontColor = Color.Black;

        }
        public void Initialize() {
            Engine.PhysicsManager.Gravity = new Vector2(2, 10);
            Engine.InputManager.RightSoftButton = "Exit";
            Engine.InputManager.MenuBarBackgroundColor = Color.Black;
            Engine.InputManager.SoftMenuFontColor = Color.White;
        }
        public void BeginRun() {
        }
        public void CreateMenus() {
        }
        public void LoadContent() {
            _moveableImage1 = Engine.ContentManager.LoadImage("TouchMe1");
            _moveableImage1.Origin = Origin.Center;
            _moveableImage2 = Engine.ContentManager.LoadImage("TouchMe2");
            _moveableImage2.Origin = Origin.Center;
            _moveableImage3 = Engine.ContentManager.LoadImage("TouchMe3");
            _moveableImage3.Origin = Origin.Center;
            _moveableImage4 = Engine.ContentManager.LoadImage("TouchMe4");
            _moveableImage4.Origin = Origin.Center;


            // Hidden sprites form the free pool that GetNextImage takes from, so all four start
            // hidden.
            _moveableImage1.IsVisible = false;
            _moveableImage2.IsVisible = false;
            _moveableImage3.IsVisible = false;
            _moveableImage4.IsVisible = false;
        }

        /// <summary>
        /// Returns the first hidden sprite, checked in the fixed order 1 to 4, or null when all
        /// four are in use. For example, with sprites 1 and 2 held, the next press gets sprite 3.
        /// </summary>
        private ISpriteImage GetNextImage() {
            if (!_moveableImage1.IsVisible) return _moveableImage1;
            if (!_moveableImage2.IsVisible) return _moveableImage2;
            if (!_moveableImage3.IsVisible) return _moveableImage3;
            if (!_moveableImage4.IsVisible) return _moveableImage4;
            return null;
        }

        public void Update(GameTime gameTime) {

			//quit
			if(Engine.InputManager.IsKeyDown(Keys.Q))
				Engine.Exit();

            foreach(TouchPoint point in Engine.InputManager.TouchPoints) {
                if (point.State == TouchPoint.TouchLocationState.Pressed) {
                    ISpriteImage image = GetNextImage();
                    // The ContainsKey check stops a repeated Pressed for an id that is already
                    // tracked from claiming a second sprite. A press that finds no free sprite is
                    // ignored, and its later Moved and Released states are skipped because the id
                    // has no entry.
                    if (image != null && !_imagesByTouchId.ContainsKey(point.Id)) {
                        _imagesByTouchId.Add(point.Id, image);
                        image.UnscaledPosition = new PointF(point.Position.X, point.Position.Y);
                        image.IsVisible = true;
                    }
                } else if (point.State == TouchPoint.TouchLocationState.Moved) {
                    //find it
                    if (_imagesByTouchId.ContainsKey(point.Id))
                        _imagesByTouchId[point.Id].UnscaledPosition = new PointF(point.Position.X, point.Position.Y);
                } else if (point.State == TouchPoint.TouchLocationState.Released) {
                    // Hiding the sprite before removing its entry returns it to the free pool for
                    // the next press.
                    if (_imagesByTouchId.ContainsKey(point.Id)) {
                        _imagesByTouchId[point.Id].IsVisible = false;
                        _imagesByTouchId.Remove(point.Id);
                    }
                }
            }

            _lastState = Engine.InputManager.GetKeysState();
            Engine.PhysicsManager.Update(gameTime);
        }

		public void Draw(GameTime gameTime) {
            // Draw reads _engine directly, the same field that the Engine property sets.
            _engine.Display.Add(_moveableImage1);
            _engine.Display.Add(_moveableImage2);
            _engine.Display.Add(_moveableImage3);
            _engine.Display.Add(_moveableImage4);
        }

        public bool CanExit() {
			return true;
		}
        public IGameEngine Engine {
            get {
                return _engine;
            }
            set {
                _engine = value;
            }
        }
    }
}
