/*
 * A Windows Mobile entry template that builds the engine, gives it a 240x320 display and input,
 * physics, collision, audio and menu managers, and hands it the game. It then starts the engine
 * and runs the engine's form as the message loop until the form closes.
 */
using System.Windows.Forms;
using MelvoTra.Games;
using MelvoTra.Games.StandardAudio;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardMenus;
using MelvoTra.Games.StandardPhysics;
using MelvoTra.Games.WM5;

namespace $projectnamespace$
{
    /// <summary>
    /// Windows Mobile start: the engine with its 240x320 display and managers, then the game.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var engine = new GameEngine();
            engine.Display = new DisplayManager(engine.Form, new Size(240, 320));
            engine.InputManager = new InputManager(engine.Form, engine.Display);
            engine.PhysicsManager = new PhysicsManager();
            // The collision area comes from the display's TargetSize, so it follows the size given
            // on the line above.
            engine.CollisionManager = new CollisionManager(engine.Display.TargetSize);
            engine.AudioManager = new AudioManager(engine);
            engine.MenuManager = new MenuManager();
            engine.Initialize(new Game(engine));
            engine.Start();
            Application.Run(engine.Form);
        }
    }
}
