/*
 * Declares placement state: position and size in both scaled and unscaled forms, a bounding
 * rectangle, velocity and the physics manager tied to the object.
 */
using MelvoTra.Games.Physics;

namespace MelvoTra.Games.Drawables
{

  public enum Origin
  {
    Center,
    TopLeft
  }

  public interface IPositionable
  {
    Origin Origin { get; set; }

    void Move(Vector2 moveBy);

    bool IsVisible { get; set; }
    PointF LastPosition { get; set; }
    GameTime LastUpdated { get; set; }

    PointF Position { get; set; }
    PointF UnscaledPosition { get; set; }

    Size Size { get; set; }
    Size UnscaledSize { get; set; }
    Rectangle BoundingRect { get; }

    Vector2 Velocity { get; set; }
    IPhysicsManager PhysicsManager { get; set; }
  }
}
