using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using MelvoTra.Games;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.StandardCollisions;
using MelvoTra.Games.StandardPhysics;
using MelvoTra.Games.StandardAudio;
using System.Windows.Browser;
using System.Windows.Threading;
using MelvoTra.Games.StandardMenus;
using MelvoTra.Games.Menus;
using MelvoTra.Games.Silverlight;
using MelvoTra.Games.Drawing.Silverlight;
using MelvoTra.Games.Silverlight.GameEngine;
using MelvoTra.Games.StandardInput;

namespace Gravity
{
	public partial class App : Application
	{
		public App()
		{
			// Handlers are attached before InitializeComponent so that an exception thrown while
			// loading the XAML still reaches Application_UnhandledException.
			this.Startup += this.Application_Startup;
			this.Exit += this.Application_Exit;
			this.UnhandledException += this.Application_UnhandledException;

			this.InitializeComponent();
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			GameEngine gameEngine = new GameEngine();
			
			// Game code lays out on a 240x320 target while the control is 480x640, so the display
			// manager scales each axis by 2 (a point at x 120 lands at 240).
			MelvoTra.Games.Size target = new MelvoTra.Games.Size(240, 320);

			gameEngine.Width = 480;
			gameEngine.Height = 640;

			MelvoTra.Games.Size actual = new MelvoTra.Games.Size((int)gameEngine.Width, (int)gameEngine.Height);

			gameEngine.Display = new DisplayManager(gameEngine, target, actual, 96);
			gameEngine.InputManager = new MelvoTra.Games.StandardInput.InputManager(gameEngine, gameEngine.Display);
			gameEngine.PhysicsManager = new PhysicsManager();
			// Collision bounds come from the target size, not the doubled control size, matching
			// the coordinates the game uses.
			gameEngine.CollisionManager = new CollisionManager(target);
			gameEngine.AudioManager = new AudioManager(gameEngine);
			gameEngine.MenuManager = new MenuManager();

			IGame game = new Game(gameEngine);
			gameEngine.Initialize(game);

			// The engine must be initialized with the game before it becomes the root visual and
			// is started.
			this.RootVisual = gameEngine;

			gameEngine.Start();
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
				// Reporting is deferred to the dispatcher so the browser error is raised after
				// this handler returns.
				Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
			}
		}
		private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
		{
			try
			{
				string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
				// Double quotes and CRLF pairs are replaced so the message stays inside the
				// JavaScript string literal passed to Eval.
				errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

				// Eval throws a script error in the page; any failure here is swallowed since
				// there is nowhere else to report it.
				HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
			}
			catch (Exception)
			{
			}
		}
	}
}
