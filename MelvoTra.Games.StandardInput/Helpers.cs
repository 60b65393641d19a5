/*
 * Translates a platform key code into the game framework's Keys value through an extension method,
 * so callers can write key.GetMelvoTraKey(). A single switch returns a matching Keys value for
 * each key it lists, and anything else becomes Keys.None. The method holds no state, so calls can
 * come from any handler in any order and the same key always gives the same result.
 */
using System;
using System.Windows.Input;

namespace MelvoTra.Games.StandardInput
{
    /// <summary>
    /// Maps platform key codes to the framework's key set.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Only the listed keys map; every other key reads as Keys.None. This runs inside the
        /// canvas KeyDown and KeyUp handlers.
        /// </summary>
        public static Keys GetMelvoTraKey(this System.Windows.Input.Key key)
        {
            // Each case returns at once, so no break is needed and the order of cases does not
            // change the result. Supporting another key means adding one case; a key left out
            // becomes None instead of throwing.
            switch (key)
            {
                // Because the mapping is pure, a press and the later release of the same key give
                // the same Keys value, so press and release can be paired.
                case Key.Left: return Keys.Left;
                case Key.Right: return Keys.Right;
                case Key.Up: return Keys.Up;
                case Key.Down: return Keys.Down;
                case Key.Enter: return Keys.Enter;
                // Shift and Alt map to single framework keys, with no left or right distinction.
                case Key.Shift: return Keys.Shift;
                case Key.Alt: return Keys.Alt;
                case Key.Tab: return Keys.Tab;
                case Key.PageUp: return Keys.PageUp;
                case Key.PageDown: return Keys.PageDown;
                // Add, Subtract, Multiply, Divide and Decimal are the numeric keypad operator
                // keys, not the main keyboard punctuation.
                case Key.Add: return Keys.Add;
                case Key.Subtract: return Keys.Subtract;
                case Key.Multiply: return Keys.Multiply;
                case Key.Divide: return Keys.Divide;
                case Key.Decimal: return Keys.Decimal;

                // Only F1 to F12 are listed; any higher function key falls through to None.
                case Key.F1: return Keys.F1;
                case Key.F2: return Keys.F2;
                case Key.F3: return Keys.F3;
                case Key.F4: return Keys.F4;
                case Key.F5: return Keys.F5;
                case Key.F6: return Keys.F6;
                case Key.F7: return Keys.F7;
                case Key.F8: return Keys.F8;
                case Key.F9: return Keys.F9;
                case Key.F10: return Keys.F10;
                case Key.F11: return Keys.F11;
                case Key.F12: return Keys.F12;

                // Top-row digits map apart from the keypad digits below, so pressing 1 gives D1 on
                // the top row but NumPad1 on the keypad, and code that accepts either must check
                // both.
                case Key.D0: return Keys.D0;
                case Key.D1: return Keys.D1;
                case Key.D2: return Keys.D2;
                case Key.D3: return Keys.D3;
                case Key.D4: return Keys.D4;
                case Key.D5: return Keys.D5;
                case Key.D6: return Keys.D6;
                case Key.D7: return Keys.D7;
                case Key.D8: return Keys.D8;
                case Key.D9: return Keys.D9;

                case Key.NumPad0: return Keys.NumPad0;
                case Key.NumPad1: return Keys.NumPad1;
                case Key.NumPad2: return Keys.NumPad2;
                case Key.NumPad3: return Keys.NumPad3;
                case Key.NumPad4: return Keys.NumPad4;
                case Key.NumPad5: return Keys.NumPad5;
                case Key.NumPad6: return Keys.NumPad6;
                case Key.NumPad7: return Keys.NumPad7;
                case Key.NumPad8: return Keys.NumPad8;
                case Key.NumPad9: return Keys.NumPad9;

                // The key code names the physical key, so a letter maps the same with or without
                // Shift or Caps Lock held.
                case Key.A: return Keys.A;
                case Key.B: return Keys.B;
                case Key.C: return Keys.C;
                case Key.D: return Keys.D;
                case Key.E: return Keys.E;
                case Key.F: return Keys.F;
                case Key.G: return Keys.G;
                case Key.H: return Keys.H;
                case Key.I: return Keys.I;
                case Key.J: return Keys.J;
                case Key.K: return Keys.K;
                case Key.L: return Keys.L;
                case Key.M: return Keys.M;
                case Key.N: return Keys.N;
                case Key.O: return Keys.O;
                case Key.P: return Keys.P;
                case Key.Q: return Keys.Q;
                case Key.R: return Keys.R;
                case Key.S: return Keys.S;
                case Key.T: return Keys.T;
                case Key.U: return Keys.U;
                case Key.V: return Keys.V;
                case Key.W: return Keys.W;
                case Key.X: return Keys.X;
                case Key.Y: return Keys.Y;
                case Key.Z: return Keys.Z;

                case Key.Escape: return Keys.Escape;
                case Key.Space: return Keys.Space; 

                // A key the games have no name for, such as Ctrl or Backspace, reads as None.
                default: return Keys.None;
            }

        }
    }
}
