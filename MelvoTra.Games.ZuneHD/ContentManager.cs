/*
 * Adapts the XNA content manager to the engine's IContentManager. Each load method gets an empty
 * wrapper, either from the asset factory or by direct construction, and stores inside it the asset
 * that XNA's Load returns for the given name. Images take a detour through the sprite's own Load,
 * which calls back into the engine's content manager for the texture.
 */
using System;

namespace MelvoTra.Games.ZuneHD
{
    public class ContentManager : IContentManager
    {
        private IAssetFactory _assetFactory;
        Microsoft.Xna.Framework.Content.ContentManager _contentManager;
        IGameEngine _engine;

        public ContentManager(IGameEngine engine, Microsoft.Xna.Framework.Content.ContentManager contentManager)
        {
            // The engine's AssetFactory is read once, here, so the engine must assign it before
            // constructing this class, as GameEngine does.
            AssetFactory = engine.AssetFactory;

            Engine = engine;

            // Set the content manager..
            _contentManager = contentManager;
        }

        // Hide the default constructor..
        private ContentManager()
        {
        }

        #region IContentManager Members

        /// <summary>
        /// The abstract factory
        /// </summary>
        public IAssetFactory AssetFactory
        {
            get { return _assetFactory; }
            private set { _assetFactory = value; }
        }

        public IGameEngine Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }

        #endregion IContentManager Members

        #region IContentManager Members


        /// <summary>
        /// Maps straight to the XNA RootDirectory, against which the asset names passed to the load
        /// methods are resolved.
        /// </summary>
        public string ContentLocation
        {
            get
            {
                return _contentManager.RootDirectory;
            }
            set
            {
                _contentManager.RootDirectory = value;
            }
        }

        #endregion IContentManager Members

        #region IContentManager Members

        public Games.Audio.IGameAudio LoadAudio(string name)
        {
            Games.Audio.IGameAudio gameAudio = AssetFactory.CreateAudioInstance();
            gameAudio.AudioInformation = _contentManager.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(name);
            return gameAudio;
        }

        public Games.Drawables.ISpriteImage LoadImage(string name)
        {
            Games.Drawables.ISpriteImage image = AssetFactory.CreateSpriteImage();
            // Goes through Engine.ContentManager; for SpriteImage this ends in GetTexture, and the
            // texture is appended to the sprite's texture list.
            image.Load(Engine.ContentManager, name);
            return image;
        }

        public Games.Drawables.ITexture GetTexture(string name)
        {
            Drawables.Texture texture = new Drawables.Texture();
            texture.TextureInformation = _contentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(name);
            return texture;
        }
        public string GetFullPath(string name)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IContentManager Members


        public ISpriteFont GetFont(string name)
        {
            ISpriteFont spriteFont = AssetFactory.CreateFont();
            spriteFont.FontInformation = _contentManager.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>(name);
            return spriteFont;
        }

        #endregion
    }
}
