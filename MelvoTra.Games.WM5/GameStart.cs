using System;
using System.Windows.Forms;
using MelvoTra.Games.StandardAudio;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardMenus;
using MelvoTra.Games.StandardPhysics;

namespace MelvoTra.Games.WM5
{
    /// <summary>
    /// The WM5 starts' shared wiring, compiled into each game: the engine with its 240x320 display
    /// and managers, then the game. MelvoTra.Games.WM5's own project leaves it out because it needs
    /// the standard physics, collisions, menus and the WM5 audio, which build on that project.
    /// </summary>
    internal static class GameStart
    {
        public static GameEngine Create(Func<IGameEngine, IGame> newGame)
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
            engine.Initialize(newGame(engine));
            return engine;
        }

        public static void Run(GameEngine engine)
        {
            engine.Start();
            Application.Run(engine.Form);
        }
    }
}
