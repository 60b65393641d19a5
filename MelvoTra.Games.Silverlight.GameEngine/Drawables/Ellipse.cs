/*
 * Draws an ellipse sprite by building a new Silverlight ellipse on each Render call and placing it
 * on the canvas according to its origin. A transparent colour leaves the stroke or fill unset. The
 * shape is handed straight to the display.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    public class Ellipse : SpriteShape
    {
        public Ellipse()
        {
            ShapeType = ShapeType.Ellipse;            
        }

        private System.Windows.Shapes.Ellipse _ellipse;

        public override void Render(IDisplay display)
        {
            _ellipse = new System.Windows.Shapes.Ellipse();
            if (BorderColor != Color.Transparent)
            {
                _ellipse.Stroke = new SolidColorBrush(Helpers.GetMediaColor(BorderColor));
                _ellipse.StrokeThickness = BorderWidth;
            }

            if (FillColor != Color.Transparent)
                _ellipse.Fill = new SolidColorBrush(Helpers.GetMediaColor(FillColor));
            
            _ellipse.Width = Size.Width;
            _ellipse.Height = Size.Height;

            // Center puts the middle at Position: Size 20x10 at (50,40) gives top 35, left 40.
            if (Origin == Origin.Center)
            {
                _ellipse.SetValue(Canvas.TopProperty, (double)(Position.Y - Size.Height / 2));
                _ellipse.SetValue(Canvas.LeftProperty, (double)(Position.X - Size.Width / 2));
            }
            else
            {
                _ellipse.SetValue(Canvas.TopProperty, (double)Position.Y);
                // TopCenter shifts left by half the width so that Position marks the middle of the
                // top edge. Other origins use Position as the top-left corner.
                _ellipse.SetValue(Canvas.LeftProperty, (double)(Origin == Origin.TopCenter ? Position.X - Size.Width / 2 : Position.X));
            }
            DrawInformation = _ellipse;
            display.Render(this);
        }
    }
}
