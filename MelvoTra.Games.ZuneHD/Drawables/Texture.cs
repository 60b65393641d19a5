/*
 * Wraps a platform texture object, in practice the XNA Texture2D stored by
 * ContentManager.GetTexture, and disposes it on Dispose when it implements IDisposable.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.ZuneHD.Drawables
{
    /// <summary>
    /// Zune HD texture implimentation
    /// </summary>
    public class Texture : ITexture, IDisposable
    {
        object _TextureInformation;

        public object TextureInformation
        {
            get { return _TextureInformation; }
            set { _TextureInformation = value; }
        }

        public void Dispose()
        {
            if (TextureInformation is IDisposable)
                (TextureInformation as IDisposable).Dispose();
        }
        
    }
}
