/*
 * Integer 2D coordinate held as a value type. The float and double constructors truncate toward
 * zero, so 2.9 becomes 2 and -2.9 becomes -2. Add, Subtract and the + operator return new values
 * and leave the receiver unchanged, and Empty is a fresh (0, 0) on each read.
 */
namespace MelvoTra.Games
{
    public struct Location
    {
        private int _x;
        private int _y;

        public Location(int x, int y)
        {
            _x = x;
            _y = y;
        }

        /// <summary>
        /// Casting drops the fraction, and a value beyond the int range does not give a meaningful
        /// coordinate.
        /// </summary>
        public Location(float x, float y)
        {
            _x = (int)x;
            _y = (int)y;

        }

        public Location(double x, double y)
        {
            _x = (int)x;
            _y = (int)y;
        }

        #region Properties

        public int X 
        {
            
            get {return _x;}
            set{_x = value;}
        }

        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public static Location Empty
        {
            get { return new Location(0,0); }
        }
        #endregion 

        #region Instance Methods

        public Location Add(Location location)
        {
            return new Location(X + location.X, Y + location.Y);
        }

        /// <summary>
        /// The point's components are truncated before adding, so (5, 5) plus (1.7, -0.6) gives (6,
        /// 5), not (7, 4).
        /// </summary>
        public Location Add(PointF point)
        {
            return new Location(X + (int)point.X, Y + (int)point.Y);
        }
        
        public Location Subtract(Location location)
        {
            return new Location(X - location.X, Y - location.Y);
        }

        public Location Subtract(PointF point)
        {
            return new Location(X - (int)point.X, Y - (int)point.Y);
        }

        /// <summary>
        /// Because Location is a struct, this gives the same result as a plain copy.
        /// </summary>
        public Location Clone()
        {
            return new Location(X, Y);
        }

	    public override string ToString() 
	    {
		    return $"X={X} Y={Y}";
	    }

	    #endregion Instance Methods

        public static Location operator +(Location left, Location right)
        {
             return new Location(left.X + right.X, left.Y + right.Y);
        }
    }
}
