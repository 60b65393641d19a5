/*
 * Builds the game engine at startup, attaches its display, input, physics, collision, audio and
 * menu managers, hands it a Game, then makes the engine the root visual and starts it. When no
 * debugger is attached, an unhandled exception is marked handled and reported to the hosting page
 * as a JavaScript error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MelvoTra.Games;
using MelvoTra.Games.Drawing;
using MelvoTra.Games.Drawing.Silverlight;
using MelvoTra.Games.Silverlight.GameEngine;
using MelvoTra.Games.StandardAudio;
using MelvoTra.Games.Audio;

namespace Audio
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
      GameEngine engine = new GameEngine();

      // The logical size is 240x320, while the engine is 480x640, so the device size built below
      // is exactly twice the target in each dimension.
      MelvoTra.Games.Size targetSize = new MelvoTra.Games.Size(240, 320);

      engine.Width = 480;
      engine.Height = 640;

      // This reads Width and Height, so it must follow their assignment above or the device size
      // would not match.
      MelvoTra.Games.Size deviceSize = new MelvoTra.Games.Size((int)engine.Width, (int)engine.Height);

      engine.Display = new DisplayManager(engine, targetSize, deviceSize, 96);
      // The input manager receives engine.Display, so the display must be assigned first.
      engine.InputManager = new MelvoTra.Games.StandardInput.InputManager(engine, engine.Display);

      engine.PhysicsManager = new MelvoTra.Games.StandardPhysics.PhysicsManager();
      // The collision manager gets the logical target size, not the doubled device size.
      engine.CollisionManager = new MelvoTra.Games.StandardCollisions.CollisionManager(targetSize);
      engine.AudioManager = new MelvoTra.Games.StandardAudio.AudioManager(engine);
      engine.MenuManager = new MelvoTra.Games.StandardMenus.MenuManager();

      Game game = new Game(engine);

      // Initialize runs only after every manager is assigned, and before the engine becomes the
      // root visual and is started.
      engine.Initialize(game);

      this.RootVisual = engine;

      engine.Start();
    }

    private void Application_Exit(object sender, EventArgs e)
    {
    }

    private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
    {
      // If the app is running outside of the debugger then report the exception using
      // the browser's exception mechanism.
      if (!System.Diagnostics.Debugger.IsAttached)
      {
        e.Handled = true;
        // Reporting is deferred onto the dispatcher rather than done inside the handler.
        Deployment.Current.Dispatcher.BeginInvoke(delegate() { ReportErrorToDOM(e); });
      }
    }
    private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
    {
      try
      {
        string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
        // Double quotes become single quotes and CRLF becomes a literal backslash-n, so the text
        // can sit inside the double-quoted JavaScript string built below.
        errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

        // Any exception raised while building or evaluating this script is caught and ignored, so
        // reporting cannot throw again.
        System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
      }
      catch (Exception)
      {
      }
    }
  }
}
