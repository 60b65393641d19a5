using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using MelvoTra.Games.Silverlight.GameEngine;

namespace Touch.Silverlight {
	public partial class App : Application {

		public App() {

			// Standard Silverlight initialization
			this.Startup += this.Application_Startup;
			this.Exit += this.Application_Exit;
			this.UnhandledException += this.Application_UnhandledException;

			InitializeComponent();
		}

		private void Application_Startup(object sender, StartupEventArgs e) {

			// Create the game engine and your game
			GameEngine gameEngine = new GameEngine();
            MelvoTra.Games.Size viewport = new MelvoTra.Games.Size(240, 320);
            gameEngine.Width = 480;
            gameEngine.Height = 640;

            // The display size is taken from the engine size just set, 480 by 640, while the
            // viewport and collision bounds use 240 by 320, half in each direction.
            MelvoTra.Games.Size size = new MelvoTra.Games.Size((int)gameEngine.Width, (int)gameEngine.Height);


            gameEngine.Display = new MelvoTra.Games.Drawing.Silverlight.DisplayManager(gameEngine, viewport, size, 96);
            gameEngine.InputManager = new MelvoTra.Games.StandardInput.InputManager(gameEngine, gameEngine.Display);

            gameEngine.PhysicsManager = new MelvoTra.Games.StandardPhysics.PhysicsManager();
            gameEngine.CollisionManager = new MelvoTra.Games.StandardCollisions.CollisionManager(viewport);
            Game game = new Game(gameEngine);

            // The engine is initialized with the game before it becomes the root visual and before
            // the run loop starts.
            gameEngine.Initialize(game);

			// Initialize the root visual
			this.RootVisual = gameEngine;

            // Start the run loop
            gameEngine.Start();
		}

		private void Application_Exit(object sender, EventArgs e) {

		}

		private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {
			// If the app is running outside of the debugger then report the exception using
			// the browser's exception mechanism. On IE this will display it a yellow alert 
			// icon in the status bar and Firefox will display a script error.
			if (!System.Diagnostics.Debugger.IsAttached) {

				// NOTE: This will allow the application to continue running after an exception has been thrown
				// but not handled. 
				// For production applications this error handling should be replaced with something that will 
				// report the error to the website and stop the application.
				e.Handled = true;
				// Reporting is queued on the dispatcher rather than done inside the handler; the
				// handler only marks the exception handled.
				Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
			}
		}
		private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e) {
			// Any failure while reporting, including a missing or failing browser call, is
			// swallowed so reporting never raises a second unhandled exception.
			try {
				string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
				// Escapes backslashes first so the later steps add none that get doubled; double
				// quotes become single quotes so the text cannot close the JavaScript string
				// literal it is placed in.
				errorMsg = errorMsg.Replace(@"\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n");

				System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
			}
			catch (Exception) {
			}
		}
	}
}
