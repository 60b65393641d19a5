/*
 * Loads images from resources embedded in the game's assembly and wraps them as textures.
 * GetTexture tries the bare name, then the name with .png, then with .bmp. LoadImage asks the
 * asset factory for a sprite, and that sprite's Load calls back into GetTexture through this
 * manager.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Silverlight.GameEngine.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine
{
    public class ContentManager : IContentManager
    {
        public ContentManager(IGameEngine engine)
        {
            Engine = engine;
            // The factory is read once here, so engine.AssetFactory must be set before this
            // constructor runs.
            AssetFactory = engine.AssetFactory;
        }

        private ITexture LoadTexture(string name)
        {
            Assembly assembly = Engine.Game.GetType().Assembly;
            // Keeps the part of the full name before the first comma, so "MyGame, Version=..."
            // gives "MyGame".
            string assemblyName = assembly.FullName.Substring(0, assembly.FullName.IndexOf(','));
            // With ContentLocation "Images" and name "ship.png" this gives
            // "MyGame;component/Images/ship.png".
            string path = string.Format("{0};component/{1}/{2}", assemblyName, ContentLocation, name);
            Uri uri = new Uri(path, UriKind.Relative);
            var imageStream = Application.GetResourceStream(uri);
            // A missing resource yields null here, and GetTexture takes that as the cue to try the
            // next name.
            if (imageStream == null)
                return null;

            BitmapImage image = new BitmapImage();
            image.SetSource(imageStream.Stream);
            // The stream is released once SetSource has returned.
            imageStream.Stream.Dispose();

            return new Texture() { TextureInformation = image };
        }

        public IAssetFactory AssetFactory { get; private set; }

        public string ContentLocation{ get; set; }

        #region IContentManager Members

        public IGameAudio LoadAudio(string name)
        {
            return Engine.AudioManager.LoadSound(name);
        }

        public ISpriteImage LoadImage(string name)
        {
            var gameImage = AssetFactory.CreateSpriteImage();
            gameImage.Load(this, name);
            return gameImage;
        }

        public IGameEngine Engine { get; set; }

        public ITexture GetTexture(string name)
        {
            ITexture texture = LoadTexture(name);
            if (texture != null)
                return texture;

            texture = LoadTexture(string.Format("{0}.png", name));
            if (texture != null)
                return texture;

            texture = LoadTexture(string.Format("{0}.bmp", name));
            if (texture != null)
                return texture;

            // Reached only when all three names miss; the message lists each name that was tried.
            throw new NullReferenceException(
                string.Format(
                    "Could not find asset with name: {0}, {0}.png,{0}.bmp.\r\n\r\nName of asset is case sensitive, also for consistency make sure your extensions is in lower case.", name));
        }

        public string GetFullPath(string name)
        {
            throw new NotSupportedException();
        }

        public ISpriteFont GetFont(string name)
        {
            return new SpriteFont();
        }

        #endregion
    }
}
