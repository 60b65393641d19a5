namespace MelvoTra.Games.Drawables
{
    /// <summary>
    /// This is a circle used for sphere collision. RelativeOrigin is an offset from the sprite and
    /// Radius uses the same units.
    /// </summary>
    public class CollisionSphere
    {
        /// <summary>
        /// Gets or sets the relative origin.
        /// </summary>
        /// <value>The relative origin.</value>
        public Vector2 RelativeOrigin { get; set; }

        /// <summary>
        /// Gets or sets the radius.
        /// </summary>
        /// <value>The radius.</value>
        public float Radius { get; set; }
    }
}
