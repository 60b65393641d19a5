/*
 * Builds the game engine at startup, gives it display, input, physics, collision, menu and state
 * managers, initializes it with a Game, makes it the root visual and starts it. When no debugger
 * is attached, an unhandled exception is marked handled and then reported to the hosting page as a
 * script error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MelvoTra.Games;
using MelvoTra.Games.Inputs;
using MelvoTra.Games.StandardInput;
using MelvoTra.Games.StandardPhysics;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardMenus;
using MelvoTra.Games.Silverlight.GameEngine;
using MelvoTra.Games.Drawing.Silverlight;
using MelvoTra.Games.Menus;

namespace Storage
{
    public partial class App : Application
    {

        public App()
        {
            // The handlers are subscribed before InitializeComponent, so they are in place before
            // startup runs.
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            GameEngine engine = new GameEngine();
            // The virtual size of 240x320 is half the 480x640 display size in each dimension.
            MelvoTra.Games.Size virtualSize = new MelvoTra.Games.Size(240, 320);

            engine.Width = 480;
            engine.Height = 640;
            // Built from engine.Width and engine.Height, so those must be set first.
            MelvoTra.Games.Size displaySize = new MelvoTra.Games.Size((int)engine.Width, (int)engine.Height);

            engine.Display = new DisplayManager(engine, virtualSize, displaySize, 96);
            engine.InputManager = new InputManager(engine, engine.Display);
            engine.PhysicsManager = new PhysicsManager();
            // The collision manager is given the virtual size, not the display size.
            engine.CollisionManager = new CollisionManager(virtualSize);
            engine.MenuManager = new MenuManager();
            engine.StateManager = new StateManager();

            IGame game = new Game(engine);
            engine.Initialize(game);

            // The engine is shown as the root visual before Start is called.
            this.RootVisual = engine;

            engine.Start();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // BeginInvoke queues the report on the dispatcher to run after this handler
                // returns.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first, so the backslashes added by the later
                // replacements are not doubled again. Double quotes become single quotes, so they
                // cannot end the script string. "\r\n" is replaced before "\n" and "\r", so a CRLF
                // pair becomes a single \n sequence instead of two.
                errorMsg = errorMsg.Replace(@"\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (System.Exception)
            {
            }
        }
    }
}
