/*
 * Enum of the outline kinds a shape or geometry can take.
 */
namespace MelvoTra.Games.Drawables
{
  public enum ShapeType
  {
    Ellipse,
    Rectangle,
    Polygon,
    LineList
  }
}
