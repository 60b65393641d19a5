/*
 * Builds this platform's concrete audio, sprite, text, shape and font objects for the
 * IAssetFactory interface, using the engine it was given. Each sprite and shape method follows one
 * pattern: it constructs the concrete drawable, casts it to SpriteBase, and copies in the
 * display's scale factor and the engine's physics and collision managers. The engine's Display
 * must therefore be assigned before any sprite is requested. ContentManager calls this factory to
 * get empty objects, then fills them with assets loaded through XNA.
 */
using System;

namespace MelvoTra.Games.ZuneHD
{
    public class AssetFactory : IAssetFactory
    {
        IGameEngine _engine;
        Microsoft.Xna.Framework.Content.ContentManager _contentManager;

        public AssetFactory(IGameEngine engine, Microsoft.Xna.Framework.Content.ContentManager contentManager)
        {
            _engine = engine;
            _contentManager = contentManager;
        }

        // Hide the default constructor..
        private AssetFactory()
        {
        }

        #region IAssetFactory Members

        /// <summary>
        /// Returns a GameAudio with no sound attached; the caller sets AudioInformation, as
        /// ContentManager.LoadAudio does with a loaded SoundEffect.
        /// </summary>
        public Games.Audio.IGameAudio CreateAudioInstance()
        {
            return new Audio.GameAudio();
        }

        public Games.Drawables.ISpriteImage CreateSpriteImage()
        {
            // The as-casts assume the concrete drawable derives from SpriteBase; a type that does
            // not would give null here and the assignment would throw.
            Games.Drawables.ISpriteImage spImg = new Drawables.SpriteImage();
            (spImg as Games.Drawables.SpriteBase).Scale = _engine.Display.ScaleFactor;
            (spImg as Games.Drawables.SpriteBase).PhysicsManager = _engine.PhysicsManager;
            (spImg as Games.Drawables.SpriteBase).CollisionManager = _engine.CollisionManager;
            return spImg;
        }

        public Games.Drawables.ISpriteText CreateText()
        {
            Games.Drawables.ISpriteText spTxt = new Drawables.Text();
            (spTxt as Games.Drawables.SpriteBase).Scale = _engine.Display.ScaleFactor;
            (spTxt as Games.Drawables.SpriteBase).PhysicsManager = _engine.PhysicsManager;
            (spTxt as Games.Drawables.SpriteBase).CollisionManager = _engine.CollisionManager;
            return spTxt;
        }

        public Games.Drawables.ISpriteShape CreateRectangle()
        {
            Games.Drawables.ISpriteShape spSh = new Drawables.Rectangle();
            (spSh as Games.Drawables.SpriteBase).Scale = _engine.Display.ScaleFactor;
            (spSh as Games.Drawables.SpriteBase).PhysicsManager = _engine.PhysicsManager;
            (spSh as Games.Drawables.SpriteBase).CollisionManager = _engine.CollisionManager;
            return spSh;
        }

        public Games.Drawables.ISpriteShape CreatePolygon()
        {
            Games.Drawables.ISpriteShape spSh = new Drawables.Polygon();
            (spSh as Games.Drawables.SpriteBase).Scale = _engine.Display.ScaleFactor;
            (spSh as Games.Drawables.SpriteBase).PhysicsManager = _engine.PhysicsManager;
            (spSh as Games.Drawables.SpriteBase).CollisionManager = _engine.CollisionManager;
            return spSh;
        }
        public Games.Drawables.ISpriteShape CreateLineList()
        {
            Games.Drawables.ISpriteShape spSh = new Drawables.Linelist();
            (spSh as Games.Drawables.SpriteBase).Scale = _engine.Display.ScaleFactor;
            (spSh as Games.Drawables.SpriteBase).PhysicsManager = _engine.PhysicsManager;
            (spSh as Games.Drawables.SpriteBase).CollisionManager = _engine.CollisionManager;
            return spSh;
        }
        /// <summary>
        /// Returns the same Ellipse type as CreateEllipse, with identical setup.
        /// </summary>
        public Games.Drawables.ISpriteShape CreateCircle()
        {
            Games.Drawables.ISpriteShape spSh = new Drawables.Ellipse();
            (spSh as Games.Drawables.SpriteBase).Scale = _engine.Display.ScaleFactor;
            (spSh as Games.Drawables.SpriteBase).PhysicsManager = _engine.PhysicsManager;
            (spSh as Games.Drawables.SpriteBase).CollisionManager = _engine.CollisionManager;
            return spSh;
        }
        public Games.Drawables.ISpriteShape CreateEllipse()
        {
            Games.Drawables.ISpriteShape spSh = new Drawables.Ellipse();
            (spSh as Games.Drawables.SpriteBase).Scale = _engine.Display.ScaleFactor;
            (spSh as Games.Drawables.SpriteBase).PhysicsManager = _engine.PhysicsManager;
            (spSh as Games.Drawables.SpriteBase).CollisionManager = _engine.CollisionManager;
            return spSh;
        }

        /// <summary>
        /// Returns an empty font; ContentManager.GetFont fills its FontInformation from the XNA
        /// content pipeline.
        /// </summary>
        public ISpriteFont CreateFont()
        {
            return new SpriteFont();
        }

        /// <summary>
        /// Not supported here: the engine constructs its ContentManager directly, so any call
        /// throws NotSupportedException.
        /// </summary>
        public IContentManager CreateContentManager(IGameEngine game)
        {
            throw new NotSupportedException();
        }

        #endregion IAssetFactory Members

    }
}
