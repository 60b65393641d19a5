/*
 * Loads one sound named "Blip" from the Content folder. It plays the sound on the left soft
 * button, exits on the right one and draws a greeting near the top of the screen. Each Update
 * compares input against the key state it saved on the previous frame.
 */
using MelvoTra.Games;
using MelvoTra.Games.Menus;

using MelvoTra.Games.Drawables;
using MelvoTra.Games.Inputs;
using MelvoTra.Games.Audio;
using MelvoTra.Games.StandardAudio;

namespace Audio
{
  public class Game : IGame
  {

    #region Variables

    public IGameAudio _audio;

    /// <summary>
    /// Holds the key state from the end of the previous Update. It is null until the first Update
    /// completes.
    /// </summary>
    private IInputManager _previous;

    #endregion Variables

    #region Properties

    public IGameEngine Engine { get; set; }

    #endregion Properties

    #region Initialization

    public Game(IGameEngine engine)
    {
      Engine = engine;

      // Set in the constructor so it is in place before any later load through the content
      // manager.
      Engine.ContentManager.ContentLocation = @"Content";
    }

    public void Initialize()
    {
      //Change colour of Display
      Engine.Display.BackgroundColor = Color.CornFlowerBlue;

      //Change colour of SoftMenu Font
      Engine.InputManager.SoftMenuFontColor = Color.White;

      //Configure Soft Menu
      Engine.InputManager.RightSoftButton = "Exit";
      Engine.InputManager.LeftSoftButton = "Play Audio";
    }

    public void BeginRun()
    {
    }

    public void CreateMenus()
    {
    }

    public void LoadContent()
    {
      // _audio stays null until this runs, and Update calls Play on it.
      _audio = Engine.ContentManager.LoadAudio(@"Blip");
    }

    #endregion Initialization

    #region Update and Draw

    public void Update(GameTime gameTime)
    {
      if (Engine.InputManager.WasPressed(_previous, Keys.SoftButtonLeft))
        _audio.Play();

      //Exits game
      if (Engine.InputManager.WasPressed(_previous, Keys.SoftButtonRight))
        Engine.Exit();

      // Taken after both checks, so the next frame's WasPressed calls compare against this frame's
      // state.
      _previous = Engine.InputManager.GetKeysState();
    }

    /// <summary>
    /// With the 240-wide target set at startup, the text is centred at x = 120, y = 50.
    /// </summary>
    public void Draw(GameTime gameTime)
    {
      //Write text, middle, near top
      Engine.Display.DrawText(new PointF(Engine.Display.TargetSize.Width / 2, 50),
          "Hello MelvoTra", Engine.DefaultFont, Color.Yellow, Origin.Middle);
    }

    #endregion Update and Draw

    #region Optional Methods

    /// <summary>
    /// Returns true in every case.
    /// </summary>
    public bool CanExit()
    {
      return true;
    }

    #endregion Optional Methods
  }
}
