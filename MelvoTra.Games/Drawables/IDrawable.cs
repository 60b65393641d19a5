/*
 * Contract for anything drawn onto a display that can also be positioned, rotated, scaled and
 * disposed.
 */
using System;

namespace MelvoTra.Games.Drawables
{
    public interface IDrawable : IPositionable, IRotatable, IScalable, IDisposable
    {
        bool IsTransient { get; set; }

        void Render(IDisplay display);
        Object DrawInformation { get; set; }
    }
}
