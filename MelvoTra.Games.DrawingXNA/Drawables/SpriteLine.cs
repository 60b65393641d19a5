/*
 * Rendering is delegated to the display by passing this line to display.Render.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.DrawingXNA.Drawables
{
    public class SpriteLine : SpriteLineBase
    {
        public override void Render(IDisplay display)
        {
            display.Render(this);
        }
    }
}
