using MelvoTra.Games.Drawables;

using MelvoTra.Games.Physics;

namespace MelvoTra.Games.Drawables
{
    /// <summary>
    /// Chooses which point of the drawable Position refers to.
    /// </summary>
    public enum Origin
    {
        /// <summary>
        /// Positions the drawable from center
        /// </summary>
        Center,

        /// <summary>
        /// Positions the drawable from top-left
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions the drawable from the middle of its top edge
        /// </summary>
        TopCenter,

        Middle = Center, CenterTop = TopCenter, Corner = TopLeft, Zero = TopLeft, Left = TopLeft
    };

    /// <summary>
    /// Position, size and motion state shared by drawables and bodies.
    /// </summary>
    public interface IPositionable
    {
        /// <summary>
        /// With Center, the bounding rectangle starts half the size up and left of Position; with
        /// TopLeft it starts at Position.
        /// </summary>
        Origin Origin { get; set; }

        /// <summary>
        /// This call causes the object to displace 
        /// by moveBy.
        /// </summary>
        void Move(Vector2 moveBy);

        /// <summary>
        /// Whether the object should be drawn.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Last position of the sprite (updated during PhysicsManager.Update()
        /// </summary>
        PointF LastPosition { get; set; }

        /// <summary>
        /// reference to last time sprite was updated (updated during PhysicsManager.Update())
        /// </summary>
        GameTime LastUpdated { get; set; }

        /// <summary>
        /// Position of the object at the (x,y) coordinates, may
        /// not be the same as BoundingRect.X || BoundingRect.Y
        /// </summary>
        PointF Position { get; set; }

        /// <summary>
        /// Position of the object at the unscaled (x,y) coordinates, may
        /// not be the same as BoundingRect.X || BoundingRect.Y
        /// </summary>
        PointF UnscaledPosition { get; set; }

        /// <summary>
        /// Size of the object drawn from it's current point.
        /// </summary>
        Size Size { get; set; }

        /// <summary>
        /// Size of the object drawn from it's current point without scaling.
        /// </summary>
        Size UnscaledSize { get; set; }
        
        /// <summary>
        /// This will give you a width and height of the item
        /// if it doesn't have height or width defaulst to (0,0)
        /// </summary>
        Rectangle BoundingRect { get; }

        /// <summary>
        /// Holds information about the Displacement of an object from Point A to
        /// Point B.
        /// </summary>
        Vector2 Velocity { get; set; }

        /// <summary>
        /// Physics manager that updates this object's last position and last update time each step.
        /// </summary>
        IPhysicsManager PhysicsManager { get; set; }
    }
}
