/*
 * Line-list drawable that is static by default, with mass 1, zero restitution, a left origin and a
 * line-list collision shape; the display does the drawing.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5.Drawables
{
    public class Linelist : SpriteShapeBase
    {
        public Linelist()
        {
            ShapeType = ShapeType.LineList;
            CollisionShape = CollisionShapes.LineList;
            Mass = 1;
            CoefRestitution = 0;
            IsStatic = true;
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
