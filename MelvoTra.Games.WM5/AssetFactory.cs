/*
 * Creates the fonts, audio objects, content managers and drawable sprites behind IAssetFactory.
 * Each sprite receives the engine's physics manager, collision manager and display scale factor
 * when it is created. The engine given to the constructor is read on every create call, so its
 * Display, PhysicsManager and CollisionManager must already be assigned when a sprite is
 * requested. Sprites keep the values assigned at that moment and do not see later reassignments of
 * those engine properties.
 */
using MelvoTra.Games;
using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.WM5.Drawables;
using Rectangle = MelvoTra.Games.WM5.Drawables.Rectangle;

namespace MelvoTra.Games.WM5
{
    public class AssetFactory: IAssetFactory
    {
        /// <summary>
        /// Read on every sprite creation call rather than copied once at construction.
        /// </summary>
        private IGameEngine _engine;
        #region Constructor
        public AssetFactory(IGameEngine engine)
        {
            _engine = engine;
        }

        private AssetFactory()
        {
            
        }
        #endregion

        #region IAssetFactory Members
        public ISpriteFont CreateFont()
        {
            return new SpriteFont();
        }

        public IGameAudio CreateAudioInstance()
        {
            return new GameAudio();
        }

        public ISpriteImage CreateSpriteImage()
        {
            // Scale comes from the display, so sprites created before and after the display's
            // scale factor changes carry different scales.
            return new SpriteImage()
                {
                    Scale = _engine.Display.ScaleFactor,
                    PhysicsManager = _engine.PhysicsManager,
                    CollisionManager = _engine.CollisionManager
                };
        }

        public ISpriteText CreateText()
        {
            return new Text()
                {
                    PhysicsManager = _engine.PhysicsManager,
                    CollisionManager = _engine.CollisionManager,
                    Scale = _engine.Display.ScaleFactor
                };
        }

        public ISpriteShape CreateRectangle()
        {
            return new Drawables.Rectangle()
                {
                    PhysicsManager = _engine.PhysicsManager,
                    CollisionManager = _engine.CollisionManager,
                    Scale = _engine.Display.ScaleFactor
                };
        }

        /// <summary>
        /// Uses the engine passed in, not the one this factory was built with, so a content manager
        /// can be created for another engine.
        /// </summary>
        public IContentManager CreateContentManager(IGameEngine engine)
        {
            return new ContentManager(engine);
        }

        public ISpriteShape CreatePolygon()
        {
            return new Polygon()
                {
                    PhysicsManager = _engine.PhysicsManager,
                    CollisionManager = _engine.CollisionManager,
                    Scale = _engine.Display.ScaleFactor
                };
        }

        public ISpriteShape CreateLineList()
        {
            return new Linelist()
                       {
                           PhysicsManager = _engine.PhysicsManager,
                           CollisionManager = _engine.CollisionManager,
                           Scale = _engine.Display.ScaleFactor
                       };
        }

        /// <summary>
        /// Returns the same Ellipse type, with the same settings, as CreateEllipse; nothing here
        /// tells a circle apart from an ellipse.
        /// </summary>
        public ISpriteShape CreateCircle()
        {
            return new Ellipse
                       {
                           Scale = _engine.Display.ScaleFactor,
                           PhysicsManager = _engine.PhysicsManager,
                           CollisionManager = _engine.CollisionManager
                       };
        }

        public ISpriteShape CreateEllipse()
        {
            return new Ellipse
                       {
                           Scale = _engine.Display.ScaleFactor,
                           PhysicsManager = _engine.PhysicsManager,
                           CollisionManager = _engine.CollisionManager
                       };
        }

        #endregion
    }
}
