/*
 * Polygon drawable that sets only its shape type and a left origin, leaving its collision shape as
 * the base class sets it; the display does the drawing.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5.Drawables
{
    public class Polygon : SpriteShapeBase
    {
        public Polygon()
        {
            ShapeType = ShapeType.Polygon;
            Origin = Origin.Left;
        }

        #region Overrides of SpriteBase
        public override void Render(IDisplay display)
        {
            display.Render(this);
        }

        public override void Dispose()
        {
        }
        #endregion
    }
}
