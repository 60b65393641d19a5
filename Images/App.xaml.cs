using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MelvoTra.Games;

namespace Images
{
    public partial class App : Application
    {
        /// <summary>
        /// Initializes the Silverlight Application from GameProject class template for C#.
        /// </summary>
        public App()
        {
            // Handlers are attached before InitializeComponent so that a failure while loading the
            // XAML still reaches the unhandled error handler.
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        /// <summary>
        /// Creates new game engine and driver on Silverlight plugin start.
        /// </summary>
        /// <param name="sender">Application start sender.</param>
        /// <param name="e">Parameter-less argument.</param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Build the game engine based on platform-specific dependencies.
            var engine = new MelvoTra.Games.Silverlight.GameEngine.GameEngine();
            // The game logic and collision space use 240 by 320, while the display may scale up to
            // the 480 by 640 engine size, which is twice each side.
            var initialSize = new MelvoTra.Games.Size(240, 320);

            engine.Width = 480;
            engine.Height = 640;
            var maxSize = new MelvoTra.Games.Size((int)engine.Width, (int)engine.Height);

            // Order matters here: the input manager takes the display, so the display has to be
            // assigned first. 96 is the screen's dots per inch.
            engine.Display = new MelvoTra.Games.Drawing.Silverlight.DisplayManager(engine, initialSize, maxSize, 96);
            engine.InputManager = new MelvoTra.Games.StandardInput.InputManager(engine, engine.Display);
            engine.PhysicsManager = new MelvoTra.Games.StandardPhysics.PhysicsManager();
            engine.CollisionManager = new MelvoTra.Games.StandardCollisions.CollisionManager(initialSize);

            // Build our game.
            var game = new Game(engine);

            // Initialize the engine before running.
            engine.Initialize(game);

            // The engine becomes the visible root before Start, so the first frame has a surface
            // to draw on.
            this.RootVisual = engine;
            engine.Start();
        }

        /// <summary>
        /// Handles the Silverlight plugin exit.
        /// </summary>
        /// <param name="sender">Application exit sender.</param>
        /// <param name="e">Parameter-less argument.</param>
        private void Application_Exit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends an unhandled error from Silverlight plugin to the web page.
        /// </summary>
        /// <param name="sender">Application level unhandled error sender.</param>
        /// <param name="e">Application level unhandled error argument.</param>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // a JavaScript exception.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown.
                e.Handled = true;
                // The report is queued on the dispatcher rather than run inline, so the page is
                // called once the current error handling has unwound.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { this.ReportErrorToDOM(e); });
            }
        }

        /// <summary>
        /// Opens an alert box and logs the exception.
        /// </summary>
        /// <param name="e">Application level unhandled error argument.</param>
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Failures while reporting are swallowed, because an exception thrown here would come
            // straight back into the unhandled error handler.
            try
            {
                var errBuff = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first so that the escapes added next are not doubled
                // again. Double quotes become single quotes and every line break becomes a literal
                // \n, which keeps the text inside one JavaScript string literal.
                errBuff = errBuff.Replace(@"\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errBuff + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
