/*
 * Names the LED states off, on and blinking as flag values.
 */
using System;
using MelvoTra.Games;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5 {
    [Flags]
    public enum LedFlags {
        STATE_OFF = 0,
        STATE_ON = 1,
        STATE_BLINK = 2,
    };
}
