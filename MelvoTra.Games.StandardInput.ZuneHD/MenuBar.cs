/*
 * Filled rectangle sprite that serves as the soft menu bar background and renders by passing
 * itself to the display.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.StandardInput
{
    public class MenuBar : SpriteShapeBase
    {
        public MenuBar()
        {
            this.ShapeType = ShapeType.DrawFilled;
        }

        public override void Render(IDisplay display)
        {
            display.Render(this);
        }
    }
}
