using System;

namespace MelvoTra.Games
{
	/// <summary>
	/// A rectangle by a point and a size.
	/// </summary>
	public struct Rectangle
	{
		/// <summary>
		/// The fields hold the top-left corner and the extent. Right and Bottom are always derived
		/// from them and never stored.
		/// </summary>
		int _x;
		int _y;
		int _width;
		int _height;
		/// <summary>
		/// All four fields are zero. IsEmpty and the equality operators treat only this exact value
		/// as empty, so a zero-size rectangle at a non-zero position is not empty.
		/// </summary>
		public static readonly Rectangle Empty = new Rectangle();

		public Rectangle(int x, int y, int width, int height)
		{
			this._x = x;
			this._y = y;
			this._width = width;
			this._height = height;
		}

		/// <summary>
		/// The int casts truncate toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
		/// </summary>
		public Rectangle(float x, float y, float width, float height)
		{
			this._x = (int)x;
			this._y = (int)y;
			this._width = (int)width;
			this._height = (int)height;
		}

		/// <summary>
		/// Rectangles differ if any of position or size differs. Equality is defined as the
		/// negation of this operator so the two can never disagree.
		/// </summary>
		public static bool operator !=(Rectangle left, Rectangle right)
		{
			if (left.Top != right.Top) return true;
			if (left.Left != right.Left) return true;
			if (left.Width != right.Width) return true;
			if (left.Height != right.Height) return true;
			return false;
		}

		public static bool operator ==(Rectangle left, Rectangle right)
		{
			return !(left != right);
		}

		/// <summary>
		/// Gets the bottom side coordinate of the rectangle.
		/// </summary>
		/// <value>The bottom side coordinate of the rectangle.</value>
		public int Bottom
		{
			get
			{
				// This is the sum of top and height: Top 10 and Height 5 give 15.
				return this.Top + this.Height;
			}
		}

		/// <summary>
		/// Gets or sets the height of the rectangle.
		/// </summary>
		/// <value>The height of the rectangle.</value>
		public int Height
		{
			get
			{
				return this._height;
			}
			set
			{
				this._height = value;
			}
		}

		/// <summary>
		/// Gets whether the rectangle is empty.
		/// </summary>
		/// <value>Whether the rectangle is empty.</value>
		public bool IsEmpty
		{
			get
			{
				// A rectangle is empty only when size and position are all zero, matching
				// Rectangle.Empty.
				if (this.Height != 0) return false;
				if (this.Width != 0) return false;
				if (this.Top != 0) return false;
				if (this.Left != 0) return false;
				return true;
			}
		}

		/// <summary>
		/// Gets the left coordinate of the rectangle.
		/// </summary>
		/// <value>The left coordinate of the rectangle.</value>
		public int Left
		{
			get
			{
				return this._x;
			}
		}

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		public Location Location
		{
			get
			{
				return new Location(this._x, this._y);
			}
			set
			{
				this._x = value.X;
				this._y = value.Y;
			}
		}

		/// <summary>
		/// gets the right coordinate of the rectangle.
		/// </summary>
		/// <value>The right coordinate of the rectangle.</value>
		public int Right
		{
			get
			{
				// This is the sum of left and width: Left 4 and Width 6 give 10.
				return this.Left + this.Width;
			}
		}

		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>The size.</value>
		public Size Size
		{
			get
			{
				return new Size(this.Width, this.Height);
			}
			set
			{
				this.Width = value.Width;
				this.Height = value.Height;
			}
		}

		/// <summary>
		/// Gets the top coordinate of the rectangle.
		/// </summary>
		/// <value>The top coordinate of the rectangle.</value>
		public int Top
		{
			get
			{
				return this._y;
			}
		}

		/// <summary>
		/// Gets or sets the width of the rectangle.
		/// </summary>
		/// <value>The width of the rectangle.</value>
		public int Width
		{
			get
			{
				return this._width;
			}
			set
			{
				this._width = value;
			}
		}

		/// <summary>
		/// Gets or sets the x coordinate of the left side of the rectangle.
		/// </summary>
		/// <value>The x coordinate of the left side of the rectangle.</value>
		public int X
		{
			get
			{
				return this._x;
			}
			set
			{
				this._x = value;
			}
		}

		/// <summary>
		/// Gets or sets the y coordinate of the top side of the rectangle.
		/// </summary>
		/// <value>The y coordinate of the top side of the rectangle.</value>
		public int Y
		{
			get
			{
				return this._y;
			}
			set
			{
				this._y = value;
			}
		}

		/// <summary>
		/// Checks if the rectangle intersects an other rectangle.
		/// </summary>
		/// <param name="rect">The rect to check against.</param>
		/// <returns>Whether the rectangle intersects the rect.</returns>
		public bool IntersectsWith(Rectangle rect)
		{
            // This returns true when any corner of either rectangle lies inside the other, or when
            // they cross like a plus sign, each spanning the other. Edges that only touch count,
            // because Contains is inclusive.
            if (this.Contains(new Location(rect.Left, rect.Top))) return true;
            if (this.Contains(new Location(rect.Right, rect.Top))) return true;
            if (this.Contains(new Location(rect.Left, rect.Bottom))) return true;
            if (this.Contains(new Location(rect.Right, rect.Bottom))) return true;

            if (rect.Contains(new Location(Left, Top))) return true;
            if (rect.Contains(new Location(Right, Top))) return true;
            if (rect.Contains(new Location(Left, Bottom))) return true;
            if (rect.Contains(new Location(Right, Bottom))) return true;
            return Left <= rect.Right && rect.Left <= Right && Top <= rect.Bottom && rect.Top <= Bottom;
		}

		/// <summary>
		/// Checks if a given point is contained by the rectangle.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>Whether the point is contained by the rectangle.</returns>
		public bool Contains(Location point)
		{
			// The test is inclusive on all four sides. A rectangle at (0,0) of size 10x10 contains
			// (10,10).
			return (point.X >= this.Left && point.X <= this.Right && point.Y >= this.Top && point.Y <= this.Bottom);
		}

		/// <summary>
		/// Compares a rectangle to another one.
		/// </summary>
		/// <param name="obj">The rectangle to compare with.</param>
		/// <returns>Whether the rectangles are the same.</returns>
		public override bool Equals(object obj)
		{
			return obj is Rectangle && this == (Rectangle)obj;
		}

		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"></see> is suitable for use in hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>
		/// A hash code for the current rectangle.
		/// </returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:MelvoTra.Games.Rectangle"></see> in the format of Left=x Top=y Right=r Bottom=b
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:MelvoTra.Games.Rectangle"></see>.
		/// </returns>
		public override string ToString()
		{
			// The output lists the derived Right and Bottom, not Width and Height.
			return string.Format("Left={0} Top={1} Right={2} Bottom={3}", this.Left, this.Top, this.Right, this.Bottom);
		}

        public static Rectangle operator *(Rectangle left, Vector2 right)
        {
            // Each product is computed as a float and truncated by the float constructor. X=10
            // scaled by 1.5 gives 15, and Width 3 scaled by 1.5 gives 4.
            return new Rectangle(left.X * right.X, left.Y * right.Y, left.Width * right.X, left.Height * right.Y);
        }
	}
}
