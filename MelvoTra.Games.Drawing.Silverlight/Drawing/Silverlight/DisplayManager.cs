/*
 * Collects drawables for a Silverlight Canvas and redraws them on demand. The Draw and Fill
 * methods build Silverlight-backed sprites through the SpriteLine, SpriteShape and SpriteText
 * factories, passing ScaleFactor so game coordinates map onto the actual canvas size. Each sprite
 * they build is recorded both in the draw list and in the list of objects this manager disposes.
 * Render() clears the canvas and asks each visible drawable to render itself; shapes and text call
 * back into the typed Render overloads, which add the prepared element to the canvas. Reset, Add
 * and Render take turns through one wait handle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;
using MelvoTra.Games.Silverlight.Drawing.Drawables;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Drawing.Silverlight
{
    public class DisplayManager : IDisplay, IDisposable
    {
        /// <summary>
        /// Canvas whose Children are rebuilt from scratch on every Render().
        /// </summary>
        private Canvas _host;
        /// <summary>
        /// Gate around _sprites. It is created signalled, so the first WaitOne passes; WaitOne
        /// closes it and Set reopens it, letting only one of Reset, Add or Render run at a time.
        /// </summary>
        private AutoResetEvent _listAccess;
        /// <summary>
        /// Everything Render() draws, in insertion order; elements added later land later in the
        /// canvas's Children and so appear above earlier ones.
        /// </summary>
        private List<MelvoTra.Games.Drawables.IDrawable> _sprites;
        /// <summary>
        /// Sprites this manager created itself through the Draw and Fill methods; only these are
        /// disposed by Reset.
        /// </summary>
        private List<IDrawable> _tempObjects;

        public DisplayManager(Canvas control, Size targetSize, Size actualSize, int dpi)
        {
            this.TargetSize = targetSize;
            this.Size = actualSize;
            ScaleFactor = Vector2.One;
            _sprites = new List<IDrawable>();
            _tempObjects = new List<IDrawable>();
            _host = control;
            _listAccess = new AutoResetEvent(true);
            // Per-axis ratio of actual to target size, computed in float; e.g. a 400x300 canvas
            // for an 800x600 game gives (0.5, 0.5), and a zero target width gives an infinite
            // factor.
            ScaleFactor = new Vector2((float)actualSize.Width / targetSize.Width, (float)actualSize.Height / targetSize.Height);
        }

        public Size Size { get; private set; }
        public Size TargetSize { get; private set; }
        public Vector2 ScaleFactor { get; private set; }
        public byte AspectRatio { get; set; }
        public int DPI { get; set; }
        public string Name { get { return "Silverlight Display Manager"; } }
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Resets a display and its content.
        /// </summary>
        public void Reset()
        {
            _listAccess.WaitOne();
            _sprites.Clear();
            // Drawables that came in through Add are only dropped from _sprites; just the ones
            // this manager created are disposed.
            foreach (IDrawable d in this._tempObjects)
                d.Dispose();
            _tempObjects.Clear();
            _listAccess.Set();
        }

        /// <summary>
        /// Add another Drawable
        /// </summary>
        public void Add(IDrawable drawable)
        {
            // Blocks while Reset or Render holds the gate, so a drawable added during a frame is
            // drawn from the next Render() on.
            _listAccess.WaitOne();
            _sprites.Add(drawable);
            _listAccess.Set();
        }

        /// <summary>
        /// Builds a line sprite and queues it in both lists, so it stays in the draw list until
        /// Reset disposes it; the text and shape methods below follow the same pattern.
        /// </summary>
        public MelvoTra.Games.Drawables.ISpriteLine DrawLine(Location start, Location end, Color color, int width)
        {
            var line = SpriteLine.CreateLine(start, end, ScaleFactor, color, width);
            _sprites.Add(line);
            _tempObjects.Add(line);
            return line;
        }

        /// <summary>
        /// Without an origin, text is placed from its top-left corner.
        /// </summary>
        public MelvoTra.Games.Drawables.ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor)
        {
            return DrawText(position, text, font, foreColor, Origin.TopLeft);
        }

        /// <summary>
        /// Places text relative to origin; with Origin.Center the factory offsets the block by half
        /// its measured size.
        /// </summary>
        public MelvoTra.Games.Drawables.ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor, Origin origin)
        {
            var spritetext = SpriteText.Create(position, ScaleFactor, text, font, foreColor, origin);
            _sprites.Add(spritetext);
            _tempObjects.Add(spritetext);
            return spritetext;
        }

        /// <summary>
        /// Outline only: the factory fills with Color.Transparent, which means no fill brush, and
        /// anchors the rectangle at its top-left.
        /// </summary>
        public MelvoTra.Games.Drawables.ISpriteShape DrawRectangle(Rectangle rect, Color color, int width)
        {
            var shape = SpriteShape.CreateRectangle(rect, ScaleFactor, color, width);
            _sprites.Add(shape);
            _tempObjects.Add(shape);
            return shape;
        }

        public MelvoTra.Games.Drawables.ISpriteShape DrawRectangle(Rectangle rect, Color color, int width, Origin origin)
        {
            var shape = SpriteShape.CreateRectangle(rect, ScaleFactor, color, width, origin);
            _sprites.Add(shape);
            _tempObjects.Add(shape);
            return shape;
        }

        /// <summary>
        /// Outline circle; the factory anchors it at its bounding box's top-left, so position is
        /// not the centre.
        /// </summary>
        public MelvoTra.Games.Drawables.ISpriteShape DrawCircle(PointF position, int radius, Color borderColor, int width)
        {
            var shape = SpriteShape.CreateCircle(position, ScaleFactor, radius, borderColor, width);
            _sprites.Add(shape);
            _tempObjects.Add(shape);
            return shape;
        }

        public MelvoTra.Games.Drawables.ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width)
        {
            var shape = SpriteShape.CreateRectangle(rect, ScaleFactor, fillColor, borderColor, width);
            _sprites.Add(shape);
            _tempObjects.Add(shape);
            return shape;
        }

        public MelvoTra.Games.Drawables.ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width, Origin origin)
        {
            var shape = SpriteShape.CreateRectangle(rect, ScaleFactor, fillColor, borderColor, width, origin);
            _sprites.Add(shape);
            _tempObjects.Add(shape);
            return shape;
        }

        public MelvoTra.Games.Drawables.ISpriteShape FillCircle(PointF position, int radius, Color fillColor, Color borderColor, int width)
        {
            // Origin.TopLeft is fixed here, so position is the top-left of the circle's bounding
            // box, not its centre.
            var shape = SpriteShape.CreateCircle(position, ScaleFactor, radius, fillColor, borderColor, width, Origin.TopLeft);
            _sprites.Add(shape);
            _tempObjects.Add(shape);
            return shape;
        }

        /// <summary>
        /// Callback from a sprite's own Render(IDisplay): the prepared Silverlight element in
        /// DrawInformation is appended to the canvas, on top of what is already there.
        /// </summary>
        public void Render(ISpriteImage sprite)
        {
            _host.Children.Add(sprite.DrawInformation as System.Windows.UIElement);
        }

        public void Render(ISpriteText text)
        {
            _host.Children.Add(text.DrawInformation as System.Windows.UIElement);
        }

        public void Render(ISpriteShape shape)
        {
            _host.Children.Add(shape.DrawInformation as System.Windows.UIElement);
        }

        public void Render(ISpriteLine line)
        {
            _host.Children.Add(line.DrawInformation as System.Windows.UIElement);
        }

        /// <summary>
        /// Draws one frame: with the gate held, it repaints the background, empties the canvas and
        /// re-adds each visible drawable in list order.
        /// </summary>
        public void Render()
        {
            _listAccess.WaitOne();
            // A new brush each frame picks up any BackgroundColor change since the last call.
            _host.Background = new SolidColorBrush(BackgroundColor.GetMediaColor());
            // Clearing first leaves only this frame's visible drawables; without it, elements
            // would pile up across frames.
            _host.Children.Clear();
            // Hidden drawables are skipped but stay in the list, so they reappear once IsVisible
            // turns true.
            foreach (Drawables.IDrawable d in _sprites)
                if (d.IsVisible)
                    d.Render(this);

            _listAccess.Set();
        }

        public void Resize(Size bounds)
        {
        }

        public void Dispose()
        {
        }


    }
}
