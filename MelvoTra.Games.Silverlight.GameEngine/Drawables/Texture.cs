/*
 * Wraps platform image data as a texture. Disposing it disposes that data only when the data
 * itself is disposable.
 */
using System;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    public class Texture : ITexture, IDisposable
    {
        #region ITexture Members

        public object TextureInformation { get; set; }

        public void Dispose()
        {
            var disposable = TextureInformation as IDisposable;
            if(disposable != null)
                disposable.Dispose();
        }

        #endregion
    }
}
