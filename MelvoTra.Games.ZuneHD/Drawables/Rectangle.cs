/*
 * Rectangle shape sprite whose position is its centre, with border width 1, a black border, a
 * transparent fill and axis-aligned box collisions.
 */
using MelvoTra.Games.Drawables;
using Microsoft.Xna.Framework;

namespace MelvoTra.Games.ZuneHD.Drawables
{
    //Zune HD implimentation of SpriteRectangle
    public class Rectangle : SpriteShapeBase
    {
        public Rectangle()
        {
            //Build default shape parameters
            FillColor = Color.Transparent;
            BorderColor = Color.Black;
            BorderWidth = 1;
            Origin = MelvoTra.Games.Drawables.Origin.CenterSpace;
            Force = Vector2.Zero;
            ShapeType = ShapeType.BoundingBox;
            CollisionShape = CollisionShapes.AxisAligedBoundingBox;
        }

        public override MelvoTra.Games.Rectangle Rect
        {
            // Converts the centre position to a top-left rectangle, with half sizes rounded down
            // by the shift: position (100, 50) with size 41 by 20 gives left 80 and top 40.
            get
            {
                return new MelvoTra.Games.Rectangle(Position.Point.X - (Size.Width >> 1),
                                                Position.Point.Y - (Size.Height >> 1),
                                                Size.Width,
                                                Size.Height);
            }
            set
            {
                // Size is set first because the position is computed from the Size just stored:
                // Rect (10, 10, 41, 20) gives centre (30, 20), which the getter turns back into
                // left 10.
                Size = new Games.Size(value.Width, value.Height);
                Position = new PointF(value.Left + (Size.Width >> 1),
                                      value.Top + (Size.Height >> 1));
            }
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
