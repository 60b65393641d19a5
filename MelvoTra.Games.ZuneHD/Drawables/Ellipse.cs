/*
 * Ellipse shape sprite whose Radius reads and writes the underlying shape's radius; it renders by
 * passing itself to the display and reports no collision with any sprite.
 */
using MelvoTra.Games.Drawables;
using Microsoft.Xna.Framework;

namespace MelvoTra.Games.ZuneHD.Drawables
{
    public class Ellipse : SpriteShapeBase
    {
        public Ellipse()
        {
            ShapeType = ShapeType.Ellipse;
        }

        public float Radius
        {
            get { return Shape.Radius; }
            set { Shape.Radius = value; }
        }
        public override void Render(IDisplay display)
        {
            display.Render(this);
        }

        public override bool CheckForCollision(ISprite sprite)
        {
            return false;
        }
    }
}
