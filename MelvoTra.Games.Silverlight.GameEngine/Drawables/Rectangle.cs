/*
 * Draws a rectangle sprite that is centred on Position by default and converts between that centre
 * and a corner-based Rect. Render rebuilds a Silverlight rectangle each frame. By default only a
 * one-pixel black border is drawn, with no fill.
 */
using System.Windows.Controls;
using System.Windows.Media;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    public class Rectangle : SpriteShape
    {
        public Rectangle()
        {
            ShapeType = ShapeType.Rectangle;
            Origin = Origin.Center;
            Force = Vector2.Zero;
            CollisionShape = CollisionShapes.Rectangle;

            BorderColor = Color.Black;
            BorderWidth = 1;
            FillColor = Color.Transparent;
        }

        /// <summary>
        /// Converts between the centre-based Position and the corner-based Rect using integer
        /// halving. For example, Position (10,10) with Size 5x4 gives a Rect with left 8 and top 8,
        /// and setting that Rect back gives Position (10,10).
        /// </summary>
        public override MelvoTra.Games.Rectangle Rect
        {
            get
            {
                return new MelvoTra.Games.Rectangle(Position.Point.X - (Size.Width >> 1),
                                                         Position.Point.Y - (Size.Height >> 1), Size.Width, Size.Height);
            }
            set
            {
                // Size is assigned first because the new Position is computed from it.
                Size = new Size(value.Width, value.Height);
                Position = new PointF(value.Left + (Size.Width >> 1), value.Top + (Size.Height >> 1));
            }
        }

        private System.Windows.Shapes.Rectangle _rect;

        public override void Render(IDisplay display)
        {
            // A new Silverlight rectangle is built on every call, so no visual state carries over from the
            // previous frame.
            _rect = new System.Windows.Shapes.Rectangle();
            _rect.Width = Size.Width;
            _rect.Height = Size.Height;

            if (BorderColor != Color.Transparent)
            {
                _rect.Stroke = new SolidColorBrush(Helpers.GetMediaColor(BorderColor));
                _rect.StrokeThickness = BorderWidth;
            }
            
            if (FillColor != Color.Transparent)
                _rect.Fill = new SolidColorBrush(Helpers.GetMediaColor(FillColor));
            
            // The transforms keep their default values, so the rectangle is drawn unrotated and
            // unscaled.
            TransformGroup group = new TransformGroup();
            TranslateTransform translate = new TranslateTransform();
            RotateTransform rotate = new RotateTransform();
            ScaleTransform scale = new ScaleTransform();
            group.Children.Add(translate);
            group.Children.Add(rotate);
            group.Children.Add(scale);
            _rect.RenderTransform = group;

            if (Origin == Origin.Center)
            {
                _rect.SetValue(Canvas.TopProperty, (double)(Position.Y - Size.Height / 2));
                _rect.SetValue(Canvas.LeftProperty, (double)(Position.X - Size.Width / 2));
            }
            else
            {
                _rect.SetValue(Canvas.TopProperty, (double)Position.Y);
                _rect.SetValue(Canvas.LeftProperty, (double)Position.X);
            }
            DrawInformation = _rect;
            // The display is called directly, not through the base Render, which would only
            // replace this transform group with an identical one.
            display.Render(this);
        }
    }
}
