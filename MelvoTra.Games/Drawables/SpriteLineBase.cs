/*
 * Line sprite whose endpoints are stored already multiplied by the current Scale and truncated to
 * integers, so the getters return the scaled point, not the value that was assigned.
 */
namespace MelvoTra.Games.Drawables
{
    public abstract class SpriteLineBase : SpriteBase, ISpriteLine
    {
        private Location _start;
        private Location _end;

        #region Public Properties
        public virtual Location Start
        {
            get { return _start; }
            set
            {
                // Scale is read only at assignment, so changing it later does not move stored
                // points. Example: Scale (2, 0.5) and value (3, 5) store (6, 2), because 2.5
                // truncates to 2.
                _start = 
                    new Location((int)(Scale.X * value.X), 
                                 (int)(Scale.Y * value.Y));
            }
        }
        
        public virtual Location End
        {
            get { return _end; }
            set
            {
                _end =
                    new Location((int)(Scale.X * value.X),
                                 (int)(Scale.Y * value.Y));
            }
        }

        public virtual Color LineColor { get; set; }
        public virtual int Width { get; set; }
        #endregion Public Properties

    }
}
