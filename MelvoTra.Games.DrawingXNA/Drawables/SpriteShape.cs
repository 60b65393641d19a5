/*
 * A shape type that draws itself by passing this instance to display.Render.
 */
using MelvoTra.Games.Drawables;
using XNA = Microsoft.Xna.Framework.Graphics;

namespace MelvoTra.Games.DrawingXNA.Drawables
{
    class SpriteShape : SpriteShapeBase
    {
        public override void Render(IDisplay display)
        {
            display.Render(this);
        }
    }
}
