/*
 * Gathers keyboard, mouse, touch and accelerometer input behind one interface, and also draws a
 * soft-button menu bar with its own font and colors.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Inputs
{
  public interface IInputManager
  {

    // Keyboard functions
    bool WasPressed(IInputManager inputManager, Keys key);
    bool IsPressed(IInputManager inputManager, Keys key, int debounceMs);

    bool IsKeyDown(Keys key);
    bool IsKeyUp(Keys key);

    bool IsMouseUp { get; }

    // Touch(Multi-touch) Functions
    bool SupportMultiTouch { get; }
    bool WasScreenTouched(IInputManager inputManager);
    bool WasScreenTouched(IInputManager inputManager, Rectangle rect);
    List<TouchPoint> TouchPoints { get; }

    /// <summary>
    /// Returns an IInputManager, the same type that WasPressed, IsPressed and WasScreenTouched take
    /// as their first argument, so a captured state can be passed into those checks.
    /// </summary>
    IInputManager GetKeysState();

    ICharacterBuffer CharacterBuffer { get; }

    IDisplay DisplayManager { get; set; }

    // Accelerometer functions
    Vector3 GVector { get; }
    bool SupportAccelerometer { get; }
    bool UseAccelerometerAsThumbPad { get; set; }
    Vector2 AccelerometerDPadThreshold { get; set; }
    void Update();

    // Smart Phone SoftButton Menu Bar
    string LeftSoftButton { get; set; }
    string RightSoftButton { get; set; }
    Color SoftMenuFontColor { get; set; }
    Color MenuBarBackgroundColor { get; set; }
    ISpriteFont SoftMenuFont { get; set; }
    void Draw(GameTime gameTime);
  }
}
