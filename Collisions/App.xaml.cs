using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Browser;
using MelvoTra.Games.Silverlight.GameEngine;
using MelvoTra.Games.Silverlight;

namespace Collisions
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MelvoTra.Games.Silverlight.GameEngine.GameEngine engine = new MelvoTra.Games.Silverlight.GameEngine.GameEngine();
            
            MelvoTra.Games.Size baseSize = new MelvoTra.Games.Size(240, 320);
            // The engine runs at twice the 240x320 base size; the display manager scales between
            // the two, so sprites and positions stay in base coordinates.
            engine.Width = 2 * baseSize.Width;
            engine.Height = 2 * baseSize.Height;
            MelvoTra.Games.Size currentSize = new MelvoTra.Games.Size((int)engine.Width, (int)engine.Height);
            engine.Display = new MelvoTra.Games.Drawing.Silverlight.DisplayManager(engine, baseSize, currentSize, 96);
            engine.InputManager = new MelvoTra.Games.StandardInput.InputManager(engine, engine.Display);
            engine.PhysicsManager = new MelvoTra.Games.StandardPhysics.PhysicsManager();
            // Collision bounds use the base size, not the doubled engine size.
            engine.CollisionManager = new MelvoTra.Games.StandardCollisions.CollisionManager(baseSize);
            engine.AudioManager = new MelvoTra.Games.StandardAudio.AudioManager(engine);
            engine.MenuManager = new MelvoTra.Games.StandardMenus.MenuManager();
            
            Game game = new Game(engine);

            // Every manager must be assigned before Initialize, since the game reaches them
            // through the engine from its constructor onward.
            engine.Initialize(game);

            // Load the main visual element of the application
            this.RootVisual = engine;

            engine.Start();


        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        // Code to execute if a Silverlight application in unhandled exception is thrown during the execution of the application
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                e.Handled = true;
                // Reporting is deferred to the dispatcher so the handler returns first and the
                // page script runs outside the failing call.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first, then quotes and line breaks are replaced, so the
                // text can sit inside the double-quoted script literal without ending it early.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                // Eval throws the error in the page so the browser shows it as a script error; any
                // failure here is swallowed so reporting never raises a second unhandled
                // exception.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
