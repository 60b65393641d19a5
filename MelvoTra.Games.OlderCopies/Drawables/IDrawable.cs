/*
 * Declares a disposable item that renders to an IDisplay and carries untyped draw data.
 */
using System;

namespace MelvoTra.Games.Drawables
{
  public interface IDrawable : IPositionable, IRotatable, IScalable, IDisposable
  {
    bool IsTransient { get; set; }
    void Render(IDisplay display);

    object DrawInformation { get; set; }
  }
}
