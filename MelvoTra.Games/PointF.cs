namespace MelvoTra.Games
{
    /// <summary>
    /// Float position that also caches a truncated integer Location; both setters rebuild the cache
    /// so Point always matches X and Y.
    /// </summary>
    public struct PointF
    {
        #region Public Constructors
        
        /// <summary>
        /// Constructs an instance of the Point structure
        /// </summary>
        /// <param name="x">The horizontal (i.e. 'X' Axis) value of the Point</param>
        /// <param name="y">The vertical (i.e. 'Y' Axis) value of the Point</param>
        public PointF (float x, float y)
        {
		    _x = x;
            _y = y;
            // Truncates toward zero. Example: (2.7, -1.2) gives Point (2, -1).
            _point = new Location((int)x, (int)y);
        }

        public PointF(int x, int y)
        {
            _x = x;
            _y = y;
            _point = new Location(x, y);
        }
        #endregion Public Constructors

        #region Public Properties
        
        /// <summary>
        /// Gets/Sets the horizontal (i.e. 'X' Axis) value of the Point.
        /// </summary>
        public float X
        {
            get { return _x; }
		    set 
            {
                _x = value;
                // Uses the stored Y, so setting X alone still keeps Point current.
                _point = new Location((int)value, (int)_y);
            }
        }

        /// <summary>
        /// Gets/Sets the vertical (i.e. 'Y' Axis) value of the Point.
        /// </summary>
        public float Y
        {
            get { return _y; }
		    set 
            {
                _y = value;
                _point = new Location((int)_x, (int)value);
            }
        }

        public Location Point { get { return _point; } }


        #endregion Public Properties

        #region Operators

        /// <summary>
        /// The point arrives as a copy, so the setters change only that copy and the caller's value
        /// is untouched.
        /// </summary>
        public static PointF operator +(PointF point, Vector2 vector)
        {
            point.X += vector.X;
            point.Y += vector.Y;

            return point;
        }

        public static PointF operator +(PointF point1, PointF point2)
        {
            return new PointF(point1._x + point2._x, point1._y + point2._y);
        }

        public static PointF operator -(PointF point1, PointF point2)
        {
            return new PointF(point1._x - point2._x, point1._y - point2._y);
        }

        #endregion Operators
        #region Instance Methods

        /// <summary>
        /// Size fields are added directly to the float coordinates, keeping fractions; truncation
        /// happens only in Point.
        /// </summary>
        public static PointF operator +(PointF left, Size right)
        {
            return new PointF(left._x + right.Width, left._y + right.Height);
        }

        public static PointF operator -(PointF left, Size right)
        {
            return new PointF(left._x - right.Width, left._y - right.Height);

        }

        public PointF Clone()
        {
            return new PointF(X, Y);
        }

        #endregion Instance Methods

        #region Public Static Properties

        public static PointF Origin { get { return new PointF(0, 0); } }

        #endregion Public Static Properties

        #region Private Fields
        private Location _point;
        private float _x;
        private float _y;
        #endregion Private Fields
    }
}
