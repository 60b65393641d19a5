/*
 * Wraps an arbitrary texture object, which SpriteImage reads as a Bitmap, and disposes that object
 * when it is disposable.
 */
using System;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5
{
    public class Texture: ITexture
    {
        private object _textureInformation;
        public object TextureInformation
        {
            get { return _textureInformation; }
            set { _textureInformation = value; }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            if (TextureInformation is IDisposable)
                ((IDisposable) TextureInformation).Dispose();
        }

        #endregion
    }
}
