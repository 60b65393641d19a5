/*
 * A starter game that sets where content is loaded from, colors the background, labels the right
 * soft button "Exit" and closes the engine when that button is pressed. Each frame it draws a
 * greeting centered near the top of the target area.
 */
using MelvoTra.Games;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Inputs;

namespace $projectnamespace$
{
    /// <summary>
    /// The game: shows its name and exits on the right soft button.
    /// </summary>
    public class Game : IGame
    {
        /// <summary>
        /// Key snapshot from the previous Update; it is null on the first call.
        /// </summary>
        private IInputManager _previous;

        public Game(IGameEngine engine)
        {
            Engine = engine;
            Engine.ContentManager.ContentLocation = "Content";
        }

        public IGameEngine Engine { get; set; }

        public void Initialize()
        {
            Engine.Display.BackgroundColor = Color.CornFlowerBlue;
            Engine.InputManager.SoftMenuFontColor = Color.White;
            Engine.InputManager.RightSoftButton = "Exit";
        }

        public void BeginRun()
        {
        }

        public void CreateMenus()
        {
        }

        public void LoadContent()
        {
        }

        public void Update(GameTime gameTime)
        {
            // F2 is the right soft button labelled "Exit" above; the check is made against the
            // previous frame's snapshot.
            if (Engine.InputManager.WasPressed(_previous, Keys.F2))
                Engine.Exit();
            // The snapshot is taken after the check, so the next frame compares against this
            // frame's keys.
            _previous = Engine.InputManager.GetKeysState();
        }

        public void Draw(GameTime gameTime)
        {
            // Half the target width with Origin.Center centers the text: a 240-wide target gives x
            // = 120.
            Engine.Display.DrawText(new PointF(Engine.Display.TargetSize.Width / 2, 50), "Hello $projectnamespace$", Engine.DefaultFont, Color.White, Origin.Center);
        }

        public bool CanExit()
        {
            return true;
        }
    }
}
