/*
 * Describes one touch contact with an id, a position, a pressure and a state. The id and pressure
 * are fixed at construction. Position and state have setters, so a tracked contact can be moved or
 * advanced through its phases in place. Clone copies every field and passes the position through
 * its own Clone call.
 */
namespace MelvoTra.Games.Inputs
{
    public struct TouchPoint
    {
        /// <summary>
        /// Invalid is the first member, so a default(TouchPoint) has state Invalid, id 0 and
        /// pressure 0.
        /// </summary>
        public enum TouchLocationState
        {
            Invalid,
            Released,
            Pressed,
            Moved,
            Idle
        }

        private int _id;
        private Vector2 _position;
        private float _pressure;
        private TouchLocationState _state;

        public int Id
        {
            get
            {
                return this._id;
            }
        }

        public Vector2 Position
        {
            get
            {
                return this._position;
            }
            set
            {
                this._position = value;
            }
        }

        public float Pressure
        {
            get
            {
                return this._pressure;
            }
        }

        public TouchLocationState State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        public TouchPoint(int id, float x, float y, float pressure, TouchLocationState state)
        {
            this._id = id;
            this._position = new Vector2(x, y);
            this._pressure = pressure;
            this._state = state;
        }

        /// <summary>
        /// Starts from a default struct and fills in its private fields through an object
        /// initializer.
        /// </summary>
        public TouchPoint Clone()
        {
            return new TouchPoint
            {
                _id = _id,
                _pressure = _pressure,
                _state = _state,
                _position = this._position.Clone()
            };
        }

        public override string ToString()
        {
            return string.Format("State={0} X={1} Y={2}", this._state, this._position.X, this._position.Y);
        }
    }
}
