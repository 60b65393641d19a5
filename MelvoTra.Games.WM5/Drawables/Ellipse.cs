/*
 * Ellipse drawable whose collision shape is a circle, approximated by eight points around the
 * centre that are rebuilt each time the size is set.
 */
using System;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5.Drawables
{
    public class Ellipse : SpriteShapeBase
    {
        public Ellipse()
        {
            ShapeType = ShapeType.Ellipse;
            CollisionShape = CollisionShapes.Circle;
        }

        public override Size Size
        {
            get
            {
                return new Size((int)(_size.Width * Scale.X), (int)(_size.Height * Scale.Y));
            }
            set
            {
                CollisionDetectionPoints.Clear();
                _size = value;

                // Eight points 45 degrees apart, with the radius set to half the unscaled width by
                // integer division. A width of 40 gives radius 20, point 0 at (0, 20) and point 2
                // at about (20, 0). Height is ignored.
                double angleStep = (System.Math.PI / 4);
                int radius = _size.Width / 2;

                for (float i = 0; i < 8; i++)
                    CollisionDetectionPoints.Add(new Location((System.Math.Sin(angleStep * i) * radius), (System.Math.Cos(angleStep * i) * radius)));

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
