using System;
using System.Collections.Generic;

namespace MelvoTra.Games.Drawables
{
    /// <summary>
    /// Contract for anything the collision manager tests; categories limit which pairs are checked.
    /// </summary>
    public interface ICollidable
    {
        event EventHandler<CollisionEventArgs> Collision;
        /// <summary>
        /// Raised when two previously colliding objects move apart.
        /// </summary>
        event EventHandler<CollisionEventArgs> Seperation;

        /// <summary>
        /// Coefficient of restitution, the share of speed kept after a bounce.
        /// </summary>
        float CoefRestitution { get; set; }

        /// <summary>
        /// This only checks for true Collision.
        /// </summary>
        bool CheckForCollision(ISprite sprite);

        CollisionCategory CollisionCategory { get; set; }

        /// <summary>
        /// Called when the object reaches a screen border, named by the border value.
        /// </summary>
        void CollideWithBorder(CollisionEventArgs.Border border);

        /// <summary>
        /// List of Loaded Collidable Collision Categories that 
        /// Should Be Check for Each Collision Event.
        /// </summary>
        List<CollisionCategory> CanCollidesWithList { get; }

        /// <summary>
        /// Reference to queued Collidable Items - determined during PhysicsManager.Update
        /// </summary>
        List<ICollidable> CollisionList { get; }

        /// <summary>
        /// Raises the Collision event; OnSeperation raises Seperation.
        /// </summary>
        void OnCollide(CollisionEventArgs args);
        void OnSeperation(CollisionEventArgs args);

        CollisionShapes CollisionShape { get; set; }

        /// <summary>
        /// Shape data used for collision tests, chosen by CollisionShape.
        /// </summary>
        IGeometry Geometry { get; }

        List<CollisionSphere> CollisionSpheres { get; set; }

        CollisionManagement CollisionManagement { get; set; }

        /// <summary>
        /// Points tested against other objects when checking for collision.
        /// </summary>
        List<Location> CollisionDetectionPoints { get; set; }

        ICollisionManager CollisionManager { get; set; }

        /// <summary>
        /// Calcs the distance to sprite.
        /// </summary>
        Vector2 GetDistance(ISprite sprite);
    }
}
