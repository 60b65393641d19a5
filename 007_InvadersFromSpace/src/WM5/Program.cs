using System.Windows.Forms;
using MelvoTra.Games;
using MelvoTra.Games.StandardAudio;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardMenus;
using MelvoTra.Games.StandardPhysics;
using MelvoTra.Games.WM5;

namespace InvadersFromSpace.WM5
{
    /// <summary>
    /// Windows Mobile 5 start: the engine with its 240x320 display and managers, then the game.
    /// </summary>
    public static class Program
    {
        public static GameEngine Create()
        {
            var engine = new GameEngine();
            // The phone's screen: the form is not maximized where no window manager runs.
            engine.Form.ClientSize = new System.Drawing.Size(240, 320);
            engine.Display = new DisplayManager(engine.Form, new Size(240, 320));
            engine.InputManager = new InputManager(engine.Form, engine.Display);
            engine.PhysicsManager = new PhysicsManager();
            engine.CollisionManager = new CollisionManager(engine.Display.TargetSize);
            engine.AudioManager = new AudioManager(engine);
            engine.MenuManager = new MenuManager();
            engine.Initialize(new Game(engine));
            return engine;
        }

        public static void Main()
        {
            var engine = Create();
            engine.Start();
            Application.Run(engine.Form);
        }
    }
}
