/*
 * Declares a physics body that combines position, rotation, scale and collision with mass, force,
 * gravity and an optional spring.
 */
using MelvoTra.Games.Physics;

namespace MelvoTra.Games.Drawables
{
  public interface IBody : IPositionable, IRotatable, IScalable, ICollidable
  {
    double Mass { get; set; }
    bool IsStatic { get; set; }
    Vector2 Force { get; set; }

    bool AffectedByGravity { get; set; }

    ISpring Spring { get; set; }

    void ApplyForce(Vector2 force);
    void Update(GameTime gameTime);
  }
}
