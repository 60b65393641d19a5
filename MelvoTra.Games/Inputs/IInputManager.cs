using System.Collections.Generic;
using MelvoTra.Games;

namespace MelvoTra.Games.Inputs
{
    /// <summary>
    /// Device-independent input: keys, touch, accelerometer and the soft button bar.
    /// </summary>
    public partial interface IInputManager 
    {
        /// <summary>
        /// Returns true if any device had the button or key pressed.  Use
        /// this if do not care what input device was used.
        /// </summary>
        bool WasPressed(IInputManager inputManager, Keys key);

        /// <summary>
        /// This allows you to fire an input "pressed" event at a specific interval
        /// (debounceMs). if you use it with 2, it's like firing the event every 
        /// 2 events.
        /// </summary>
        bool IsPressed(IInputManager inputManager, Keys key, int debounceMs);

        /// <summary>
        /// Returns whether key is down.
        /// </summary>
        bool IsKeyDown(Keys key);

        /// <summary>
        /// Returns true if the key is up.
        /// </summary>
        bool IsKeyUp(Keys key);

        /// <summary>
        /// True when the mouse button is not held down.
        /// </summary>
        bool IsMouseUp { get; }

        /// <summary>
        /// Returns True if the device supports multi touch.
        /// </summary>
       bool SupportMultiTouch
       {
           // When false, TouchPoints holds at most the single touch point.
           get;
       }

        /// <summary>
        /// Returns True if the screen was touched.
        /// </summary>
        bool WasScreenTouched(IInputManager inputManager);

        /// <summary>
        /// Returns True if the screen was touched and the specified rect
        /// contained the touch point.
        /// </summary>
        bool WasScreenTouched(IInputManager inputManager, Rectangle rect);

        /// <summary>
        /// Returns a collection of Touches.
        /// use  WasScreenTouched to find out if any are touched.
        /// </summary>
        List<TouchPoint> TouchPoints { get; }

        /// <summary>
        /// Saves a snapshot of the state of the inputmanager in a query-able
        /// way.  IsPressed, IsKeyDown and IsKeyUp take the prior state, so
        /// you should use this if you are in a draw() and you don't want
        /// the state of the inputManager to change.  This should be called
        /// at the same time as IGameUpdatable.Update().  This saves all state
        /// except Accelerometer.
        /// </summary>
        /// <returns>InputState snapshot of Update()</returns>
        IInputManager GetKeysState();

        /// <summary>
        /// character buffer provides an array of characters as input buttons are pressed.
        /// SupportCharacterBuffer must be true for this to be active.
        /// </summary>
        ICharacterBuffer CharacterBuffer { get; }

        /// <summary>
        /// Provides an IDisplay object for Children's Interaction with preferred 
        /// Display Object.
        /// </summary>
        IDisplay DisplayManager { get; set; }

        /// <summary>
        /// Accelerometer information, may be empty if not supported.  Supported
        /// for a window version as a mouse < 400, 400> as described here:
        /// http://msdn.microsoft.com/en-us/library/microsoft.xna.framework.input.accelerometerstate.aspx
        /// GVector provides the Vector of the accelerometer in 3.
        /// </summary>
        Vector3 GVector { get; }

        /// <summary>
        /// Returns True if the device supports accelerometer.
        /// </summary>
        bool SupportAccelerometer { get; }

        /// <summary>
        /// Use the accelerometer to simulate an thumb pad for lateral and vertical
        /// movement in a 2d game.
        /// </summary>
        bool UseAccelerometerAsThumbPad { get; set; }
        /// <summary>
        /// Tilt that must be exceeded on each axis before the accelerometer counts as a thumb pad
        /// press.
        /// </summary>
        Vector2 AccelerometerDPadThreshold { get; set; }

        /// <summary>
        /// Updates the keyboard and accelerometer state for the InputManager.
        /// </summary>
        void Update();


        /// <summary>
        /// Label for the left soft button drawn in the menu bar.
        /// </summary>
        string LeftSoftButton { get; set; }
        /// <summary>
        /// Label for the right soft button drawn in the menu bar.
        /// </summary>
        string RightSoftButton { get; set; }
        /// <summary>
        /// Color of the soft button labels.
        /// </summary>
        Color SoftMenuFontColor { get; set; }
        /// <summary>
        /// Background color of the menu bar behind the soft buttons.
        /// </summary>
        Color MenuBarBackgroundColor { get; set; }
        /// <summary>
        /// Font for the soft button labels.
        /// </summary>
        ISpriteFont SoftMenuFont { get; set; }

        /// <summary>
        /// Draws the soft button menu bar; call it from the game's draw step.
        /// </summary>
        void Draw(GameTime gameTime);
    }
}
