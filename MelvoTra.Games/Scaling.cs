/*
 * Pair of float scale factors for the X and Y axes; One leaves sizes unchanged and Zero collapses
 * them, each returned as a fresh value.
 */
namespace MelvoTra.Games
{
    public struct Scaling
    {
        #region Public Constructors

        public Scaling(float x, float y)
            : this()
        {
            X = x;
            Y = y;
        }

        #endregion Public Constructors

        #region Public Properties

        public float X { get; set; }
        public float Y { get; set; }

        #endregion Public Properties

        #region Public Static Properties

        public static Scaling One
        {
            get { return new Scaling(1, 1); }
        }

        public static Scaling Zero
        {
            get { return new Scaling(0, 0); }
        }

        #endregion Public Static Properties
    }
}
