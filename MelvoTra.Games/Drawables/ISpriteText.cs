namespace MelvoTra.Games.Drawables
{
    /// <summary>
    /// Sprite defined based on text
    /// </summary>
    public interface ISpriteText : ISprite
    {
        /// <summary>
        /// Font used to draw Text.
        /// </summary>
        ISpriteFont Font { get; set; }
        string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Color the text is drawn in.
        /// </summary>
        Color ForeColor
        {
            get;
            set;
        }
    }
}
