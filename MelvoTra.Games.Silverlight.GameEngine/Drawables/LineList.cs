/*
 * Turns a list of points into an open polyline for Silverlight. Render builds a new Canvas holding
 * one Path per pair of consecutive points. It places that canvas from Position, Size and Origin,
 * stores it in DrawInformation and then passes the sprite to the display.
 */
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    public class LineList : SpriteShape
    {
        private Canvas _lineList;

        public LineList()
        {
            ShapeType = ShapeType.LineList;
            Origin = Origin.TopLeft;
        }

        public override void Render(IDisplay display)
        {
            // Each call builds a fresh canvas and drops the one from the previous call.
            _lineList = new Canvas();
            // Stops one short of the count, so 4 points give 3 segments (0-1, 1-2, 2-3) and the
            // last point is never joined back to the first; with fewer than 2 points the canvas
            // stays empty but is still rendered.
            for (int i = 0; i < Points.Count - 1; i++)
            {
                LineGeometry segment = new LineGeometry();
                segment.StartPoint = new System.Windows.Point(Points[i].X, Points[i].Y);
                segment.EndPoint = new System.Windows.Point(Points[i + 1].X, Points[i + 1].Y);
                Path path = new Path();
                // A transparent border leaves the path with no stroke, so the segment is there but
                // draws nothing.
                if (BorderColor != Color.Transparent)
                {
                    path.Stroke = new SolidColorBrush(BorderColor.GetMediaColor());
                    path.StrokeThickness = BorderWidth;
                }

                path.Data = segment;
                 _lineList.Children.Add(path);
            }

            // All three transforms keep their default values here, so they do not move, turn or
            // scale the canvas.
            TransformGroup group = new TransformGroup();
            TranslateTransform translate = new TranslateTransform();
            RotateTransform rotate = new RotateTransform();
            ScaleTransform scale = new ScaleTransform();
            group.Children.Add(translate);
            group.Children.Add(rotate);
            group.Children.Add(scale);
            _lineList.RenderTransform = group;



            if (Origin == Origin.Center)
            {
                // Center shifts by half the size on both axes, e.g. Position (100, 50) with Size
                // 40x20 gives Left 80 and Top 40.
                _lineList.SetValue(Canvas.TopProperty, ((double)Position.Y) - (Size.Height / 2));
                _lineList.SetValue(Canvas.LeftProperty, ((double)Position.X) - (Size.Width / 2));
            }
            else
            {
                _lineList.SetValue(Canvas.TopProperty, (double)(Position.Y));
                // TopCenter shifts only X by half the width; any other origin uses Position as it
                // is.
                _lineList.SetValue(Canvas.LeftProperty, (double)(Origin == Origin.TopCenter ? Position.X - Size.Width / 2 : Position.X));
            }

            DrawInformation = _lineList;

            display.Render(this);
        }
    }
}
