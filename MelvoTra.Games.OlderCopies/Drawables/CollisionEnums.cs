/*
 * Enums naming how collisions are managed and which shape represents a colliding object.
 */
namespace MelvoTra.Games.Drawables
{
  public enum CollisionManagement
  {
    Auto,
    Manual
  }

  public enum CollisionShapes
  {
    Sphere,
    SphereList,
    Rectangle,
    LineList
  }
}
