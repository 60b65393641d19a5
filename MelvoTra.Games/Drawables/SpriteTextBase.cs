/*
 * Abstract base for text sprites, adding a font, the string to draw and its foreground color.
 */
namespace MelvoTra.Games.Drawables
{
    public abstract class SpriteTextBase : SpriteBase, ISpriteText
    {
        public virtual ISpriteFont Font { get; set; }

        public virtual string Text { get; set; }
        public virtual Color ForeColor { get; set; }

        
    }
}
