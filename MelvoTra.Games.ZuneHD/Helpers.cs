/*
 * Converts XNA game time into the engine's GameTime, copying the elapsed and total times into a
 * new value on each call.
 */
using MelvoTra.Games;
using MelvoTra.Games.ZuneHD;

namespace MelvoTra.Games.ZuneHD
{
    public static class Helpers
    {
        public static GameTime GetMelvoTraGameTime(this Microsoft.Xna.Framework.GameTime xnaGameTime)
        {
            return new Games.GameTime(xnaGameTime.ElapsedGameTime, xnaGameTime.TotalGameTime);
        }
    }
}
