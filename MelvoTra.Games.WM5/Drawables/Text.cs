/*
 * Text sprite drawn by the display that disposes its font with itself and never reports a
 * collision with any sprite.
 */
using System.Drawing.Text;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5.Drawables
{
    public class Text: SpriteTextBase
    {
        #region SpriteBase Members

        public override void Render(IDisplay display)
        {
            display.Render(this);
         
        }

        public override void Dispose()
        {
            if (Font != null)
                Font.Dispose();
        }

        public override bool CheckForCollision(ISprite sprite)
        {
            return false;
        }
        #endregion
    }
}
