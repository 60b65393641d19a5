/*
 * A float 2D vector with value semantics: every arithmetic operator, Clone, Zero and One build a
 * fresh value, so a result never shares state with its operands. Equality compares the two
 * components exactly, and the hash is built from the same two components, so equal vectors hash
 * alike.
 */
using System;

namespace MelvoTra.Games
{
    /// <summary>
    /// Two-dimensional float vector used for forces, velocities, scales and offsets.
    /// </summary>
    public struct Vector2
    {
        /// <summary>
        /// The this() call lets the auto-property setters run on the struct before all of its
        /// fields are assigned.
        /// </summary>
        public Vector2(float x, float y)
            : this()
        {
            X = x;
            Y = y;
        }

        public Vector2(PointF point)
            : this(point.X, point.Y)
        {
        }

        public float X { get; set; }
        public float Y { get; set; }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }
        public static Vector2 One { get { return new Vector2(1, 1); } }

        /// <summary>
        /// Length of the vector.
        /// </summary>
        public float Magnitude { get { return (float)Math.Sqrt(X * X + Y * Y); } }

        /// <summary>
        /// Angle of the vector from the X axis, in radians.
        /// </summary>
        public double Direction { get { return Math.Atan2(Y, X); } }

        public Vector2 Clone()
        {
            return new Vector2(X, Y);
        }

        public static Vector2 operator +(Vector2 left, Vector2 right)
        {
            return new Vector2(left.X + right.X, left.Y + right.Y);
        }

        public static Vector2 operator *(Vector2 vector, float factor)
        {
            return new Vector2(vector.X * factor, vector.Y * factor);
        }

        /// <summary>
        /// Float division does not throw on zero: (1,0)/0 gives (Infinity, NaN).
        /// </summary>
        public static Vector2 operator /(Vector2 vector, float divisor)
        {
            return new Vector2(vector.X / divisor, vector.Y / divisor);
        }

        /// <summary>
        /// Moves a Location by a vector, e.g. (10,5) + (2,-1) gives (12,4).
        /// </summary>
        public static Location operator +(Location location, Vector2 vector)
        {
            return new Location(location.X + vector.X, location.Y + vector.Y);
        }

        /// <summary>
        /// Exact float comparison with no tolerance; a vector with a NaN component is never equal
        /// to itself.
        /// </summary>
        public static bool operator ==(Vector2 left, Vector2 right)
        {
            return left.X == right.X && left.Y == right.Y;
        }

        public static bool operator !=(Vector2 left, Vector2 right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2 && this == (Vector2)obj;
        }

        public override int GetHashCode()
        {
            // XOR makes (a,b) and (b,a) hash alike and any (x,x) hash to 0; Equals still tells
            // them apart.
            return X.GetHashCode() ^ Y.GetHashCode();
        }
    }
}
