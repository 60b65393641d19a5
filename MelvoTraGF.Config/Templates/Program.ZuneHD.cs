/*
 * A Zune HD entry template that builds the XNA engine and gives it a 272x480 display and the
 * standard input, physics, collision, audio and menu managers. It then hands the engine the game
 * and runs it inside a using block, so the engine is disposed once Run returns.
 */
using MelvoTra.Games;

namespace $projectnamespace$
{
    /// <summary>
    /// Zune HD start: the engine with its 272x480 display and managers, then the game.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            using (var engine = new MelvoTra.Games.ZuneHD.GameEngine())
            {
                // One Size feeds both display size arguments and the collision manager, so
                // changing it changes all three.
                var targetSize = new Size(272, 480);
                engine.Display = new MelvoTra.Games.DrawingXNA.DisplayManager(engine, targetSize, targetSize);
                engine.InputManager = new MelvoTra.Games.StandardInput.InputManager(engine.Display);
                engine.PhysicsManager = new MelvoTra.Games.StandardPhysics.PhysicsManager();
                engine.CollisionManager = new MelvoTra.Games.StandardCollisions.CollisionManager(targetSize);
                engine.AudioManager = new MelvoTra.Games.StandardAudio.AudioManager(engine);
                engine.MenuManager = new MelvoTra.Games.StandardMenus.MenuManager();
                engine.Initialize(new Game(engine));
                engine.Run();
            }
        }
    }
}
