using System;
using System.Windows;
using System.Diagnostics;
using MelvoTra.Games.Drawing.Silverlight;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardInput;
using MelvoTra.Games.StandardPhysics;


using System.Windows.Browser;

namespace MelvoTra.Games.SilverlightHost
{
    public partial class App : Application
    {

        public App()
        {

            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The game draws in a 240x320 target space while the control is 480x640, so the
            // display manager scales each target unit to two pixels on screen.
            MelvoTra.Games.Silverlight.GameEngine.GameEngine engine = new MelvoTra.Games.Silverlight.GameEngine.GameEngine();
            Size targetDisplay = new Size(240, 320);
                       
            engine.Width = 480;
            engine.Height = 640;
            Size targetControlSize = new Size((int)engine.Width, (int)engine.Height);
            
            // The display is built from both sizes, so the canvas Width and Height must already be
            // set when this runs.
            engine.Display = new DisplayManager(engine, targetDisplay, targetControlSize, 96);
            engine.InputManager = new InputManager(engine, engine.Display);
            engine.PhysicsManager = new PhysicsManager();
            engine.CollisionManager = new CollisionManager(targetDisplay);

            Shapes.Game game = new Shapes.Game(engine);

            // Managers are assigned before Initialize so the game and engine find them in place;
            // the game itself was built with the engine, so its constructor must only touch parts
            // already set.
            engine.Initialize(game);

            // The canvas becomes the visible root before Start, so the first frame draws into the
            // page.
            this.RootVisual = engine;

            engine.Start();
       }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // Reporting is deferred to the dispatcher so the script call runs outside the
                // failing handler.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first, then double quotes become single quotes and line
                // breaks become \n, so the text stays inside one JavaScript string literal.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                // Any failure while reporting is swallowed so error reporting never raises a
                // second unhandled error.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
