/*
 * Turns keyboard, left-mouse and touch events from a Canvas into polled game input: a set of held
 * keys, a per-frame list of touch points, and a mouse-up flag. Event handlers write this state and
 * the game reads it through IsKeyDown, IsPressed and WasScreenTouched. Edge-triggered checks
 * compare the live object with an earlier snapshot from GetKeysState, which copies the held keys,
 * mouse flag and click point under the same lock the writers use. Update must run once per frame
 * to empty TouchPoints, and Draw paints two soft-button labels whose bottom-strip hit areas map
 * mouse presses onto soft-button keys.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using MelvoTra.Games.Inputs;
using TouchPoint=MelvoTra.Games.Inputs.TouchPoint;
 namespace MelvoTra.Games.StandardInput
{
	public class InputManager : IInputManager
	{
		/// <summary>
		/// Held keys, each with its KeyPressInfo; a key appears at most once because KeyDown checks
		/// before adding.
		/// </summary>
		private Dictionary<Keys, MelvoTra.Games.Inputs.KeyPressInfo> _keysDown = new Dictionary<Keys, MelvoTra.Games.Inputs.KeyPressInfo>();
		/// <summary>
		/// Created signaled so the first WaitOne passes; every WaitOne is paired with a Set, so it
		/// acts as a mutex around _keysDown.
		/// </summary>
		private AutoResetEvent _keyAccess = null;
		/// <summary>
		/// Hit area for the left soft button in scaled canvas pixels; set once in the public
		/// constructor.
		/// </summary>
		private Rectangle _leftSoftbuttonRectangle;
		private Rectangle _rightSoftbuttonRectangle;
		private System.Windows.Controls.Canvas _hostControl;
		/// <summary>
		/// Last mouse position, or Location.Empty after button release; WasScreenTouched(rect)
		/// tests it.
		/// </summary>
		private Location _clickPoint;
		

		public InputManager(System.Windows.Controls.Canvas control, IDisplay displayManager)
		{
			_hostControl = control;
			// Key events are translated to the game's Keys before entering the shared key set.
			_hostControl.KeyDown += new System.Windows.Input.KeyEventHandler((sender,e)=>KeyDown(Helpers.GetMelvoTraKey(e.Key)));
			_hostControl.KeyUp += new System.Windows.Input.KeyEventHandler((sender, e) => KeyUp(Helpers.GetMelvoTraKey(e.Key)));

			_hostControl.MouseLeftButtonDown += _hostControl_MouseLeftButtonDown;
			_hostControl.MouseLeftButtonUp += _hostControl_MouseLeftButtonUp;
			_hostControl.MouseMove += _hostControl_MouseMove;

			// For touch support.
			System.Windows.Input.Touch.FrameReported += Touch_FrameReported;

			// Must exist before any key event reaches KeyDown or KeyUp, which wait on it.
			_keyAccess = new AutoResetEvent(true);

			this.DisplayManager = displayManager;
			MenuBarBackgroundColor = Color.Transparent;
			SoftMenuFontColor = Color.Black;
			IsMouseUp = true;
			// Bottom strip of the target size, scaled to canvas pixels: with a 240x320 target and
			// scale 2,2 the rectangle is at y=(320-24)*2=592, 240 wide and 48 high.
			_leftSoftbuttonRectangle = new Rectangle(0, (int)((displayManager.TargetSize.Height - 24) * displayManager.ScaleFactor.Y), (int)((displayManager.TargetSize.Width / 2) * displayManager.ScaleFactor.X), (int)(24 * displayManager.ScaleFactor.Y));
			// Right half starts where the left one ends, with the same top and size, so the two
			// split the strip.
			_rightSoftbuttonRectangle = new Rectangle( _leftSoftbuttonRectangle.Width, _leftSoftbuttonRectangle.Top , _leftSoftbuttonRectangle.Width, _leftSoftbuttonRectangle.Height);
            TouchPoints = new List<MelvoTra.Games.Inputs.TouchPoint>();
		}

		void Touch_FrameReported(object sender, System.Windows.Input.TouchFrameEventArgs e)
		{
		    // A null reference element gives positions relative to the application root, not the
		    // canvas.
		    foreach (var touchPoint in e.GetTouchPoints(null))
		    {
		        switch (touchPoint.Action)
		        {
		            case System.Windows.Input.TouchAction.Down:
		                // Every touch action adds a new entry rather than updating one, so a
		                // device can appear several times before Update clears the list.
		                TouchPoints.Add(new MelvoTra.Games.Inputs.TouchPoint(touchPoint.TouchDevice.Id,
		                                                         (float) touchPoint.Position.X,
		                                                         (float) touchPoint.Position.Y, 0,
		                                                         TouchPoint.TouchLocationState.Pressed));
		                break;
		            case System.Windows.Input.TouchAction.Move:
		                TouchPoints.Add(new MelvoTra.Games.Inputs.TouchPoint(touchPoint.TouchDevice.Id, (float) touchPoint.Position.X,
		                                     (float) touchPoint.Position.Y, 0, TouchPoint.TouchLocationState.Moved));
		                break;
		            case System.Windows.Input.TouchAction.Up:
		                TouchPoints.Add(new MelvoTra.Games.Inputs.TouchPoint(touchPoint.TouchDevice.Id, (float) touchPoint.Position.X,
		                                     (float) touchPoint.Position.Y, 0, TouchPoint.TouchLocationState.Released));
		                break;
		        }
		    }
		}

		/// <summary>
		/// Mouse input is recorded as touch id 1 in TouchPoints, which Update clears each frame.
		/// </summary>
		void _hostControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
		    var point = e.GetPosition(_hostControl);
			// Also set while the button is up, so _clickPoint tracks the pointer.
			_clickPoint = new Location(point.X, point.Y);
            TouchPoints.Add(new MelvoTra.Games.Inputs.TouchPoint(1, (float)point.X, (float)point.Y, 1, TouchPoint.TouchLocationState.Moved));
		}

		void _hostControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
            System.Diagnostics.Debug.WriteLine("UP");
			var point = e.GetPosition(_hostControl);
			_clickPoint = Location.Empty;
			// Releasing the mouse releases a soft button only if a press inside its rectangle
			// added it.
			if (_keysDown.ContainsKey(Keys.LeftSoftButton)) KeyUp(Keys.LeftSoftButton);
			if (_keysDown.ContainsKey(Keys.RightSoftButton)) KeyUp(Keys.RightSoftButton);
            var tp = new MelvoTra.Games.Inputs.TouchPoint(1, (float)point.X, (float)point.Y, 1, TouchPoint.TouchLocationState.Released);
            TouchPoints.Add(tp);
		    IsMouseUp = true;
            System.Diagnostics.Debug.WriteLine("Mouse Up-> " + tp);
		}

		void _hostControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var point = e.GetPosition(_hostControl);
			_clickPoint = new Location(point.X, point.Y);
			// A soft button with an empty or null label ignores presses in its area.
			if (_leftSoftbuttonRectangle.Contains(_clickPoint) && !string.IsNullOrEmpty(LeftSoftButton))
				KeyDown(Keys.LeftSoftButton);
			if (_rightSoftbuttonRectangle.Contains(_clickPoint) && !string.IsNullOrEmpty(RightSoftButton))
				KeyDown(Keys.RightSoftButton);
            IsMouseUp = false;
			var tp = new MelvoTra.Games.Inputs.TouchPoint(1, (float)point.X, (float)point.Y, 1, TouchPoint.TouchLocationState.Pressed);
            TouchPoints.Add(tp);
            System.Diagnostics.Debug.WriteLine("Mouse Down-> " + tp );
		}

		/// <summary>
		/// Used only by Clone: no event handlers, no display, no soft-button rectangles.
		/// </summary>
		private InputManager()
		{
			_keyAccess = new AutoResetEvent(true);
            TouchPoints = new List<MelvoTra.Games.Inputs.TouchPoint>();
		}

		#region Key Handlers
		internal void KeyUp(Keys key)
		{
			// Enter and soft buttons stay in _keysDown for 200 ms after release, so a frame polled
			// after a very short click still sees them held.
			if (key == Keys.Enter || key == Keys.LeftSoftButton || key == Keys.RightSoftButton)
			{
				// The delayed removal runs on a new thread, so the lock is still needed even
				// though events arrive on the UI thread.
				new Thread(new ThreadStart(
					() =>
				{
					Thread.Sleep(200);
					_keyAccess.WaitOne();
					System.Diagnostics.Debug.WriteLine("UP -> " + key);
					_keysDown.Remove(key);
					_keyAccess.Set();
				})).Start();
			}
			else
			{
				_keyAccess.WaitOne();
				System.Diagnostics.Debug.WriteLine("UP -> " + key);
				_keysDown.Remove(key);
				_keyAccess.Set();
			}

		}

		internal void KeyDown(Keys key)
		{
			_keyAccess.WaitOne();
			// Repeated KeyDown events from auto-repeat keep the first KeyPressInfo and its start
			// time.
			if (!_keysDown.ContainsKey(key))
			{
				System.Diagnostics.Debug.WriteLine("DOWN -> " + key);
				_keysDown.Add(key, new MelvoTra.Games.Inputs.KeyPressInfo(key));
			}
			_keyAccess.Set();
		}
		#endregion
		#region IInputManager Members

		public ICharacterBuffer CharacterBuffer
		{
			get;
			private set;
		}

		public IDisplay DisplayManager
		{
			get;
			set;
		}

		public Vector3 GVector
		{
			get;
			private set;
		}

		public List<MelvoTra.Games.Inputs.TouchPoint> TouchPoints
		{
			get;
			private set;
		}

		public bool UseAccelerometerAsThumbPad
		{
			get;
			set;
		}

		public Vector2 AccelerometerDPadThreshold
		{
			get;
			set;
		}

		public string LeftSoftButton
		{
			get;
			set;
		}

		public string RightSoftButton
		{
			get;
			set;
		}

		public Color SoftMenuFontColor
		{
			get;
			set;
		}

		public Color MenuBarBackgroundColor
		{
			get;
			set;
		}

		public ISpriteFont SoftMenuFont
		{
			get;
			set;
		}

		public bool WasPressed(IInputManager lastState, Keys key)
		{
			// Needs a snapshot taken earlier: true only when the key is held now but was not held
			// then.
			return IsKeyDown(key) && lastState.IsKeyUp(key);
		}

		public bool IsPressed(IInputManager inputManager, Keys key, int debounceMs)
		{
			MelvoTra.Games.Inputs.KeyPressInfo result;
			// Reads under _keyAccess, like the writers.
			_keyAccess.WaitOne();
			bool found = _keysDown.TryGetValue(key, out result);
			_keyAccess.Set();
			if (found)
			{
				// Debounce runs after the lock is released, on the stored KeyPressInfo.
				return result.Debounce(debounceMs);
			}
			return false;
		}
		public bool IsKeyDown(Keys key)
		{
			_keyAccess.WaitOne();
			bool down = _keysDown.ContainsKey(key);
			_keyAccess.Set();
			return down;
		}

		public bool IsKeyUp(Keys key)
		{
			return !IsKeyDown(key);
		}

        public bool IsMouseUp { get; private set; }
		public bool WasScreenTouched(IInputManager inputManager)
		{
			if (inputManager == null) return false;
			// Like WasPressed for the mouse: the button is down now but was up in the earlier
			// state.
			return !IsMouseUp && inputManager.IsMouseUp;
		}

		/// <summary>
		/// True when a press inside rect began since the given earlier state.
		/// </summary>
		public bool WasScreenTouched(IInputManager inputManager, Rectangle rect)
		{
			if (inputManager == null) return false;
			// Checks the current click point, which holds the press position while the button is
			// down.
			return WasScreenTouched(inputManager) && rect.Contains(_clickPoint);
		}

		private IInputManager Clone()
		{
			InputManager copy = new InputManager();
			_keyAccess.WaitOne();
			// New KeyPressInfo objects keep the original Start, so debounce timing in the copy
			// matches the live state.
			foreach (var keyDown in _keysDown) copy._keysDown.Add(keyDown.Key, new MelvoTra.Games.Inputs.KeyPressInfo(keyDown.Value.Key, keyDown.Value.Start));
			copy.IsMouseUp = IsMouseUp;
			copy._clickPoint = _clickPoint; 
			_keyAccess.Set();
			return copy;
		}

		public IInputManager GetKeysState()
		{
			return this.Clone();
		}

		public GamePadState GetState()
		{
			return new GamePadState(GetKeysState());
		}

		public GamePadState GetState(PlayerIndex playerIndex)
		{
			return GetState();
		}

		public bool SupportAccelerometer
		{
			get { return false; }
		}

		public bool SupportMultiTouch
		{
			get { return true; }
		}

		public void Update()
		{
            // Touch events add to the list until this call, so everything between two Update calls
            // is kept.
            TouchPoints.Clear();
		}

		public void Draw(GameTime gameTime)
		{
			// The background bar is 20 target pixels tall at the bottom and is skipped when
			// transparent.
			if (MenuBarBackgroundColor != Color.Transparent) DisplayManager.FillRectangle(new Rectangle(0, DisplayManager.TargetSize.Height - 20, DisplayManager.TargetSize.Width, 20), MenuBarBackgroundColor, MenuBarBackgroundColor, 1, MelvoTra.Games.Drawables.Origin.TopLeft);
			// The label is centered a quarter of the way across and 10 pixels above the bottom
			// edge, over the left hit area.
			if (!string.IsNullOrEmpty(LeftSoftButton)) DisplayManager.DrawText(new PointF(DisplayManager.TargetSize.Width / 4, DisplayManager.TargetSize.Height - 10), LeftSoftButton, SoftMenuFont, SoftMenuFontColor, MelvoTra.Games.Drawables.Origin.Center);
			if (!string.IsNullOrEmpty(RightSoftButton)) DisplayManager.DrawText(new PointF(3 * DisplayManager.TargetSize.Width / 4, DisplayManager.TargetSize.Height - 10), RightSoftButton, SoftMenuFont, SoftMenuFontColor, MelvoTra.Games.Drawables.Origin.Center);
		}
		#endregion
	}
}
