using System;

using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games
{
    /// <summary>
    /// Describes the implementing class as having a display capability.
    /// </summary>
    public interface IDisplay : IDisposable
    {

        /// <summary>
        /// Holds flags from the Display constants; Any accepts every ratio.
        /// </summary>
        byte AspectRatio { get; set; }
        int DPI { get; set; }
        string Name { get; }
        Color BackgroundColor { get; set; }

        void Reset();
        /// <summary>
        /// Adds a drawable to the display's set of drawn items.
        /// </summary>
        void Add(IDrawable drawable);


        /// <summary>
        /// The Draw and Fill methods return the created sprite so callers can keep it and change it
        /// later.
        /// </summary>
        ISpriteLine DrawLine(Location start, Location end, Color color, int width);
        ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor);
        /// <summary>
        /// The Origin overloads say whether position or rect means the centre or the corner.
        /// </summary>
        ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor, Origin origin);
        ISpriteShape DrawRectangle(Rectangle rect, Color color, int width);
        ISpriteShape DrawRectangle(Rectangle rect, Color color, int width, Origin origin);
        ISpriteShape DrawCircle(PointF position, int radius, Color borderColor, int width);
        ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width);
        ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width, Origin origin);
        ISpriteShape FillCircle(PointF position, int radius, Color fillColor, Color borderColor, int width);

        /// <summary>
        /// These overloads draw a single sprite each, while the parameterless Render draws the
        /// whole display.
        /// </summary>
        void Render(ISpriteImage sprite);
        void Render(ISpriteText text);
        void Render(ISpriteShape shape);
        void Render(ISpriteLine line);

        /// <summary>
        /// Renders the display.
        /// </summary>
        void Render();

        /// <summary>
        /// Changes the display bounds. The engine's OnResize also takes a Size.
        /// </summary>
        void Resize(Size bounds);

        /// <summary>
        /// Gets the size of the current display target.
        /// </summary>
        /// <value>A Size object that represents the current size of the display target.</value>
        Size Size { get; }

        /// <summary>
        /// Gets the target work drawing size.
        /// </summary>
        /// <value>Size containing the target work drawing size.</value>
        Size TargetSize { get; }

        /// <summary>
        /// Gets the display scale factor
        /// </summary>
        /// <value>Vector2 containing the scale factor</value>
        Vector2 ScaleFactor { get; }
    }
}
