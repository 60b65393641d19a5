using System;

namespace MelvoTra.Games.Drawables
{
  /// <summary>
  /// Platform texture wrapper; disposable.
  /// </summary>
  public interface ITexture : IDisposable
  {
    // Contain Platform specific texture information
    object TextureInformation { get; set; }
  }
}
