/*
 * Builds the Silverlight drawables, fonts and content managers the engine asks for. Each sprite
 * and shape gets the engine's physics manager, collision manager and display scale factor when it
 * is created. The engine's Display, PhysicsManager and CollisionManager must therefore already be
 * set before any create method is called.
 */
using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Silverlight.GameEngine.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine
{
    public class AssetFactory : IAssetFactory
    {
        /// <summary>
        /// Engine whose display, physics manager and collision manager are read on every sprite or
        /// shape create call.
        /// </summary>
        private IGameEngine _engine;

        public AssetFactory(IGameEngine engine)
        {
            _engine = engine;
        }

        public IGameAudio CreateAudioInstance()
        {
            return null;
        }

        public ISpriteImage CreateSpriteImage()
        {
            return new SpriteImage{Scale = _engine.Display.ScaleFactor, PhysicsManager = _engine.PhysicsManager, CollisionManager = _engine.CollisionManager};
        }

        public ISpriteText CreateText()
        {
            return new SpriteText { PhysicsManager = _engine.PhysicsManager, CollisionManager = _engine.CollisionManager, Scale = _engine.Display.ScaleFactor };
        }

        public ISpriteShape CreateRectangle()
        {
            return new Drawables.Rectangle { PhysicsManager = _engine.PhysicsManager, CollisionManager = _engine.CollisionManager, Scale = _engine.Display.ScaleFactor };
        }

        public ISpriteShape CreatePolygon()
        {
            return new Polygon { PhysicsManager = _engine.PhysicsManager, CollisionManager = _engine.CollisionManager, Scale = _engine.Display.ScaleFactor };
        }

        public ISpriteShape CreateLineList()
        {
            return new LineList { PhysicsManager = _engine.PhysicsManager, CollisionManager = _engine.CollisionManager, Scale = _engine.Display.ScaleFactor };
        }

        /// <summary>
        /// CreateCircle and CreateEllipse return the same Ellipse type with the same settings.
        /// </summary>
        public ISpriteShape CreateCircle()
        {
            return new Ellipse{Scale = _engine.Display.ScaleFactor, PhysicsManager = _engine.PhysicsManager, CollisionManager = _engine.CollisionManager};
        }

        public ISpriteShape CreateEllipse()
        {
            return new Ellipse { Scale = _engine.Display.ScaleFactor, PhysicsManager = _engine.PhysicsManager, CollisionManager = _engine.CollisionManager };
        }

        public ISpriteFont CreateFont()
        {
            return new SpriteFont();
        }

        /// <summary>
        /// Uses the engine passed in, not the one this factory holds. The new ContentManager reads
        /// that engine's AssetFactory in its constructor.
        /// </summary>
        public IContentManager CreateContentManager(IGameEngine engine)
        {
            return new ContentManager(engine);
        }
    }
}
