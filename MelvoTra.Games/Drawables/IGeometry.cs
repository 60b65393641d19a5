/*
 * Describes a shape's geometry as a point list, a shape type and a radius.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Drawables
{
    public interface IGeometry 
    {
        List<Vector2> Points { get; }
        ShapeType ShapeType { get; set; }
        float Radius { get; set; }
    }
}
