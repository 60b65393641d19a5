/*
 * Turns touch-panel and accelerometer readings into held keys, touch points and a two-button soft
 * menu along the bottom of the screen. Update runs each frame: it rebuilds the touch list and maps
 * presses inside the left or right half of the menu bar to F1 or F2. When
 * UseAccelerometerAsThumbPad is set, it also maps tilt past a threshold to arrow keys. Callers
 * keep the snapshot from GetKeysState, which Clone builds under the _keyAccess lock, and pass it
 * back to WasPressed or WasScreenTouched to detect changes between frames. Draw adds the bar
 * sprite and the soft button labels to the display.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MelvoTra.Games.Inputs;
using System;
using MelvoTra.Games.Drawables;
using System.Threading;

namespace MelvoTra.Games.StandardInput
{
    public class InputManager : IInputManager
    {
        /// <summary>
        /// Height of the soft menu bar in unscaled target pixels, used both for the touch
        /// rectangles and for the drawn bar.
        /// </summary>
        private const int INT_MENU_BAR_HEIGHT = 24;
        
        /// <summary>
        /// Tilt flags for the accelerometer d-pad, true while tilt has not pressed the matching
        /// key, so each tilt crossing sends one KeyDown and one KeyUp. Being static, they are
        /// shared by every InputManager.
        /// </summary>
        private static bool accLeftButtonUp=true;
        private static bool accRightButtonUp=true;
        private static bool accUpButtonUp=true;
        private static bool accDownButtonUp=true;

        /// <summary>
        /// Keys currently held; guarded by _keyAccess so Clone never copies it mid-change.
        /// </summary>
        private readonly Dictionary<Keys, KeyPressInfo> _keysDown = new Dictionary<Keys, KeyPressInfo>();
        private readonly List<TouchPoint> _lastTouchPoints = new List<TouchPoint>();
        /// <summary>
        /// Created signalled so the first WaitOne passes; every holder must call Set, or the next
        /// KeyDown, KeyUp or Clone blocks.
        /// </summary>
        private AutoResetEvent _keyAccess;

        /// <summary>
        /// Update sets this to true and clears it only when it finds a pressed touch.
        /// </summary>
        private bool _isMouseUp = false;

        private Rectangle _leftSoftbuttonRectangle;
        private Rectangle _rightSoftbuttonRectangle;
        private ISpriteShape _rectangle;

        public InputManager(IDisplay displayManager)
        {
            DisplayManager = displayManager;
            AccelerometerDPadThreshold = new Vector2(0.1f, 0.1f);
            _keyAccess = new AutoResetEvent(true);
            SoftMenuFontColor = Color.White;

            // Touch rectangles are in scaled screen pixels, and each covers half of the bar.
            // Example: a 272x480 target with scale 1 gives a left rectangle of (0, 456, 136, 24),
            // and the right one starts at x 136 with the same size.
            _leftSoftbuttonRectangle = new Rectangle(0, (int)((displayManager.TargetSize.Height - INT_MENU_BAR_HEIGHT) * displayManager.ScaleFactor.Y),
                (int)(displayManager.TargetSize.Width/2 * displayManager.ScaleFactor.X),
                (int)(INT_MENU_BAR_HEIGHT * displayManager.ScaleFactor.Y));
            _rightSoftbuttonRectangle = new Rectangle(_leftSoftbuttonRectangle.Width, _leftSoftbuttonRectangle.Top, _leftSoftbuttonRectangle.Width,_leftSoftbuttonRectangle.Height);

            // The bar sprite uses unscaled target coordinates and gets the scale factor
            // separately, unlike the touch rectangles.
            _rectangle = new MenuBar();
            _rectangle.Origin = Origin.TopLeft;
            _rectangle.Scale = displayManager.ScaleFactor;
            _rectangle.Position = new PointF(0,displayManager.TargetSize.Height-INT_MENU_BAR_HEIGHT);
            _rectangle.Size = new Size(displayManager.TargetSize.Width, INT_MENU_BAR_HEIGHT);
            // Transparent by default, so Draw skips the bar until a color is set.
            MenuBarBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Only used by Clone, so the snapshot's _keyAccess stays null and KeyDown, KeyUp or Clone
        /// on a snapshot would throw.
        /// </summary>
        private InputManager()
        {
        }

        #region IInputManager Members

        public Vector3 GVector { get; private set; }
        public ICharacterBuffer CharacterBuffer { get; private set; }

        public bool SupportAccelerometer
        {
            get { return true; }
        }

        public bool SupportMultiTouch
        {
            get { return true; }
        }

        public bool UseAccelerometerAsThumbPad { get; set; }
        public Vector2 AccelerometerDPadThreshold { get; set; }
        public string LeftSoftButton { get; set; }

        public string RightSoftButton { get; set; }

        public Color SoftMenuFontColor {get;set;}

        public List<TouchPoint> TouchPoints
        {
            get { return _lastTouchPoints; }
        }

        public Color MenuBarBackgroundColor {
            get
            {
                return _rectangle.FillColor;
            }
            set
            {
                _rectangle.FillColor= value;
                _rectangle.DrawInformation = null;
            }
        }

        public ISpriteFont SoftMenuFont { get;set;}

        public IDisplay DisplayManager {get;set;}

        /// <summary>
        /// Adds a key only once, so a repeated KeyDown keeps the first KeyPressInfo, which
        /// IsPressed later debounces.
        /// </summary>
        internal void KeyDown(Keys key)
        {
            _keyAccess.WaitOne();
            if (!_keysDown.ContainsKey(key))
            {
                _keysDown.Add(key, new KeyPressInfo(key));
            }
            _keyAccess.Set();
        }

        internal void KeyUp(Keys key)
        {
            _keyAccess.WaitOne();
            // Removing a key that is not held does nothing.
            _keysDown.Remove(key);
            _keyAccess.Set();
        }

        /// <summary>
        /// True on the first frame a key is down: it is held now and was up in the earlier
        /// snapshot. With a null snapshot, any held key counts.
        /// </summary>
        public bool WasPressed(IInputManager inputManager, Keys key)
        {
            return IsKeyDown(key) && (inputManager == null || inputManager.IsKeyUp(key));
        }

        /// <summary>
        /// Delegates to the held key's KeyPressInfo.Debounce with debounceMs and returns false for
        /// a key that is not held. The snapshot argument is not read.
        /// </summary>
        public bool IsPressed(IInputManager inputManager, Keys key, int debounceMs)
        {
            KeyPressInfo keyPress;
            if (_keysDown.TryGetValue(key, out keyPress)) return keyPress.Debounce(debounceMs);
            return false;
        }

        public bool IsKeyDown(Keys key)
        {
            return _keysDown.ContainsKey(key);
        }

        public bool IsKeyUp(Keys key)
        {
            return !_keysDown.ContainsKey(key);
        }

        public bool IsMouseUp
        {
            get
            {
                return _isMouseUp;
            }
        }

        /// <summary>
        /// Touch-down edge: true when this state has a pressed touch and the earlier snapshot had
        /// none. A null snapshot gives false.
        /// </summary>
        public bool WasScreenTouched(IInputManager inputManager)
        {
            if (inputManager == null) return false;
            return !_isMouseUp && inputManager.IsMouseUp;
        }

        /// <summary>
        /// True if any touch from the last Update is in the Pressed state and lies inside rect. The
        /// snapshot is used only for its null check.
        /// </summary>
        public bool WasScreenTouched(IInputManager inputManager, Rectangle rect)
        {
            if (inputManager == null) return false;
            foreach (TouchPoint point in _lastTouchPoints)
            {
                if ((point.State == Inputs.TouchPoint.TouchLocationState.Pressed) && rect.Contains(new Location(point.Position.X, point.Position.Y)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a detached copy for the caller to keep as the previous frame's state.
        /// </summary>
        public IInputManager GetKeysState()
        {
            return Clone();
        }

        public void Update()
        {
            // In XNA, Pressed marks a touch that began this frame, so _isMouseUp goes false only
            // on touch-down frames, not while a finger stays on the screen.
            TouchCollection touchCollection = Microsoft.Xna.Framework.Input.TouchPanel.GetState();
            _lastTouchPoints.Clear();
            
            _isMouseUp = true;

            foreach (TouchLocation rawPoint in touchCollection)
            {
                if ( rawPoint.State == TouchLocationState.Pressed )
                {
                    _isMouseUp = false;
                    Location point = new Location(rawPoint.Position.X, rawPoint.Position.Y);
                    // A soft key fires only when its label is set, so an empty label disables that
                    // half of the bar.
                    if (_leftSoftbuttonRectangle.Contains(point) && !string.IsNullOrEmpty(LeftSoftButton))
                        // left soft button
                        KeyDown(Keys.F1);

                    if (_rightSoftbuttonRectangle.Contains(point) && !string.IsNullOrEmpty(RightSoftButton))
                        // right soft button
                        KeyDown(Keys.F2);
                }

                // Any released touch clears both soft keys, whichever half it lifted from.
                if ( rawPoint.State == TouchLocationState.Released )
                {
                    if( _keysDown.ContainsKey(Keys.F1))
                        _keysDown.Remove(Keys.F1);
                    if (_keysDown.ContainsKey(Keys.F2))
                        _keysDown.Remove(Keys.F2);
                }

                // Every touch, in any state, is recorded for TouchPoints and for the rectangle hit
                // test.
                _lastTouchPoints.Add(new TouchPoint(rawPoint.Id, rawPoint.Position.X, rawPoint.Position.Y, rawPoint.Pressure, rawPoint.State));
            }

            AccelerometerState accState = Accelerometer.GetState();
            GVector = new Vector3(accState.Acceleration.X,accState.Acceleration.Y,accState.Acceleration.Z);
            // GVector is still refreshed when tilt mapping is off.
            if (!UseAccelerometerAsThumbPad) return;
            // Each axis uses one threshold for both press and release. Example: with X threshold
            // 0.1, X = -0.2 presses Left, and a later frame with X above -0.1 releases it.
            if (accLeftButtonUp && GVector.X < -AccelerometerDPadThreshold.X)
            {
                accLeftButtonUp = false;
                KeyDown(Keys.Left);                
            }
            if (!accLeftButtonUp && GVector.X > -AccelerometerDPadThreshold.X)
            {
                accLeftButtonUp = true;
                KeyUp(Keys.Left);
            }

            if ( accRightButtonUp && GVector.X > AccelerometerDPadThreshold.X) 
            {
                accRightButtonUp = false;
                KeyDown(Keys.Right);
            }
            if (!accRightButtonUp && GVector.X < AccelerometerDPadThreshold.X)
            {
                accRightButtonUp = true;
                KeyUp(Keys.Right);
            }

            // Negative Y sends Keys.Down and positive Y sends Keys.Up, the reverse of what the
            // flag names read.
            if (accUpButtonUp && GVector.Y < -AccelerometerDPadThreshold.Y)
            {
                accUpButtonUp = false;
                KeyDown(Keys.Down);
            }
            if (!accUpButtonUp && GVector.Y > -AccelerometerDPadThreshold.Y)
            {
                accUpButtonUp = true;
                KeyUp(Keys.Down);
            }

            if (accDownButtonUp && GVector.Y > AccelerometerDPadThreshold.Y)
            {
                accDownButtonUp = false;
                KeyDown(Keys.Up);
            }
            if (!accDownButtonUp && GVector.Y < AccelerometerDPadThreshold.Y)
            {
                accDownButtonUp = true;
                KeyUp(Keys.Up);
            }
        }

        public void Draw(GameTime gameTime)
        {
            // Labels are centered at a quarter and three quarters of the target width, 10 pixels
            // above the bottom edge.
            if (MenuBarBackgroundColor != Color.Transparent) DisplayManager.Add(_rectangle);
            if(!string.IsNullOrEmpty(LeftSoftButton))
                DisplayManager.DrawText(new PointF(DisplayManager.TargetSize.Width / 4, DisplayManager.TargetSize.Height - 10), LeftSoftButton, SoftMenuFont, SoftMenuFontColor, Origin.Center);
            if (!string.IsNullOrEmpty(RightSoftButton))
                DisplayManager.DrawText(new PointF(3*DisplayManager.TargetSize.Width / 4, DisplayManager.TargetSize.Height - 10), RightSoftButton, SoftMenuFont, SoftMenuFontColor, Origin.Center);

        }

        #endregion

        /// <summary>
        /// Copies keys, touch points and the touch flag while holding _keyAccess, so no KeyDown or
        /// KeyUp can interleave with the copy. Accelerometer values, soft-button settings and the
        /// display are not copied.
        /// </summary>
        private IInputManager Clone()
        {
            var result = new InputManager();
            _keyAccess.WaitOne();
            foreach (var keyPair in _keysDown)
            {
                result._keysDown.Add(keyPair.Key, keyPair.Value.Clone());
            }

            foreach (var touchPoint in _lastTouchPoints)
            {
                result._lastTouchPoints.Add(touchPoint.Clone());
            }

            result._isMouseUp = _isMouseUp;
            _keyAccess.Set();
            return result;
        }
    }
}
