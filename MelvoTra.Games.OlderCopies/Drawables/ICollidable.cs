/*
 * Declares the collision contract: a shape and geometry, collision categories, a collision
 * manager, and Collision and Seperation events alongside matching OnCollide and OnSeperation
 * methods.
 */
using System;
using System.Collections.Generic;

namespace MelvoTra.Games.Drawables
{
  public interface ICollidable
  {
    event EventHandler<CollisionEventArgs> Collision;
    event EventHandler<CollisionEventArgs> Seperation;

    float CoefRestitution { get; set; }

    bool CheckForCollision(ISprite sprite);

    CollisionCategory CollisionCategory { get; set; }
    void CollideWithBorder(CollisionEventArgs.Border border);

    /// <summary>
    /// Get-only list reference: callers change which categories apply by adding to or removing from
    /// the returned list, since it cannot be reassigned.
    /// </summary>
    List<CollisionCategory> CanCollidesWithList { get; }
    List<ICollidable> CollisionList { get; }

    void OnCollide(CollisionEventArgs args);
    void OnSeperation(CollisionEventArgs args);

    CollisionShapes CollisionShape { get; set; }
    IGeometry Geometry { get; }

    List<CollisionSphere> CollisionSpheres { get; set; }
    CollisionManagement CollisionManagement { get; set; }
    List<Location> CollisionDetectionPoints { get; set; }
    ICollisionManager CollisionManager { get; set; }

    Vector2 GetDistance(ISprite sprite);
  }
}
