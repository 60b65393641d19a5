/*
 * Keeps the list of things to draw in one frame and turns each kind of drawable into
 * System.Drawing calls on a back buffer. Lasting drawables come in through Add and one-frame ones
 * through the Draw and Fill helpers, which go through AddTemporary; Reset empties both lists.
 * Render() walks the list, and each visible drawable calls back into the Render overload for its
 * own kind, which places it with ScreenRect. The shared lists are changed and walked only while
 * holding _access, so a drawable's Render must not call Add or a Draw method, or its thread waits
 * on itself.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.WM5.Drawables;
using Color = MelvoTra.Games.Color;
using IDrawable = MelvoTra.Games.Drawables.IDrawable;
using PointF = MelvoTra.Games.PointF;
using Rectangle = MelvoTra.Games.Rectangle;
using Size = MelvoTra.Games.Size;

namespace MelvoTra.Games.WM5
{
    /// <summary>
    /// Draws the engine's drawables onto the game form with System.Drawing. A frame is drawn into a
    /// back buffer the size of the form, and Render copies the finished frame to the form.
    /// Positions and sizes of the drawables are already scaled to the form by ScaleFactor.
    /// </summary>
    public class DisplayManager : IDisplay
    {
        private Form _form;
        private Bitmap _buffer;
        private Graphics _graphics;
        /// <summary>
        /// Used as a lock: it starts signalled, WaitOne takes it and resets it, Set gives it back,
        /// so one thread at a time passes.
        /// </summary>
        private AutoResetEvent _access;
        private List<IDrawable> _sprites;
        /// <summary>
        /// Holds only the drawables made by the Draw and Fill helpers; they are also in _sprites,
        /// and Reset disposes them.
        /// </summary>
        private List<IDrawable> _tempObjects;

        /// <summary>
        /// The target size is the size the game is written for; the form's client area is the real
        /// screen, e.g. target 240x320 on a 480x640 form gives a ScaleFactor of (2, 2).
        /// </summary>
        public DisplayManager(Form form, Size targetSize)
        {
            _form = form;
            TargetSize = targetSize;
            Size = new Size(form.ClientSize.Width, form.ClientSize.Height);
            // Float division keeps fractions, so a 480-wide form for a 320-wide target gives an X
            // factor of 1.5.
            ScaleFactor = new Vector2((float)Size.Width / targetSize.Width, (float)Size.Height / targetSize.Height);
            _buffer = new Bitmap(Size.Width, Size.Height);
            _graphics = Graphics.FromImage(_buffer);
            _access = new AutoResetEvent(true);
            _sprites = new List<IDrawable>();
            _tempObjects = new List<IDrawable>();
            BackgroundColor = Color.Black;
        }

        public Size Size { get; private set; }
        public Size TargetSize { get; private set; }
        public Vector2 ScaleFactor { get; private set; }
        public byte AspectRatio { get; set; }
        public int DPI { get; set; }
        public string Name { get { return "WM5 Display Manager"; } }
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Empties the frame; drawables made by the Draw and Fill calls last one frame.
        /// </summary>
        public void Reset()
        {
            _access.WaitOne();
            _sprites.Clear();
            // The one-frame drawables are disposed before the lists are cleared.
            foreach (IDrawable d in _tempObjects)
                d.Dispose();
            _tempObjects.Clear();
            _access.Set();
        }

        public void Add(IDrawable drawable)
        {
            _access.WaitOne();
            _sprites.Add(drawable);
            _access.Set();
        }

        /// <summary>
        /// Returns its argument typed as given, so each Draw and Fill helper can hand back its own
        /// interface type.
        /// </summary>
        private T AddTemporary<T>(T drawable) where T : IDrawable
        {
            _access.WaitOne();
            _sprites.Add(drawable);
            _tempObjects.Add(drawable);
            _access.Set();
            return drawable;
        }

        public ISpriteLine DrawLine(Location start, Location end, Color color, int width)
        {
            // Scale is set first, because Start and End are scaled as they are set.
            var line = new Line { Scale = ScaleFactor, LineColor = color, Width = width };
            line.Start = start;
            line.End = end;
            return AddTemporary(line);
        }

        public ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor)
        {
            return DrawText(position, text, font, foreColor, Origin.TopLeft);
        }

        public ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor, Origin origin)
        {
            return AddTemporary(new Text { Scale = ScaleFactor, Position = position, Text = text, Font = font, ForeColor = foreColor, Origin = origin });
        }

        public ISpriteShape DrawRectangle(Rectangle rect, Color color, int width)
        {
            return DrawRectangle(rect, color, width, Origin.TopLeft);
        }

        public ISpriteShape DrawRectangle(Rectangle rect, Color color, int width, Origin origin)
        {
            // A transparent fill leaves only the border, so drawing is filling with no visible
            // inside.
            return FillRectangle(rect, Color.Transparent, color, width, origin);
        }

        public ISpriteShape DrawCircle(PointF position, int radius, Color borderColor, int width)
        {
            return FillCircle(position, radius, Color.Transparent, borderColor, width);
        }

        public ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width)
        {
            return FillRectangle(rect, fillColor, borderColor, width, Origin.TopLeft);
        }

        public ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width, Origin origin)
        {
            return AddTemporary(new Drawables.Rectangle { Scale = ScaleFactor, Origin = origin, Position = new PointF(rect.X, rect.Y), Size = rect.Size, FillColor = fillColor, BorderColor = borderColor, BorderWidth = width });
        }

        public ISpriteShape FillCircle(PointF position, int radius, Color fillColor, Color borderColor, int width)
        {
            // Origin.Center makes position the middle; radius 10 gives a 20x20 ellipse spanning 10
            // either side of it.
            return AddTemporary(new Ellipse { Scale = ScaleFactor, Origin = Origin.Center, Position = position, Size = new Size(radius * 2, radius * 2), FillColor = fillColor, BorderColor = borderColor, BorderWidth = width });
        }

        public void Render(ISpriteImage sprite)
        {
            // The texture is chosen by ImageIndex, and its TextureInformation must be a Bitmap or
            // the cast throws.
            var bitmap = (Bitmap)sprite.TextureList[sprite.ImageIndex].TextureInformation;
            var dest = ScreenRect(sprite, sprite.Size);
            if (sprite.ColorKey == Color.Transparent)
            {
                _graphics.DrawImage(bitmap, dest);
                return;
            }
            // Pixels of the ColorKey are left out, so the background shows through them.
            using (var attributes = new ImageAttributes())
            {
                // The same colour is the low and high bound, so only that exact colour is left
                // out.
                attributes.SetColorKey(ToDrawing(sprite.ColorKey), ToDrawing(sprite.ColorKey));
                _graphics.DrawImage(bitmap, dest, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        public void Render(ISpriteText text)
        {
            using (var font = CreateFont(text.Font))
            using (var brush = new SolidBrush(ToDrawing(text.ForeColor)))
            {
                // Measured with the scaled font, so with Origin.Center text 60 wide starts 30 left
                // of its position.
                var measured = _graphics.MeasureString(text.Text, font);
                var rect = ScreenRect(text, new Size(measured.Width, measured.Height));
                _graphics.DrawString(text.Text, font, brush, rect.X, rect.Y);
            }
        }

        public void Render(ISpriteShape shape)
        {
            // A shape given a texture is filled with it, tiled; otherwise with FillColor.
            using (Brush fill = shape.Texture != null ? (Brush)new TextureBrush((Image)shape.Texture.TextureInformation) : new SolidBrush(ToDrawing(shape.FillColor)))
            using (var pen = new Pen(ToDrawing(shape.BorderColor), shape.BorderWidth))
            {
                // ShapeType picks the GDI call; the fill brush is used for every case except
                // LineList.
                switch (shape.ShapeType)
                {
                    case ShapeType.Ellipse:
                        var ellipse = ScreenRect(shape, shape.Size);
                        _graphics.FillEllipse(fill, ellipse);
                        if (shape.BorderWidth > 0) _graphics.DrawEllipse(pen, ellipse);
                        break;
                    case ShapeType.Polygon:
                    case ShapeType.LineList:
                        // Points are offsets from Position, already scaled when they were added.
                        var origin = shape.Position.Point;
                        var points = shape.Points.Select(p => new Point(origin.X + p.X, origin.Y + p.Y)).ToArray();
                        // Fewer than two points draws nothing, for polygons and line lists alike.
                        if (points.Length < 2) break;
                        if (shape.ShapeType == ShapeType.LineList)
                        {
                            _graphics.DrawLines(pen, points);
                            break;
                        }
                        _graphics.FillPolygon(fill, points);
                        if (shape.BorderWidth > 0) _graphics.DrawPolygon(pen, points);
                        break;
                    // Rectangles and any other shape type are drawn as a rectangle of Size placed
                    // by Origin.
                    default:
                        var rect = ScreenRect(shape, shape.Size);
                        _graphics.FillRectangle(fill, rect);
                        if (shape.BorderWidth > 0) _graphics.DrawRectangle(pen, rect);
                        break;
                }
            }
        }

        public void Render(ISpriteLine line)
        {
            using (var pen = new Pen(ToDrawing(line.LineColor), line.Width))
                _graphics.DrawLine(pen, line.Start.X, line.Start.Y, line.End.X, line.End.Y);
        }

        /// <summary>
        /// Draws the frame into the back buffer over the background colour, then onto the form.
        /// </summary>
        public void Render()
        {
            _access.WaitOne();
            // Drawables are drawn in list order, so later ones paint over earlier ones.
            _graphics.Clear(ToDrawing(BackgroundColor));
            foreach (IDrawable d in _sprites)
                if (d.IsVisible)
                    d.Render(this);
            _access.Set();
            // The lock is released before copying to the form, so other threads can add drawables
            // while the copy runs; a closed form just drops the frame.
            if (_form.IsDisposed) return;
            using (var graphics = _form.CreateGraphics())
                graphics.DrawImageUnscaled(_buffer, 0, 0);
        }

        /// <summary>
        /// Nothing is resized here; Size, ScaleFactor and the buffer keep their constructor values.
        /// </summary>
        public void Resize(Size bounds)
        {
        }

        public void Dispose()
        {
            // Releases only the buffer and its Graphics; the form and the lists are left as they
            // are.
            _graphics.Dispose();
            _buffer.Dispose();
        }

        /// <summary>
        /// Screen rectangle of a drawable of the given size from its Position and Origin.
        /// </summary>
        private static System.Drawing.Rectangle ScreenRect(IPositionable drawable, Size size)
        {
            var position = drawable.Position.Point;
            switch (drawable.Origin)
            {
                case Origin.Center:
                    // Integer division: a width of 25 centred on X 100 starts at 100 - 12 = 88.
                    return new System.Drawing.Rectangle(position.X - size.Width / 2, position.Y - size.Height / 2, size.Width, size.Height);
                case Origin.TopCenter:
                    return new System.Drawing.Rectangle(position.X - size.Width / 2, position.Y, size.Width, size.Height);
                default:
                    return new System.Drawing.Rectangle(position.X, position.Y, size.Width, size.Height);
            }
        }

        private Font CreateFont(ISpriteFont font)
        {
            // A missing font or an empty name falls back to the generic sans serif family.
            string name = font == null || string.IsNullOrEmpty(font.Name) ? FontFamily.GenericSansSerif.Name : font.Name;
            // A missing font or a size of zero or less uses 10, which is then scaled by the Y
            // factor, so 10 at factor 2 becomes 20.
            float size = font == null || font.Size <= 0 ? 10 : font.Size;
            return new Font(name, size * ScaleFactor.Y, font != null && font.Bold ? FontStyle.Bold : FontStyle.Regular);
        }

        private static System.Drawing.Color ToDrawing(Color color)
        {
            // Copies the four channels one to one into a System.Drawing colour.
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// A straight line made by DrawLine.
        /// </summary>
        private class Line : SpriteLineBase
        {
            /// <summary>
            /// Sends the line back to the display's ISpriteLine overload, the same way the other
            /// drawables pick their overload.
            /// </summary>
            public override void Render(IDisplay display)
            {
                display.Render(this);
            }
        }
    }
}
