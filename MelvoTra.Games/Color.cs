/*
 * Holds a color as four byte channels: alpha, red, green and blue. The values can only be set
 * through the constructors, since the properties are read-only. The named static properties build
 * a new value on every read. Equality compares all four channels, so a named color equals any
 * color built from the same numbers.
 */
namespace MelvoTra.Games
{
	/// <summary>
	/// table for colors
	/// </summary>
	public struct Color
	{
		/// <summary>
		/// Alpha channel: 255 is fully opaque and 0 is fully transparent. A default(Color) has
		/// every channel at 0, which is transparent black.
		/// </summary>
		private byte _a;
		private byte _r;
		private byte _g;
		private byte _b;

        /// <summary>
        /// Initializes a new instance of the <see cref="MelvoTra.Games.Color"/> struct.
        /// </summary>
        /// <param name="r">The R part.</param>
        /// <param name="g">The G part.</param>
        /// <param name="b">The B part.</param>
		public Color(byte r, byte g, byte b)
		{
			// The three-argument constructor always sets alpha to 255. As a result, every named
			// color below except Transparent is fully opaque.
			this._a = 255;
			this._r = r;
			this._g = g;
			this._b = b;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="MelvoTra.Games.Color"/> struct.
        /// </summary>
        /// <param name="r">The R part.</param>
        /// <param name="g">The G part.</param>
        /// <param name="b">The B part.</param>
        /// <param name="a">The A part (amount of opacity).</param>
		public Color(byte r, byte g, byte b, byte a)
		{
			this._a = (byte)a;
			this._r = (byte)r;
			this._g = (byte)g;
			this._b = (byte)b;
		}
		#region Properties
		public byte A
		{
			get
			{
				return this._a;
			}
		}

		public byte R
		{
			get
			{
				return this._r;
			}
		}

		public byte G
		{
			get
			{
				return this._g;
			}
		}

		public byte B
		{
			get
			{
				return this._b;
			}
		}

        /// <summary>
        /// Built fresh on each read. Color.Red == new Color(255, 0, 0) is true because == compares
        /// channel values.
        /// </summary>
        public static Color Red
        {
            get
            {
                return new Color(255, 0, 0);
            }
        }

        public static Color Navy
        {
            get
            {
                return new Color(35, 35, 142);
            }
        }

        public static Color Silver
        {
            get
            {
                return new Color(230, 232, 250);
            }
        }

        public static Color Yellow
        {
            get
            {
                return new Color(255, 255, 0);
            }
        }

        public static Color LightYellow
        {
            get
            {
                return new Color(255, 255, 224);
            }
        }

        public static Color Green
        {
            get
            {
                return new Color(0, 255, 0);
            }
        }

        public static Color Blue
        {
            get
            {
                return new Color(0, 0, 255);
            }
        }
        
        public static Color Black
        {
            get
            {
                return new Color(0, 0, 0);
            }
        }

        public static Color White
        {
            get
            {
                return new Color(255, 255, 255);
            }
        }

        public static Color LightGray
        {
            get
            {
                return new Color(168, 168, 168);
            }
        }

        public static Color LightBlue
        {
            get
            {
                return new Color(192, 217, 217);
            }
        }

        public static Color Azure
        {
            get
            {
                return new Color(0, 127, 255);
            }
        }

        /// <summary>
        /// White with alpha 0. It equals only colors with alpha 0 and red, green and blue all at
        /// 255, so new Color(0, 0, 0, 0) != Transparent.
        /// </summary>
        public static Color Transparent
        {
            get
            {
                return new Color(255, 255, 255, 0);
            }
        }


        public static Color SpringGreen
        {
            get
            {
                return new Color(0, 255, 127);
            }
        }


        public static Color SummerySky
        {
            get
            {
                return new Color(56, 176, 222);
            }
        }


        public static Color Tan
        {
            get
            {
                return new Color(219, 147, 112);
            }
        }


        public static Color Grey
        {
            get
            {
                return new Color(192, 192, 192);
            }
        }

        public static Color CornFlowerBlue
        {
            get
            {
                return new Color(100, 149, 237);
            }
        }
		#endregion

		#region methods
        /// <summary>
        /// Checks alpha first, then red, green and blue, and returns false at the first channel
        /// that differs.
        /// </summary>
        public static bool operator ==(Color color1, Color color2)
        {
            if (color1._a != color2._a) return false;
            if (color1._r != color2._r) return false;
            if (color1._g != color2._g) return false;
            if (color1._b != color2._b) return false;
            return true;
        }

        public static bool operator !=(Color color1, Color color2)
        {
            return !(color1 == color2);
        }

        /// <summary>
        /// Returns false for null or any non-Color object, because the is test fails. Otherwise it
        /// uses the channel comparison of ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Color && this == (Color)obj;
        }

        public override int GetHashCode()
        {
            // Defers to the ValueType implementation rather than combining the four channels
            // itself.
            return base.GetHashCode();
        }
        #endregion
	}
}
