/*
 * Declares a filled, bordered shape sprite built from a point list or a geometry, optionally
 * textured from content by name, with CalcBoundingRect to compute its bounds.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Drawables
{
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
