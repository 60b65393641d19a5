/*
 * Disposable texture wrapper holding its backing data as an untyped object.
 */
using System;

namespace MelvoTra.Games.Drawables
{
    public interface ITexture:IDisposable
    {
        Object TextureInformation { get; set; }
    }
}
