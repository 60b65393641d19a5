/*
 * Turns the game form's key and mouse events, which run on the form's thread, into key and touch
 * state for the game thread. Held keys sit in a dictionary and new touches in a pending list;
 * Update moves the pending touches into TouchPoints. GetKeysState copies the keys, touches and
 * mouse flag into a separate instance, which the game passes back in later as the previous state
 * for WasPressed and WasScreenTouched. Presses on the bottom bar become soft-button key downs, and
 * Draw paints their labels there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Inputs;

namespace MelvoTra.Games.WM5
{
    /// <summary>
    /// Reads the game form's keys and mouse. The mouse stands for the touch screen, and a press on
    /// the bar at the bottom of the screen is the labelled soft button under it (F1 left, F2 right).
    /// </summary>
    public class InputManager : IInputManager
    {
        /// <summary>
        /// In target units: Draw uses it as is, while the hit rectangles scale it to form pixels.
        /// </summary>
        private const int INT_MENU_BAR_HEIGHT = 24;
        private readonly Dictionary<Keys, KeyPressInfo> _keysDown = new Dictionary<Keys, KeyPressInfo>();
        private readonly List<TouchPoint> _touchPoints = new List<TouchPoint>();
        private readonly List<TouchPoint> _newTouchPoints = new List<TouchPoint>();
        /// <summary>
        /// Starts signalled, so it works as a lock: WaitOne takes it and Set gives it back. Each
        /// method that changes or copies the collections takes it first.
        /// </summary>
        private AutoResetEvent _access = new AutoResetEvent(true);
        private Rectangle _leftSoftbuttonRectangle;
        private Rectangle _rightSoftbuttonRectangle;
        /// <summary>
        /// Cleared on mouse down and set again 200 ms after mouse up; WasScreenTouched compares it
        /// with the previous state's value.
        /// </summary>
        private bool _isMouseUp = true;

        public InputManager(Form form, IDisplay displayManager)
        {
            DisplayManager = displayManager;
            SoftMenuFontColor = Color.White;
            MenuBarBackgroundColor = Color.Transparent;
            // Hit areas are in form pixels: the bottom 24 target units, split in two halves.
            _leftSoftbuttonRectangle = new Rectangle(0, (int)((displayManager.TargetSize.Height - INT_MENU_BAR_HEIGHT) * displayManager.ScaleFactor.Y),
                (int)(displayManager.TargetSize.Width / 2 * displayManager.ScaleFactor.X), (int)(INT_MENU_BAR_HEIGHT * displayManager.ScaleFactor.Y));
            // The right half starts where the left half ends. At scale 1 on 240x320 this gives
            // left (0, 296, 120, 24) and right (120, 296, 120, 24); at scale 2 the left one is (0,
            // 592, 240, 48).
            _rightSoftbuttonRectangle = new Rectangle(_leftSoftbuttonRectangle.Width, _leftSoftbuttonRectangle.Top, _leftSoftbuttonRectangle.Width, _leftSoftbuttonRectangle.Height);
            form.KeyDown += (sender, e) => KeyDown(GetKey(e.KeyCode));
            form.KeyUp += (sender, e) => KeyUp(GetKey(e.KeyCode));
            form.MouseDown += (sender, e) => MouseDown(e.X, e.Y);
            form.MouseUp += (sender, e) => MouseUp(e.X, e.Y);
            // Moves are recorded only while the button is down, so hovering adds no touches.
            form.MouseMove += (sender, e) => { if (!_isMouseUp) AddTouch(e.X, e.Y, TouchPoint.TouchLocationState.Moved); };
        }

        /// <summary>
        /// Used only by GetKeysState for snapshots, so a snapshot has no display and no form
        /// events.
        /// </summary>
        private InputManager()
        {
        }

        #region IInputManager Members

        public Vector3 GVector { get; private set; }
        public ICharacterBuffer CharacterBuffer { get; private set; }
        public bool SupportAccelerometer { get { return false; } }
        public bool SupportMultiTouch { get { return false; } }
        public bool UseAccelerometerAsThumbPad { get; set; }
        public Vector2 AccelerometerDPadThreshold { get; set; }
        public string LeftSoftButton { get; set; }
        public string RightSoftButton { get; set; }
        public Color SoftMenuFontColor { get; set; }
        public Color MenuBarBackgroundColor { get; set; }
        public ISpriteFont SoftMenuFont { get; set; }
        public IDisplay DisplayManager { get; set; }
        public List<TouchPoint> TouchPoints { get { return _touchPoints; } }
        public bool IsMouseUp { get { return _isMouseUp; } }

        /// <summary>
        /// Call it on the current state with the snapshot from the previous frame, so it is true
        /// only on the first frame the key is held.
        /// </summary>
        public bool WasPressed(IInputManager inputManager, Keys key)
        {
            // A null previous state counts as "was up".
            return IsKeyDown(key) && (inputManager == null || inputManager.IsKeyUp(key));
        }

        public bool IsPressed(IInputManager inputManager, Keys key, int debounceMs)
        {
            KeyPressInfo keyPress;
            // Only a held key can return true; whether it does is decided by that key's
            // KeyPressInfo and the given interval.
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

        public bool WasScreenTouched(IInputManager inputManager)
        {
            // Unlike WasPressed, a missing previous state means no touch.
            if (inputManager == null) return false;
            // True on the frame the button went down: down now, up in the previous state.
            return !_isMouseUp && inputManager.IsMouseUp;
        }

        public bool WasScreenTouched(IInputManager inputManager, Rectangle rect)
        {
            if (inputManager == null) return false;
            // Looks only at touches that Update has already handed over, so a press that is still
            // pending is not seen yet.
            foreach (TouchPoint point in _touchPoints)
                if (point.State == TouchPoint.TouchLocationState.Pressed && rect.Contains(new Location(point.Position.X, point.Position.Y)))
                    return true;
            return false;
        }

        public IInputManager GetKeysState()
        {
            var result = new InputManager();
            // The copy is taken under the lock, so the form thread cannot change the key and touch
            // collections while they are read. Pending touches are left out.
            _access.WaitOne();
            foreach (var keyPair in _keysDown)
                result._keysDown.Add(keyPair.Key, keyPair.Value.Clone());
            foreach (var touchPoint in _touchPoints)
                result._touchPoints.Add(touchPoint.Clone());
            result._isMouseUp = _isMouseUp;
            _access.Set();
            return result;
        }

        public GamePadState GetState()
        {
            return new GamePadState(GetKeysState());
        }

        public GamePadState GetState(PlayerIndex playerIndex)
        {
            // Every player reads the same single keyboard and touch input.
            return GetState();
        }

        /// <summary>
        /// Touches arrive as form events on the form's thread; Update hands the ones that came
        /// since the last call to TouchPoints, which the game thread reads.
        /// </summary>
        public void Update()
        {
            _access.WaitOne();
            _touchPoints.AddRange(_newTouchPoints);
            _newTouchPoints.Clear();
            _access.Set();
        }

        public void Draw(GameTime gameTime)
        {
            // Drawn in target units. Each label is centred in its half: at width 240 the centres
            // are x 60 and x 180, 10 units above the bottom.
            if (MenuBarBackgroundColor != Color.Transparent)
                DisplayManager.FillRectangle(new Rectangle(0, DisplayManager.TargetSize.Height - INT_MENU_BAR_HEIGHT, DisplayManager.TargetSize.Width, INT_MENU_BAR_HEIGHT), MenuBarBackgroundColor, MenuBarBackgroundColor, 1, Origin.TopLeft);
            if (!string.IsNullOrEmpty(LeftSoftButton))
                DisplayManager.DrawText(new PointF(DisplayManager.TargetSize.Width / 4, DisplayManager.TargetSize.Height - 10), LeftSoftButton, SoftMenuFont, SoftMenuFontColor, Origin.Center);
            if (!string.IsNullOrEmpty(RightSoftButton))
                DisplayManager.DrawText(new PointF(3 * DisplayManager.TargetSize.Width / 4, DisplayManager.TargetSize.Height - 10), RightSoftButton, SoftMenuFont, SoftMenuFontColor, Origin.Center);
        }

        #endregion

        private static Keys GetKey(System.Windows.Forms.Keys key)
        {
            // These form keys go by different names in the game's Keys, so they are mapped by
            // hand.
            switch (key)
            {
                case System.Windows.Forms.Keys.Return: return Keys.Enter;
                case System.Windows.Forms.Keys.Next: return Keys.PageDown;
                case System.Windows.Forms.Keys.Prior: return Keys.PageUp;
                case System.Windows.Forms.Keys.ShiftKey: return Keys.Shift;
                case System.Windows.Forms.Keys.Menu: return Keys.Alt;
            }
            Keys result;
            // Other keys are matched by name; a name the game's Keys lacks gives Keys.None.
            return Enum.TryParse(key.ToString(), out result) ? result : Keys.None;
        }

        private void KeyDown(Keys key)
        {
            _access.WaitOne();
            // Auto-repeat sends KeyDown again while a key is held; the check keeps the first
            // KeyPressInfo.
            if (!_keysDown.ContainsKey(key))
                _keysDown.Add(key, new KeyPressInfo(key));
            _access.Set();
        }

        private void KeyUp(Keys key)
        {
            // Enter and the soft buttons are released 200 ms late, so a quick tap lasts long
            // enough for the game loop to see it.
            if (key == Keys.Enter || key == Keys.LeftSoftButton || key == Keys.RightSoftButton)
                new Thread(() => { Thread.Sleep(200); Release(key); }).Start();
            else Release(key);
        }

        private void Release(Keys key)
        {
            _access.WaitOne();
            // Removing a key that is not held does nothing, so a late or repeated release is
            // harmless.
            _keysDown.Remove(key);
            _access.Set();
        }

        private void MouseDown(int x, int y)
        {
            var point = new Location(x, y);
            // A soft button with no label is not drawn and takes no press.
            if (_leftSoftbuttonRectangle.Contains(point) && !string.IsNullOrEmpty(LeftSoftButton))
                KeyDown(Keys.LeftSoftButton);
            if (_rightSoftbuttonRectangle.Contains(point) && !string.IsNullOrEmpty(RightSoftButton))
                KeyDown(Keys.RightSoftButton);
            // Cleared before the touch is added, so the Moved events that follow are recorded.
            _isMouseUp = false;
            AddTouch(x, y, TouchPoint.TouchLocationState.Pressed);
        }

        private void MouseUp(int x, int y)
        {
            AddTouch(x, y, TouchPoint.TouchLocationState.Released);
            // Both soft buttons are released wherever the mouse comes up. Through KeyUp this
            // happens 200 ms later, like a key release.
            KeyUp(Keys.LeftSoftButton);
            KeyUp(Keys.RightSoftButton);
            // The delay lets a quick tap still show as a touch to WasScreenTouched on the next
            // frame.
            new Thread(() => { Thread.Sleep(200); _isMouseUp = true; }).Start();
        }

        private void AddTouch(int x, int y, TouchPoint.TouchLocationState state)
        {
            _access.WaitOne();
            // Each touch uses id 1, since only the one mouse pointer is tracked.
            _newTouchPoints.Add(new TouchPoint(1, x, y, 1, state));
            _access.Set();
        }
    }
}
