/*
 * Builds a Silverlight game engine, attaches its display, input, physics, collision, audio, menu
 * and state managers, hands it a new Game, makes it the page's root visual and starts it. When no
 * debugger is attached, unhandled exceptions are marked handled and passed to the hosting page as
 * a JavaScript error.
 */
using System;
using System.Windows;
using System.Windows.Browser;

namespace $projectnamespace$
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        /// <summary>
        /// Builds the engine and its managers for a 240x320 game shown at 480x640, then starts it.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var engine = new MelvoTra.Games.Silverlight.GameEngine.GameEngine();
            var targetSize = new MelvoTra.Games.Size(240, 320);
            engine.Width = 480;
            engine.Height = 640;
            engine.Display = new MelvoTra.Games.Drawing.Silverlight.DisplayManager(engine, targetSize, new MelvoTra.Games.Size(480, 640), 96);
            // The input manager takes engine.Display, so the display has to be assigned before
            // this line.
            engine.InputManager = new MelvoTra.Games.StandardInput.InputManager(engine, engine.Display);
            engine.PhysicsManager = new MelvoTra.Games.StandardPhysics.PhysicsManager();
            engine.CollisionManager = new MelvoTra.Games.StandardCollisions.CollisionManager(targetSize);
            engine.AudioManager = new MelvoTra.Games.StandardAudio.AudioManager(engine);
            engine.MenuManager = new MelvoTra.Games.StandardMenus.MenuManager();
            engine.StateManager = new MelvoTra.Games.Silverlight.GameEngine.StateManager();
            // Game's constructor reads Engine.ContentManager, so the game is created only after
            // the engine exists.
            engine.Initialize(new Game(engine));
            // The engine becomes the visible root before Start, so its first frame draws into the
            // page.
            this.RootVisual = engine;
            engine.Start();
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached, the exception is left unhandled so execution breaks there.
            if (System.Diagnostics.Debugger.IsAttached) return;
            e.Handled = true;
            // Backslashes are doubled first, then double quotes become single quotes and line
            // breaks become \n, which keeps the text inside one JavaScript string literal.
            string message = (e.ExceptionObject.Message + e.ExceptionObject.StackTrace).Replace(@"\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n");
            Deployment.Current.Dispatcher.BeginInvoke(() => HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + message + "\");"));
        }
    }
}
