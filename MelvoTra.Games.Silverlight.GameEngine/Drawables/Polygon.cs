/*
 * Draws a polygon sprite from its Points list, rebuilt as a new Silverlight polygon on each Render
 * call. The colour rules match the other shapes. The base Render then adds the transforms and
 * hands the shape to the display.
 */
using System.Windows.Controls;
using System.Windows.Media;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    public class Polygon : SpriteShape
    {
        public Polygon()
        {
            ShapeType = ShapeType.Polygon;
            // Polygons default to Origin.Zero, so Position is the top-left corner unless the
            // origin is changed.
            Origin = Origin.Zero;
        }

        private System.Windows.Shapes.Polygon _polygon;

        public override void Render(IDisplay display)
        {
            _polygon = new System.Windows.Shapes.Polygon();
            if (BorderColor != Color.Transparent)
            {
                _polygon.Stroke = new SolidColorBrush(Helpers.GetMediaColor(BorderColor));
                _polygon.StrokeThickness = BorderWidth;
            }

            if (FillColor != Color.Transparent)
                _polygon.Fill = new SolidColorBrush(Helpers.GetMediaColor(FillColor));

            // Points are added as given, so they are measured from the polygon's canvas placement.
            foreach (Location point in Points)
                _polygon.Points.Add(new System.Windows.Point(point.X, point.Y));

            if (Origin == Origin.Center)
            {
                _polygon.SetValue(Canvas.TopProperty, (double)Position.Y - Size.Height/2);
                _polygon.SetValue(Canvas.LeftProperty, (double)Position.X - Size.Width/2);
            }
            else
            {
                _polygon.SetValue(Canvas.TopProperty, (double)Position.Y);
                _polygon.SetValue(Canvas.LeftProperty, (double)Position.X);
            }
            DrawInformation = _polygon;
            // DrawInformation is set first because the base Render reads it.
            base.Render(display);
        }
    }
}
