/*
 * Polygon shape sprite drawn as a line strip in local space with a transparent fill; it renders by
 * handing itself to the display.
 */
using MelvoTra.Games.Drawables;
using Microsoft.Xna.Framework;

namespace MelvoTra.Games.ZuneHD.Drawables
{
    public class Polygon : SpriteShapeBase
    {
        public Polygon()
        {
            ShapeType = ShapeType.Linestrip;
            Origin = Origin.LocalSpace;
            FillColor = Color.Transparent;
        }

        public override void Render(IDisplay display)
        {
            display.Render(this);
        }

        public override void Dispose()
        {
            
        }
    }
}
