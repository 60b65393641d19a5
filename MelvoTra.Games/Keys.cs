namespace MelvoTra.Games
{
    /// <summary>
    /// Device-independent keys. F1 and F2 are the left and right soft buttons.
    /// </summary>
    public enum Keys
    {
        None, Up, Down, Left, Right, Enter, Escape, Space, Tab, Shift, Alt, PageUp, PageDown,
        Add, Subtract, Multiply, Divide, Decimal,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        NumPad0, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Esc = Escape,
        LeftSoftButton = F1, SoftLeft = F1, SoftButtonLeft = F1,
        RightSoftButton = F2, SoftRight = F2, SoftButtonRight = F2
    }
}
