using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MelvoTra.Games;
using MelvoTra.Games.Drawables;

namespace Images
{
    /// <summary>
    /// The engine calls these members itself; this class only supplies the game behaviour.
    /// </summary>
    public class Game : IGame
    {
        /// <summary>
        /// Helper image for displaying "Hello MelvoTraGF" on our screen.
        /// </summary>
        private ISpriteImage _helloMelvoTraGFImage;
        /// <summary>
        /// Holds the key state from the previous frame, so Update can tell a new press from a key
        /// held down. It is null until the first Update.
        /// </summary>
        MelvoTra.Games.Inputs.IInputManager _previous;

        /// <summary>
        /// The game engine that runs the game.
        /// </summary>
        public IGameEngine Engine { get; set; }

        /// <summary>
        /// Initializes the Game class to be used by the game engine in its default configuration.
        /// </summary>
        /// <param name="engine">The game engine required to access every object in the engine.</param>
        public Game(IGameEngine engine)
        {
            this.Engine = engine;
            // This must be set before LoadContent runs, because image names are looked up relative
            // to this folder.
            this.Engine.ContentManager.ContentLocation = "Content";
        }

        /// <summary>
        /// Initializes the game engine and the resources outside of what the content file loads.
        /// </summary>
        public void Initialize()
        {            
            // Set our background color to the typical GF blue.
            Engine.Display.BackgroundColor = MelvoTra.Games.Color.CornFlowerBlue;

            Engine.InputManager.MenuBarBackgroundColor = MelvoTra.Games.Color.Black;
            Engine.InputManager.SoftMenuFontColor = MelvoTra.Games.Color.White;
            // The right soft button is labelled "Exit"; Update checks Keys.F2 as the key that
            // triggers it.
            Engine.InputManager.RightSoftButton = "Exit";
        }

        /// <summary>
        /// This method is where you would display any introductory content.
        /// </summary>
        public void BeginRun()
        {
        }

        /// <summary>
        /// This method is where you would set any on screen menu options.
        /// </summary>
        public void CreateMenus()
        {
        }

        /// <summary>
        /// Loads up our helper image for displaying "Hello MelvoTraGF" on our screen.
        /// </summary>
        public void LoadContent()
        {
            _helloMelvoTraGFImage = Engine.ContentManager.LoadImage("HelloMelvoTraGF");
            // White pixels in the image are drawn as transparent.
            _helloMelvoTraGFImage.ColorKey = MelvoTra.Games.Color.White;
            _helloMelvoTraGFImage.Origin = MelvoTra.Games.Drawables.Origin.TopCenter;
            // Because the origin is TopCenter, an x of half the target width centres the image
            // horizontally. With a 240 wide target, it sits at x 120, 100 pixels down.
            _helloMelvoTraGFImage.Position = new PointF(Engine.Display.TargetSize.Width / 2, 100);
        }

        /// <summary>
        /// This method is where you would place the code to update the state of the game as it runs. 
        /// Right now we only capture the right soft button key and exit the game when it's pressed.
        /// </summary>
        /// <param name="gameTime">The time which has elapsed since the last call to Update.</param>
        public void Update(GameTime gameTime)
        {
            // If the right soft key is pressed, exit.
            if (Engine.InputManager.WasPressed(_previous, Keys.F2))
                Engine.Exit();

            // The state is captured after the check, so on the next frame WasPressed compares
            // against this frame.
            _previous = Engine.InputManager.GetKeysState();
        }

        /// <summary>
        /// This method is where you would place the code to draw the game. It would likely call
        /// the scene manager to draw the objects in the current scene.
        /// </summary>
        /// <param name="gameTime">The time which has elapsed since the last call to Draw.</param>
        public void Draw(GameTime gameTime)
        {
            // The display clears its drawables after each frame, so the image is added on every
            // Draw call.
            Engine.Display.Add(_helloMelvoTraGFImage);
        }

        /// <summary>
        /// If at any time you wish to ask permission before exiting your game this is where you would put
        /// the code to allow that to happen. By default we don't ask permission to exit, and this method 
        /// always returns true.
        /// </summary>
        /// <returns>True, if it's ok to exit; otherwise, false.</returns>
        public bool CanExit()
        {
            // Returning true lets Engine.Exit in Update close the game without asking first.
            return true;
        }
    }
}
