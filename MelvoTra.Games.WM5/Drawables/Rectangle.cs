/*
 * Rectangle drawable positioned by its centre, with a transparent fill and a one-pixel black
 * border by default.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5.Drawables
{
    public class Rectangle : SpriteShapeBase
    {
        public Rectangle()
        {
            FillColor = Color.Transparent;
            BorderColor = Color.Black;
            BorderWidth = 1;
            Origin = Origin.Center;
            Force = Vector2.Zero;
            ShapeType = ShapeType.Rectangle;
            CollisionShape = CollisionShapes.Rectangle;
        }

        #region Overrides of SpriteBase

        public override Games.Rectangle Rect
        {
            // Position is the centre, so the corner lies half the size back: position (100, 50)
            // with size 40x20 gives left 80, top 40.
            get { return new Games.Rectangle(Position.Point.X - (Size.Width >> 1), Position.Point.Y - (Size.Height >> 1), Size.Width, Size.Height); }
            set
            {
                // Size is set first because the position below is computed from it.
                Size = new Size(value.Width, value.Height);
                Position = new PointF(value.Left + (Size.Width >> 1), value.Top + (Size.Height >> 1));
            }
        }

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
