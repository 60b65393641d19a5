/*
 * ShapeType names the drawn form, and ISpriteShape holds the shape's rectangle, colors, border,
 * geometry, point list and optional texture, with a method to recompute its bounding rectangle.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Drawables
{
    public enum ShapeType
    {
        Ellipse,
        Rectangle,
        Polygon,
        LineList,
        /// <summary>
        /// Circle shares Ellipse's value.
        /// </summary>
        Circle = Ellipse
    }

    public interface ISpriteShape : ISprite
    {
        ShapeType ShapeType { get; set; }

        Rectangle Rect { get; set; }

        Color FillColor { get; set; }
        Color BorderColor { get; set; }
        int BorderWidth { get; set; }
        IGeometry Shape { get; set; }

        List<Location> Points { get; set; }

        void CalcBoundingRect();

        void AddPoint(Location point);

        ITexture Texture { get; set; }
        void SetTexture(IContentManager contentManager, string name);
    }
}
