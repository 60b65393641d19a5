/*
 * Shapes demo game that shows one of each kind of sprite. The constructor stores the engine and
 * sets its content folder, background and diagnostics colours. LoadContent builds a text, an
 * image, a line list, two rectangles, a polygon and two ellipses, most of them centred
 * horizontally on the display's target width. Draw hands every sprite to the display on each
 * frame, so LoadContent must run before the first Draw. Update ends the game when Enter or F2 is
 * down.
 */
using MelvoTra.Games;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Inputs;

namespace Shapes
{
    public class Game : IGame
    {
        ISpriteShape _rect1, _rect2, _lineList, _polygon, _ellipse1, _ellipse2;
        ISpriteImage _image;
        ISpriteText _spriteText;
        IInputManager _previous;

        public Game(IGameEngine engine)
        {
            Engine = engine;
            // Set here so that LoadImage("Ball") in LoadContent looks the image up under the
            // "Content" folder.
            Engine.ContentManager.ContentLocation = "Content";
            Engine.Display.BackgroundColor = Color.Navy;
            Engine.EnableDiagnostics = true;
            Engine.DiagnosticsFontColor = Color.Blue;
        }
        #region IGame Members

        public void Initialize()
        {

        }

        public void BeginRun()
        {

        }


        public void CreateMenus()
        {
            Engine.InputManager.RightSoftButton = "Exit";
            Engine.InputManager.SoftMenuFontColor = Color.White;
        }

        public void LoadContent()
        {
            _spriteText = Engine.AssetFactory.CreateText();
            _spriteText.Font = Engine.DefaultFont;
            _spriteText.Origin = Origin.CenterTop;
            // Half the target width centres the sprite; with a CenterTop origin on a 240-wide
            // target, the top centre of the text sits at (120, 5).
            _spriteText.Position = new PointF(Engine.Display.TargetSize.Width / 2, 5);
            _spriteText.Text = "Hello MelvoTraGF";
            _spriteText.ForeColor = Color.White;

            _image = Engine.ContentManager.LoadImage("Ball");
            _image.Position = new PointF(Engine.Display.TargetSize.Width / 2, 30);
            _image.ColorKey = Color.White;

            _lineList = Engine.AssetFactory.CreateLineList();
            _lineList.Origin = Origin.CenterTop;
            _lineList.Position = new PointF(Engine.Display.TargetSize.Width / 2, 60);
            // These points are relative to Position and span 0 to 75 in x and 0 to 40 in y.
            _lineList.AddPoint(new Location(0, 0));
            _lineList.AddPoint(new Location(20, 20));
            _lineList.AddPoint(new Location(75, 30));
            _lineList.AddPoint(new Location(72, 40));
            _lineList.AddPoint(new Location(15, 40));
            _lineList.BorderColor = Color.Yellow;
            _lineList.BorderWidth = 6;
            // Called only after the last point is added, so the bounds cover every point.
            _lineList.CalcBoundingRect();

            _rect1 = Engine.AssetFactory.CreateRectangle();
            // No Origin is set on either rectangle, so they use the default origin; they sit 25
            // apart and differ only in border width, 1 against 3.
            _rect1.Position = new PointF(Engine.Display.TargetSize.Width / 2, 100);
            _rect1.Size = new Size(120, 20);
            _rect1.BorderColor = Color.Yellow;
            _rect1.FillColor = Color.Red;
            _rect1.BorderWidth = 1;


            _rect2 = Engine.AssetFactory.CreateRectangle();
            _rect2.Position = new PointF(Engine.Display.TargetSize.Width / 2, 125);
            _rect2.Size = new Size(120, 20);
            _rect2.BorderColor = Color.Yellow;
            _rect2.FillColor = Color.Red;
            _rect2.BorderWidth = 3;

            _polygon = Engine.AssetFactory.CreatePolygon();
            // Placed at a fixed x of 70 rather than centred; its points span 0 to 100 by 0 to 75.
            _polygon.Position = new PointF(70, 140);
            _polygon.AddPoint(new Location(50, 0));
            _polygon.AddPoint(new Location(75, 25));
            _polygon.AddPoint(new Location(100, 25));
            _polygon.AddPoint(new Location(75, 50));
            _polygon.AddPoint(new Location(100, 75));
            _polygon.AddPoint(new Location(50, 50));
            _polygon.AddPoint(new Location(0, 75));
            _polygon.AddPoint(new Location(25, 50));
            _polygon.AddPoint(new Location(0, 25));
            _polygon.AddPoint(new Location(25, 25));
            // Repeats the first point, (50, 0), so the outline returns to its start.
            _polygon.AddPoint(new Location(50, 0));
            _polygon.FillColor = Color.SpringGreen;
            _polygon.BorderColor = Color.Yellow;
            _polygon.BorderWidth = 1;
            _polygon.CalcBoundingRect();

            _ellipse1 = Engine.AssetFactory.CreateEllipse();
            _ellipse1.Origin = Origin.CenterTop;
            _ellipse1.Position = new PointF(Engine.Display.TargetSize.Width / 2, 250);
            _ellipse1.Size = new Size(200, 30);
            _ellipse1.FillColor = Color.Blue;
            _ellipse1.BorderColor = Color.Yellow;
            _ellipse1.BorderWidth = 1;

            // Matches the first ellipse except for being 40 lower and having a border width of 3
            // instead of 1.
            _ellipse2 = Engine.AssetFactory.CreateEllipse();
            _ellipse2.Origin = Origin.CenterTop;
            _ellipse2.Position = new PointF(Engine.Display.TargetSize.Width / 2, 290);
            _ellipse2.Size = new Size(200, 30);
            _ellipse2.FillColor = Color.Blue;
            _ellipse2.BorderColor = Color.Yellow;
            _ellipse2.BorderWidth = 3;

        }

        public void Update(GameTime gameTime)
        {
            // Polled on every Update, so Exit is called as soon as either key is seen down.
            if (Engine.InputManager.IsKeyDown(Keys.Enter))
                Engine.Exit();
            if (Engine.InputManager.IsKeyDown(Keys.F2))
                Engine.Exit();

            _previous = Engine.InputManager;
        }

        public void Draw(GameTime gameTime)
        {
            // All eight sprites are added again on every frame.
            Engine.Display.Add(_spriteText);

            Engine.Display.Add(_rect1);
            Engine.Display.Add(_rect2);
            Engine.Display.Add(_lineList);
            Engine.Display.Add(_image);
            Engine.Display.Add(_ellipse1);
            Engine.Display.Add(_ellipse2);
            Engine.Display.Add(_polygon);
        }

        public bool CanExit()
        {
            // Always true.
            return true;
        }

        public IGameEngine Engine { get; set; }

        #endregion
    }
}
