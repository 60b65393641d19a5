// Stand-in for the Silverlight runtime (System.Windows.Input): only the types and members the
// project's files call. The host program raises the keyboard and mouse events.
using System.Collections.Generic;

namespace System.Windows.Input
{
    public enum Key
    {
        None, Left, Right, Up, Down, Enter, Shift, Alt, Tab, PageUp, PageDown, Add, Subtract, Multiply,
        Divide, Decimal, Escape, Space,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        NumPad0, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Back, Ctrl
    }

    public class KeyEventArgs : EventArgs
    {
        public KeyEventArgs(Key key) { Key = key; }
        public Key Key { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class MouseEventArgs : EventArgs
    {
        private readonly Point _position;
        public MouseEventArgs(Point position) { _position = position; }

        /// <summary>
        /// The host reports positions on the root visual, which is where the games listen.
        /// </summary>
        public Point GetPosition(UIElement relativeTo) { return _position; }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(Point position) : base(position) { }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public enum TouchAction { Down, Move, Up }

    public class TouchDevice
    {
        public int Id { get; set; }
    }

    public class TouchPoint
    {
        public TouchAction Action { get; set; }
        public TouchDevice TouchDevice { get; set; }
        public Point Position { get; set; }
    }

    public class TouchFrameEventArgs : EventArgs
    {
        private readonly List<TouchPoint> _points;
        public TouchFrameEventArgs(List<TouchPoint> points) { _points = points; }
        public List<TouchPoint> GetTouchPoints(UIElement relativeTo) { return _points; }
    }

    public delegate void TouchFrameEventHandler(object sender, TouchFrameEventArgs e);

    /// <summary>
    /// This machine has no touch screen, so no frame is ever reported; the mouse stands for touch.
    /// </summary>
    public static class Touch
    {
        public static event TouchFrameEventHandler FrameReported { add { } remove { } }
    }
}
