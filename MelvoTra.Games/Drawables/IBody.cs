/*
 * Contracts for a physical body with mass, force, gravity and an optional spring, built on the
 * position, rotation, scale and collision contracts, plus collision enums.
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

    public enum CollisionManagement
    {
        Auto,
        Manual,
        /// <summary>
        /// These aliases share Auto's value, so code cannot tell them apart from Auto.
        /// </summary>
        NormalTopDownOnly = Auto, AmbigousObject = Auto
    }

    public enum CollisionShapes
    {
        Sphere,
        SphereList,
        Rectangle,
        LineList,
        Circle = Sphere, Square = Rectangle, Polygon = Rectangle, Lines = LineList, PolygonFilled = LineList
    }
}
