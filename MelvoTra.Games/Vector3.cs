namespace MelvoTra.Games
{
    /// <summary>
    /// Three-dimensional float vector, as the accelerometer reports it.
    /// </summary>
    public struct Vector3
    {
        public Vector3(float x, float y, float z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }
}
